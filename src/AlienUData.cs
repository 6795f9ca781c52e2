using UnityEngine;

namespace Panel
{
	/// <summary>
	/// Per-user record of an alien; isNew marks the first time it is obtained.
	/// </summary>
	public class AlienUData
	{
		/// <summary>
		/// The type.
		/// </summary>
		public AlienType type;

		/// <summary>
		/// 初めてかどうか
		/// </summary>
		public bool isNew;

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.AlienUData"/> class.
		/// </summary>
		public AlienUData()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.AlienUData"/> class.
		/// </summary>
		/// <param name="type">Type.</param>
		/// <param name="isNew">If set to <c>true</c> is new.</param>
		public AlienUData(
			AlienType type,
			bool isNew
		)
		{
			// The parameterless constructor leaves type at its default and isNew false, which lets
			// the record be built field by field.
			this.type = type;
			this.isNew = isNew;
		}
	}
}
