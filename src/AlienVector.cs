using UnityEngine;

namespace Panel
{
	/// <summary>
	/// A position with a rotation direction for drawing an alien step.
	/// </summary>
	public class AlienVector
	{
		/// <summary>
		/// The position.
		/// </summary>
		public Vector3 pos;

		/// <summary>
		/// The rotate.
		/// </summary>
		public AlienPath.Rotate rotate;
	}
}
