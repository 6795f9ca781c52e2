using UnityEngine;

namespace Panel
{
	/// <summary>
	/// 正方形作るときの基準に使う予定のマスデータ構造体
	/// </summary>
	public struct MassData
	{
		/// <summary>
		/// The x.
		/// </summary>
		public int x;

		/// <summary>
		/// The y.
		/// </summary>
		public int y;

		/// <summary>
		/// The <see cref="Panel.MassData"/> struct.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public MassData(
			int x,
			int y
		)
		{
			this.x = x;
			this.y = y;
		}

		/// <summary>
		/// Equals the specified obj.
		/// </summary>
		/// <param name="obj">Object.</param>
		public override bool Equals(object obj)
		{
			if(obj is MassData)
			{
                MassData o = (MassData)obj;
                // Two masses are equal when their coordinates are equal, so they work as
                // dictionary keys.
                return this.x == o.x && this.y == o.y;
            }
            return false;
        }

		/// <summary>
		/// ハッシュコードを取得する
		/// </summary>
		public override int GetHashCode()
		{
			// Collisions are possible but harmless: (5,0) and (0,1) both hash to 5, and Equals
			// still tells them apart.
			return x + 5 * y;
		}
		
		/// <summary>
		/// To the string.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[MassData: X={0}, Y={1}]", x, y);
		}
	}
}
