using UnityEngine;
using System.Collections.Generic;

namespace Panel
{
	/// <summary>
	/// Saved player state: lives, the last update time, and the aliens obtained so far.
	/// </summary>
	public class UserData
	{
		/// <summary>
		/// The life.
		/// </summary>
		public int life;

		/// <summary>
		/// The last update time.
		/// </summary>
		public System.DateTime lastUpdateTime;

		/// <summary>
		/// The alien data.
		/// </summary>
		public List<AlienUData> alienData;

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.UserData"/> class.
		/// </summary>
		public UserData()
		{
			Debug.Log("ユーザーデータ作成");

			// 初期値で埋めておく
			life = AppSetting.MaxLife;
			// Uses local time, so timing derived from it shifts if the device clock or time zone
			// changes.
			lastUpdateTime = System.DateTime.Now;
			alienData = new List<AlienUData>();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.UserData"/> class.
		/// </summary>
		/// <param name="life">Life.</param>
		/// <param name="lastUpdateTime">Last update time.</param>
		/// <param name="alienData">Alien data.</param>
		public UserData(
			int life,
			System.DateTime lastUpdateTime,
			List<AlienUData> alienData
		)
		{
			this.life = life;
			this.lastUpdateTime = lastUpdateTime;
			// The list is stored as given, without copying, and may be null.
			this.alienData = alienData;
		}
	}
}
