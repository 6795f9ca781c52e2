using UnityEngine;

namespace Panel
{
	/// <summary>
	/// Pairs an alien type with the sprite used to show it when obtained.
	/// </summary>
	public class AlienObtainData
	{
		/// <summary>
		/// The type.
		/// </summary>
		public AlienType type;

		/// <summary>
		/// The sprite.
		/// </summary>
		public Sprite sprite;
	}
}
