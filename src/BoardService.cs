/*
 * Keeps a 5x5 grid of PanelData. The grid is filled once in the constructor from the 25 panel
 * types that PuzzleBuildService returns, in row-major order. The other methods read and change
 * that one board array. They find a cell by coordinates or by panel id, replace or rotate a panel,
 * and scan every cell for connection resets, pending state changes, the castle position or free
 * cells. Any method that takes coordinates throws ArgumentException when the cell is outside the
 * board.
 */
using System;
using System.Collections.Generic;

namespace Panel{
	public class BoardService : IBoardService{
		private const int BoardSize = 5;
		private PanelData[][] board;
		public BoardService(){
			// 盤面生成.
			IPuzzleBuildService service = new PuzzleBuildService();
			List<PanelType> panelList = service.Create();
			// 盤面反映.
			board = new PanelData[ BoardSize ][];
			for( int y = 0; y < BoardSize ; ++y ){
				board[ y ] = new PanelData[ BoardSize ];
				for( int x = 0 ; x < BoardSize ; ++x ){
					// The id is the panel's row-major index in panelList. For example, x=2, y=2
					// gives id 12, the slot where PuzzleBuildService puts the castle, so the
					// castle lands in the centre.
					int id = x + y * BoardSize;
					PanelData panelData = new PanelData();
					panelData.id = id;
					panelData.type = panelList[ id ];
					panelData.state = PanelState.Normal;
					SetPanelData( x, y, panelData );
				}
			}
		}
		public PanelData GetPanelData( MassData mass ){
			return GetPanelData( mass.x, mass.y );
		}
		public PanelData GetPanelData( int x, int y ){
			if( IsInBoard( x, y ) == false ){
				throw new ArgumentException();
			}
			return board[y][x];
		}
		/// <summary>
		/// Searches row by row and returns the first panel whose id matches. It throws if none
		/// does, so ids that were never assigned, such as 25 or above, fail here.
		/// </summary>
		public PanelData GetPanelData( int panelID ){
			for( int y = 0 ; y < board.Length ; ++y ){
				for( int x = 0 ; x < board[y].Length ; ++x ){
					if( board[y][x].id == panelID ){
						return board[y][x];
					}
				}
			}
			throw new ArgumentException( "不正なPanelID : " + panelID );
		}
		public void SetPanelData( MassData massData, PanelData panelData ) {
			SetPanelData ( massData.x, massData.y, panelData );
		}
		public void SetPanelData( int x, int y, PanelData panelData ){
			if( IsInBoard( x, y ) == false ){
				throw new ArgumentException();
			}
			board[y][x] = panelData;
		}
		/// <summary>
		/// Uses the same scan as the id lookup but returns the cell coordinates instead of the
		/// panel.
		/// </summary>
		public MassData GetMassID( int panelID ){
			for( int y = 0 ; y < board.Length ; ++y ){
				for( int x = 0 ; x < board[y].Length ; ++x ){
					if( board[y][x].id == panelID ){
						return new MassData( x, y );
					}
				}
			}
			throw new ArgumentException( "不正なPanelID : " + panelID );
		}
		/// <summary>
		/// Returns the first Castle cell in row order, or throws PuzzleException if the board has
		/// none.
		/// </summary>
		public MassData GetCastleMassID(){
			// 王のパネルを探す.
			for( int y = 0 ; y < board.Length; ++y ){
				for( int x = 0 ; x < board[y].Length ; ++x ){
					if( board[y][x].type == PanelType.Castle ){
						return new MassData( x, y );
					}
				}
			}
			throw new PuzzleException("城パネルが存在しません。");
		}
		public bool IsInBoard( MassData mass ){
			return IsInBoard( mass.x, mass.y );
		}
		public bool IsInBoard( int x, int y ){
			if( x < 0 || y < 0 || x >= BoardSize || y >= BoardSize ){
				return false;
			}
			return true;
		}
		public void Rotate( MassData massData, RotateType rotate ){
			Rotate( massData.x, massData.y, rotate );
		}
		/// <summary>
		/// Changes the stored PanelData object in place. Any RotateType other than Right rotates
		/// left. Out-of-range coordinates throw from GetPanelData before any rotation.
		/// </summary>
		public void Rotate( int x, int y, RotateType rotate ){
			PanelData panel = GetPanelData( x, y );
			if( rotate == RotateType.Right ){
				panel.RotateToRight();
			}else{
				panel.RotateToLeft();
			}
		}
		public void ResetConnect(){
			for( int y = 0 ; y < board.Length ; ++y ){
				for( int x = 0 ; x < board[y].Length ; ++x ){
					board[y][x].ResetConnect();
				}
			}
		}
		/// <summary>
		/// Returns true as soon as any cell is Lost, LostChain, Appear, AppearChain or End, and
		/// false only after every cell has been checked.
		/// </summary>
		public bool ExistLostOrAppear(){
			for( int y = 0 ; y < board.Length ; ++y ){
				for( int x = 0 ; x < board[y].Length ; ++x ){
					PanelState state = board[y][x].state;
					if( state == PanelState.Lost 
					 || state == PanelState.LostChain
					 || state == PanelState.Appear
					 || state == PanelState.AppearChain
					 || state == PanelState.End
					){ 
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Lists every non-castle cell whose alien is None. The list is empty when every such cell
		/// already has an alien.
		/// </summary>
		public List<MassData> GetAlienAppearMass(){
			List<MassData> alienAppearList = new List<MassData>();
			for( int y = 0 ; y < board.Length ; ++y ){
				for( int x = 0 ; x < board[y].Length ; ++x ){
					PanelData panelData = board[y][x];
					if( panelData.type == PanelType.Castle ){ continue; }
					if( panelData.alien != AlienState.None ){ continue; }
					alienAppearList.Add( new MassData( x, y ) ); 
				}
			}
			return alienAppearList;
		}
	}
}
