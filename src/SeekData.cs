using UnityEngine;

namespace Panel
{
	/// <summary>
	/// 探索済みかどうかのデータを管理する
	/// SeekDataを表す
	/// </summary>
	public class SeekData
	{
		/// <summary>
		/// The node I.
		/// </summary>
		public int nodeId;

		/// <summary>
		/// 座標
		/// </summary>
		public MassData mass;

		/// <summary>
		/// The type.
		/// </summary>
		public PanelType type;

		/// <summary>
		/// The input.
		/// </summary>
		public DirType input;

		/// <summary>
		/// 上
		/// </summary>
		public bool isTop;

		/// <summary>
		/// 右
		/// </summary>
		public bool isRight;

		/// <summary>
		/// 下
		/// </summary>
		public bool isBottom;

		/// <summary>
		/// 左
		/// </summary>
		public bool isLeft;

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.SeekData"/> class.
		/// </summary>
		public SeekData()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.SeekData"/> class.
		/// </summary>
		public SeekData(
			int nodeId,
			MassData mass,
			PanelType type,
			DirType input
		)
		{
			this.nodeId = nodeId;
			this.mass = mass;
			this.type = type;
			this.input = input;
			this.isTop = false;
			this.isRight = false;
			this.isBottom = false;
			this.isLeft = false;
		}

		/// <summary>
		/// boolのインデックスを確保する
		/// </summary>
		public bool this[
			int direction
		]
		{
			// Indices 0 to 3 stand for Top, Right, Bottom and Left, matching the order used in the
			// connect array.
			get
			{
				switch(direction)
				{
					case 0:{ return isTop; }
					case 1:{ return isRight; }
					case 2:{ return isBottom; }
					case 3:{ return isLeft; }
				}
				
				// Any other index throws ArgumentException rather than IndexOutOfRangeException.
				throw new System.ArgumentException();
			}
			set
			{
				switch(direction)
				{
					case 0:{ isTop = value; break; }
					case 1:{ isRight = value; break; }
					case 2:{ isBottom = value; break; }
					case 3:{ isLeft = value; break; }
					default:{ throw new System.ArgumentException(); }
				}
			}
		}

		/// <summary>
		/// 今までに探索済みかどうか
		/// </summary>
		/// <returns><c>true</c> if this instance is already seek; otherwise, <c>false</c>.</returns>
		public bool IsAlreadySeek()
		{
			// A node counts as fully searched only after all four sides are marked.
			if(isTop && isRight && isBottom && isLeft)
			{
				return true;
			}

			return false;
		}
	}
}
