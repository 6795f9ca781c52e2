using UnityEngine;

namespace Panel
{
	/// <summary>
	/// One step of an alien's movement: the mass it is on, a pivot side, and a rotation direction.
	/// </summary>
	public class AlienPath
	{
		#region Enum

		/// <summary>
		/// Pivot.
		/// </summary>
		public enum Pivot
		{
			/// <summary>
			/// None.
			/// </summary>
			None,

			/// <summary>
			/// Top.
			/// </summary>
			Top,

			/// <summary>
			/// Right.
			/// </summary>
			Right,

			/// <summary>
			/// Bottom.
			/// </summary>
			Bottom,

			/// <summary>
			/// Left.
			/// </summary>
			Left,

			/// <summary>
			/// Center.
			/// </summary>
			Center,
		}

		/// <summary>
		/// Rotate.
		/// </summary>
		public enum Rotate
		{
			/// <summary>
			/// None.
			/// </summary>
			None,

			/// <summary>
			/// Right.
			/// </summary>
			Right,

			/// <summary>
			/// Left.
			/// </summary>
			Left,
		}
		#endregion

		/// <summary>
		/// The mass data.
		/// </summary>
		public MassData massData;

		/// <summary>
		/// The pivot.
		/// </summary>
		public Pivot pivot;

		/// <summary>
		/// The rotate.
		/// </summary>
		public Rotate rotate;
	}
}
