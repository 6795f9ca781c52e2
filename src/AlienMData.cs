using UnityEngine;

namespace Panel
{
	/// <summary>
	/// エイリアンのマスターデータ rev.1.00版
	/// </summary>
	public class AlienMData
	{
		/// <summary>
		/// The type.
		/// </summary>
		public AlienType type;

		/// <summary>
		/// The rarity.
		/// </summary>
		public AlienRarity rarity;

		/// <summary>
		/// The name.
		/// </summary>
		public string name;

		/// <summary>
		/// The description.
		/// </summary>
		public string description;

		/// <summary>
		/// 当たった時に+されるボーナス
		/// </summary>
		public int bonus;

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.AlienMData"/> class.
		/// </summary>
		public AlienMData(
			AlienType type,
			AlienRarity rarity,
			string name,
			string description,
			int bonus
		)
		{
			// Master data; bonus is added when this alien is hit.
			this.type = type;
			this.rarity = rarity;
			this.name = name;
			this.description = description;
			this.bonus = bonus;
		}
	}
}
