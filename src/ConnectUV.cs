using UnityEngine;

namespace Panel
{
	/// <summary>
	/// 接続オーバーレイのUV座標
	/// アトラスは8列×4行のセルで、ConnectTypeの値の順に左上から右へ並ぶ
	/// 頂点の順はUnityのQuadと同じ(左下、右上、右下、左上)
	/// </summary>
	public static class ConnectUV
	{
		/// <summary>
		/// アトラスの列数
		/// </summary>
		private const int Columns = 8;

		/// <summary>
		/// アトラスの行数
		/// </summary>
		private const int Rows = 4;

		public static readonly Vector2[] None = GetCell(ConnectType.None);
		public static readonly Vector2[] Straight = GetCell(ConnectType.Straight);
		public static readonly Vector2[] Straight_90 = GetCell(ConnectType.Straight_90);
		public static readonly Vector2[] Cross = GetCell(ConnectType.Cross);
		public static readonly Vector2[] T1 = GetCell(ConnectType.T1);
		public static readonly Vector2[] T1_90 = GetCell(ConnectType.T1_90);
		public static readonly Vector2[] T1_180 = GetCell(ConnectType.T1_180);
		public static readonly Vector2[] T1_270 = GetCell(ConnectType.T1_270);
		public static readonly Vector2[] T2 = GetCell(ConnectType.T2);
		public static readonly Vector2[] T2_90 = GetCell(ConnectType.T2_90);
		public static readonly Vector2[] T2_180 = GetCell(ConnectType.T2_180);
		public static readonly Vector2[] T2_270 = GetCell(ConnectType.T2_270);
		public static readonly Vector2[] L1 = GetCell(ConnectType.L1);
		public static readonly Vector2[] L1_180 = GetCell(ConnectType.L1_180);
		public static readonly Vector2[] L2 = GetCell(ConnectType.L2);
		public static readonly Vector2[] Castle1 = GetCell(ConnectType.Castle1);
		public static readonly Vector2[] Castle1_90 = GetCell(ConnectType.Castle1_90);
		public static readonly Vector2[] Castle1_180 = GetCell(ConnectType.Castle1_180);
		public static readonly Vector2[] Castle1_270 = GetCell(ConnectType.Castle1_270);
		public static readonly Vector2[] Castle2_1 = GetCell(ConnectType.Castle2_1);
		public static readonly Vector2[] Castle2_1_90 = GetCell(ConnectType.Castle2_1_90);
		public static readonly Vector2[] Castle2_2 = GetCell(ConnectType.Castle2_2);
		public static readonly Vector2[] Castle2_2_90 = GetCell(ConnectType.Castle2_2_90);
		public static readonly Vector2[] Castle2_2_180 = GetCell(ConnectType.Castle2_2_180);
		public static readonly Vector2[] Castle2_2_270 = GetCell(ConnectType.Castle2_2_270);
		public static readonly Vector2[] Castle3 = GetCell(ConnectType.Castle3);
		public static readonly Vector2[] Castle3_90 = GetCell(ConnectType.Castle3_90);
		public static readonly Vector2[] Castle3_180 = GetCell(ConnectType.Castle3_180);
		public static readonly Vector2[] Castle3_270 = GetCell(ConnectType.Castle3_270);
		public static readonly Vector2[] Castle4 = GetCell(ConnectType.Castle4);

		/// <summary>
		/// 接続タイプのセルのUV座標を取得する
		/// </summary>
		private static Vector2[] GetCell(
			ConnectType type
		)
		{
			int index = (int)type;
			float left = (float)(index % Columns) / Columns;
			float right = (float)(index % Columns + 1) / Columns;
			float top = 1f - (float)(index / Columns) / Rows;
			float bottom = 1f - (float)(index / Columns + 1) / Rows;

			return new Vector2[]
			{
				new Vector2(left, bottom),
				new Vector2(right, top),
				new Vector2(right, bottom),
				new Vector2(left, top),
			};
		}
	}
}
