/*
 * Builds the 25 panel types for a 5x5 board in row-major order. The list starts with one Castle,
 * and 24 more panels are drawn from PanelUtility.DrawPanel. Shuffle randomizes their order and
 * then overwrites fixed slots. The castle is moved to index 12, the centre. Indices 7, 13, 17 and
 * 11, the cells above, right of, below and left of the centre, are each replaced with a random
 * pick from a fixed four-item candidate list. The swaps must run after the random reorder, or the
 * shuffle would undo them.
 */
using System;
using System.Collections.Generic;

namespace Panel{
	public class PuzzleBuildService : IPuzzleBuildService{
		public PuzzleBuildService(){}
		// 王は中央の固定、右上左下パネルは端パネルと決まっている、または隣接できるパネルのみに限定する
		public List<PanelType> Create(){
			List<PanelType> panelList = new List<PanelType>();
			// 王のパネル生成.
			panelList.Add( PanelType.Castle );
			// ランダムにパネルを生成、その後シャッフル、最後に配置交換
			for( int i = 1; i < 5 * 5; ++i ){
				panelList.Add( PanelUtility.DrawPanel() );
			}
			Shuffle( ref panelList );
			return panelList;
		}
		private void Shuffle( ref List<PanelType> panelList ){
			List< PanelType > panelListTemp = new List< PanelType >( panelList );
			panelList.Clear();
			while( panelListTemp.Count > 0 ){
				int count = panelListTemp.Count;
				// A new Random is made on each pass. Its seed adds the remaining count to
				// TickCount, so passes within the same tick still get different seeds.
				System.Random r = new System.Random( Environment.TickCount + count );
				int index = r.Next( count );
				panelList.Add( panelListTemp[ index ] );
				panelListTemp.RemoveAt( index );
			}
			// 王のパネルと中央&上下左右交わる端のパネルをスワップする.
			SwapCastle( ref panelList );
			SwapTop( ref panelList );
			SwapRight( ref panelList );
			SwapBottom( ref panelList );
			SwapLeft( ref panelList );
		}
		private void SwapCastle( ref List<PanelType> panelList ){
			int castleIndex = panelList.FindIndex( (type)=>{ return type == PanelType.Castle; } );
			// Moves the panel from the centre to the castle's old slot, so no panel is lost. If
			// the castle is already at 12, both assignments leave the list unchanged.
			panelList[ castleIndex ] = panelList[ 12 ];
			panelList[ 12 ] = PanelType.Castle;
		}
		private void SwapLeft( ref List<PanelType> panelList ){
			List< PanelType > candidate = new List<PanelType>(){ PanelType.Straight, PanelType.TJunction, PanelType.L1Junction, PanelType.L1Junction90 };
			// The int overload of UnityEngine.Random.Range excludes its maximum, so index is 0 to
			// 3.
			int index = UnityEngine.Random.Range( 0, candidate.Count );
			// Index 11 is x=1, y=2, the cell left of centre. The panel type that was there is
			// discarded.
			panelList[ 11 ] = candidate[ index ];
		}
		private void SwapTop( ref List<PanelType> panelList ){
			List< PanelType > candidate = new List<PanelType>(){ PanelType.Straight90, PanelType.TJunction270, PanelType.L1Junction, PanelType.L1Junction270 };
			int index = UnityEngine.Random.Range( 0, candidate.Count );
			panelList[ 7 ] = candidate[ index ];
		}
		private void SwapRight( ref List<PanelType> panelList ){
			List< PanelType > candidate = new List<PanelType>(){ PanelType.Straight, PanelType.TJunction180, PanelType.L1Junction180, PanelType.L1Junction270 };
			int index = UnityEngine.Random.Range( 0, candidate.Count );
			panelList[ 13 ] = candidate[ index ];
		}
		private void SwapBottom( ref List<PanelType> panelList ){
			List< PanelType > candidate = new List<PanelType>(){ PanelType.Straight90, PanelType.TJunction90, PanelType.L1Junction90, PanelType.L1Junction180 };
			int index = UnityEngine.Random.Range( 0, candidate.Count );
			panelList[ 17 ] = candidate[ index ];
		}
	}
}
