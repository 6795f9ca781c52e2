using UnityEngine;

namespace Panel
{
	/// <summary>
	/// パネルルール
	/// </summary>
	public struct PanelRule
	{
		/// <summary>
		/// 入力方向
		/// </summary>
		public DirType input;

		/// <summary>
		/// 出力方向
		/// </summary>
		public DirType output;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PanelRule(
			DirType input,
			DirType output
			
		)
		{
			// A single route through a panel, from the side where it enters to the side where it
			// leaves.
			this.input = input;
			this.output = output;
		}
	}
}
