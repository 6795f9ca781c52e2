/*
 * Holds one board panel: its id, its shape-and-orientation type, and four connect flags indexed by
 * DirType, and turns them into a ConnectType naming the line shape the current connections form.
 * RotateToRight and RotateToLeft change type and flags together, so the flags stay aligned with
 * the orientation that GetConnectType reads. GetConnectType dispatches on type to a rule set for
 * that orientation. Each rule set tests patterns from most sides to fewest and returns the first
 * match. GetNoteID gives a signed id that is negative when the entry direction counts as reversed
 * on an L2Junction panel.
 */
using UnityEngine;

namespace Panel
{
	/// <summary>
	/// パネルデータ
	/// </summary>
	public class PanelData
	{
		/// <summary>
		/// ID
		/// </summary>
		public int id;

		/// <summary>
		/// パネルの種類
		/// </summary>
		public PanelType type;

		/// <summary>
		/// パネルの状態
		/// </summary>
		public PanelState state;

		/// <summary>
		/// エイリアンの状態
		/// </summary>
		public AlienState alien;

		/// <summary>
		/// 線の接続を示す変数
		/// </summary>
		public bool[] connect = new bool[4];

		/// <summary>
		/// エイリアンの種類
		/// </summary>
		public AlienType alienType = AlienType.None;
		
		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PanelData()
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="Panel.PanelData"/> class.
		/// </summary>
		/// <param name='data'>
		/// Data.
		/// </param>
		public PanelData(
			PanelData data
		)
		{
			// The connect array is copied, so ResetConnect on either panel leaves the other's flags.
			id = data.id;
			type = data.type;
			state = data.state;
			alien = data.alien;
			alienType = data.alienType;
			connect = (bool[])data.connect.Clone();
		}

		/// <summary>
		/// ノートのIDを取得する
		/// 逆転パネルの場合はマイナスのIDを返す
		/// </summary>
		/// <returns>The note I.</returns>
		/// <param name="input">Input.</param>
		public int GetNoteID(
			DirType input
		)
		{
			// 逆転パネル
			if(IsReversalID(input))
			{
				// A negated id marks a reversed pass: a panel with id 3 entered from Right as
				// L2Junction returns -3. An id of 0 returns 0 either way.
				return -id;
			}
			// Every other type and direction returns the id unchanged, including L2Junction
			// entered from Top or Left.
			return id;
		}

		/// <summary>
		/// 逆転パネルかどうか
		/// </summary>
		/// <returns><c>true</c>, if reversal was ided, <c>false</c> otherwise.</returns>
		/// <param name="input">Input.</param>
		private bool IsReversalID(
			DirType input
		)
		{
			// L2Junction and L2Junction180 share the same reversed inputs, Right and Bottom.
			if(
				type == PanelType.L2Junction ||
				type == PanelType.L2Junction180
			)
			{
				if(
					input == DirType.Right ||
					input == DirType.Bottom
				)
				{
					// Either of the two inputs is enough; the connect flags are not consulted,
					// only type and input.
					return true;
				}
			}
			
			// The 90 and 270 orientations treat Left and Bottom as the reversed inputs instead.
			if(
				type == PanelType.L2Junction90 ||
				type == PanelType.L2Junction270
			)
			{
				if(
					input == DirType.Left ||
					input == DirType.Bottom
				)
				{
					return true;
				}
			}
			
			// Only the four L2Junction orientations can report a reversal; every other type
			// reaches this line.
			return false;
		}
		
		/// <summary>
		/// 右回転を行う
		/// </summary>
		public void RotateToRight()
		{
			// State and flags turn in one call so GetConnectType still finds the same shape. For
			// example, L1Junction with Top and Left set becomes L1Junction270 with Top and Right
			// set, and GetConnectL1Junction270 still returns L1. Turning only one of the two would
			// make the rule set test the wrong sides.
			RotateStateToRight();
			RotateConnectToRight();
		}

		/// <summary>
		/// 右回転ステートを行う
		/// </summary>
		private void RotateStateToRight()
		{
			// A right turn steps each family through base, 270, 180, 90 and back to base. Straight
			// toggles with Straight90, so two turns return it to Straight.
			switch(type)
			{
			// Types not listed, Castle among them, keep their type and only have their flags
			// rotated.
			case PanelType.Straight:        type = PanelType.Straight90;        break;
			case PanelType.Straight90:      type = PanelType.Straight;          break;
			case PanelType.L1Junction:      type = PanelType.L1Junction270;     break;
			case PanelType.L1Junction270:   type = PanelType.L1Junction180;     break;
			case PanelType.L1Junction180:   type = PanelType.L1Junction90;      break;
			case PanelType.L1Junction90:    type = PanelType.L1Junction;        break;
			case PanelType.L2Junction:      type = PanelType.L2Junction270;     break;
			case PanelType.L2Junction270:   type = PanelType.L2Junction180;     break;
			case PanelType.L2Junction180:   type = PanelType.L2Junction90;      break;
			case PanelType.L2Junction90:    type = PanelType.L2Junction;        break;
			case PanelType.TJunction:       type = PanelType.TJunction270;      break;
			case PanelType.TJunction270:    type = PanelType.TJunction180;      break;
			case PanelType.TJunction180:    type = PanelType.TJunction90;       break;
			case PanelType.TJunction90:     type = PanelType.TJunction;         break;
			case PanelType.Cross:           type = PanelType.Cross270;          break;
			case PanelType.Cross270:        type = PanelType.Cross180;          break;
			case PanelType.Cross180:        type = PanelType.Cross90;           break;
			case PanelType.Cross90:         type = PanelType.Cross;             break;
			}
		}

		/// <summary>
		/// 右回転ステートを行う
		/// </summary>
		private void RotateConnectToRight()
		{
			// A fresh array is needed because each destination is another entry's source. Copying
			// in place would overwrite Top with Left and then hand that new value on to Right.
			bool[] tmpConnect = new bool[4];

			// Each flag moves one side clockwise: Left to Top, Top to Right, Right to Bottom,
			// Bottom to Left. With only Top set beforehand, only Right is set afterwards.
			tmpConnect[(int)DirType.Top] = connect[(int)DirType.Left];
			tmpConnect[(int)DirType.Right] = connect[(int)DirType.Top];
			tmpConnect[(int)DirType.Bottom] = connect[(int)DirType.Right];
			tmpConnect[(int)DirType.Left] = connect[(int)DirType.Bottom];

			// The field now points at the new array, so a reference to the old array held
			// elsewhere keeps the pre-rotation flags.
			connect = tmpConnect;
		}

		/// <summary>
		/// 左回転を行う
		/// </summary>
		public void RotateToLeft()
		{
			// This is the exact inverse of RotateToRight: one right turn followed by one left turn
			// restores both type and flags.
			RotateStateToLeft();
			RotateConnectToLeft();
		}

		/// <summary>
		/// 左回転ステートを行う
		/// </summary>
		private void RotateStateToLeft()
		{
			// A left turn steps each family through base, 90, 180, 270 and back to base. Straight
			// toggles just as it does on a right turn.
			switch(type)
			{
			case PanelType.Straight:        type = PanelType.Straight90;        break;
			case PanelType.Straight90:      type = PanelType.Straight;          break;
			case PanelType.L1Junction:      type = PanelType.L1Junction90;      break;
			case PanelType.L1Junction90:    type = PanelType.L1Junction180;     break;
			case PanelType.L1Junction180:   type = PanelType.L1Junction270;     break;
			case PanelType.L1Junction270:   type = PanelType.L1Junction;        break;
			case PanelType.L2Junction:      type = PanelType.L2Junction90;      break;
			case PanelType.L2Junction90:    type = PanelType.L2Junction180;     break;
			case PanelType.L2Junction180:   type = PanelType.L2Junction270;     break;
			case PanelType.L2Junction270:   type = PanelType.L2Junction;        break;
			case PanelType.TJunction:       type = PanelType.TJunction90;       break;
			case PanelType.TJunction90:     type = PanelType.TJunction180;      break;
			case PanelType.TJunction180:    type = PanelType.TJunction270;      break;
			case PanelType.TJunction270:    type = PanelType.TJunction;         break;
			case PanelType.Cross:           type = PanelType.Cross90;           break;
			case PanelType.Cross90:         type = PanelType.Cross180;          break;
			case PanelType.Cross180:        type = PanelType.Cross270;          break;
			case PanelType.Cross270:        type = PanelType.Cross;             break;
			}
		}
		
		/// <summary>
		/// 左回転ステートを行う
		/// </summary>
		private void RotateConnectToLeft()
		{
			// Each flag moves one side counterclockwise: Right to Top, Bottom to Right, Left to
			// Bottom, Top to Left. With only Top set beforehand, only Left is set afterwards.
			bool[] tmpConnect = new bool[4];

			tmpConnect[(int)DirType.Top] = connect[(int)DirType.Right];
			tmpConnect[(int)DirType.Right] = connect[(int)DirType.Bottom];
			tmpConnect[(int)DirType.Bottom] = connect[(int)DirType.Left];
			tmpConnect[(int)DirType.Left] = connect[(int)DirType.Top];

			connect = tmpConnect;
		}
		
		/// <summary>
		/// コネクトをリセットする
		/// </summary>
		public void ResetConnect()
		{
			// Clears the existing array in place rather than allocating. With all four flags
			// false, every rule set below falls through to None.
			connect[(int)DirType.Top] = false;
			connect[(int)DirType.Right] = false;
			connect[(int)DirType.Bottom] = false;
			connect[(int)DirType.Left] = false;
		}
		
		/// <summary>
		/// コネクトタイプを取得する
		/// </summary>
		public ConnectType GetConnectType()
		{
			// The dispatch uses the orientation-specific type because the same flags name
			// different shapes per orientation. Top and Bottom set gives Straight on Cross but
			// Straight_90 on Cross90.
			switch(type)
			{
			case PanelType.Castle:
				return GetConnectCastle();

			case PanelType.Straight:
				return GetConnectStraight();

			case PanelType.Straight90:
				return GetConnectStraight90();

			case PanelType.Cross:
				return GetConnectCross();

			case PanelType.Cross90:
				return GetConnectCross90();

			case PanelType.Cross180:
				return GetConnectCross180();

			case PanelType.Cross270:
				return GetConnectCross270();

			case PanelType.L1Junction:
				return GetConnectL1Junction();

			case PanelType.L1Junction90:
				return GetConnectL1Junction90();

			case PanelType.L1Junction180:
				return GetConnectL1Junction180();

			case PanelType.L1Junction270:
				return GetConnectL1Junction270();

			case PanelType.L2Junction:
				return GetConnectL2Junction();

			case PanelType.L2Junction90:
				return GetConnectL2Junction90();

			case PanelType.L2Junction180:
				return GetConnectL2Junction180();

			case PanelType.L2Junction270:
				return GetConnectL2Junction270();

			case PanelType.TJunction:
				return GetConnectTJunction();

			case PanelType.TJunction90:
				return GetConnectTJunction90();

			case PanelType.TJunction180:
				return GetConnectTJunction180();

			case PanelType.TJunction270:
				return GetConnectTJunction270();
			}

			// Any type without a case above, including a value outside the listed ones, ends here
			// with an ArgumentException instead of a None result.
			throw new System.ArgumentException();
		}
		
		/// <summary>
		/// Straightのconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectStraight()
		{
			// Only the vertical pair is read. Top, Bottom and an extra Left still give Straight,
			// and a single side gives None.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				return ConnectType.Straight;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// Straight90のconnect計算を取得する
		/// </summary>
		private ConnectType GetConnectStraight90()
		{
			// Horizontal counterpart: Right and Left must both be set, and the result is still
			// Straight, not Straight_90.
			if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// Crossのconnect計算を取得する
		/// </summary>
		private ConnectType GetConnectCross()
		{
			// Tests run from four sides to three to two, and the first match wins. A panel with
			// Top, Bottom and Left returns T2 and never reaches the Straight test below.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Cross;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T2_180;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_270;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				// With exactly two sides set, only one of the six pair tests can match, so their
				// order matters only for sets the earlier tests already caught.
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T1_90;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T1_180;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.T1_270;
			}
			
			// Zero sides or a single side gives None.
			return ConnectType.None;
		}
		
		/// <summary>
		/// Cross90のconnect計算を取得する
		/// </summary>
		private ConnectType GetConnectCross90()
		{
			// The tests match GetConnectCross, but the labels are shifted for the 90 orientation.
			// Top, Bottom and Left now give T2_270, and Right, Bottom and Left give T2.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Cross;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_270;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T2_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_180;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				// The straight labels are swapped relative to Cross: Top and Bottom give
				// Straight_90 here.
				return ConnectType.Straight_90;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				// The corner labels shift one step from Cross: Top and Left give T1_270, and
				// Bottom and Left give T1.
				return ConnectType.T1_270;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T1_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.T1_180;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// Cross180のconnect計算を取得する
		/// </summary>
		private ConnectType GetConnectCross180()
		{
			// For 180, the three-side labels move two steps from Cross, so Top, Right and Bottom
			// give T2. The straight labels are the same as on Cross.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Cross;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_180;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_270;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				// Right and Bottom give T1 here, the corner opposite the one that gives T1 on
				// Cross.
				return ConnectType.T1_180;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T1_270;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.T1_90;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// Cross270のconnect計算を取得する
		/// </summary>
		private ConnectType GetConnectCross270()
		{
			// For 270, Top, Right and Left give T2, and the straight labels are the same as on
			// Cross90.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Cross;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_90;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2_180;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T2_270;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				return ConnectType.Straight_90;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				// Top and Right give T1 in this orientation.
				return ConnectType.T1_90;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T1_180;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T1_270;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.T1;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L1Junctionのconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL1Junction()
		{
			// An L1 panel has one corner, here Top and Left. Any other flags are ignored, so
			// adding Right still gives L1.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				return ConnectType.L1;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L1Junction90のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL1Junction90()
		{
			// The same single-corner rule, applied to the Bottom and Left corner.
			if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L1;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L1Junction180のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL1Junction180()
		{
			// The same single-corner rule, applied to the Right and Bottom corner.
			if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.L1;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L1Junction270のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL1Junction270()
		{
			// Top and Right is the corner that RotateToRight produces from an L1Junction with Top
			// and Left set.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.L1;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L2Junctionのconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL2Junction()
		{
			// An L2 panel has two opposite corners. Both together give L2; otherwise whichever
			// corner is complete gives L1 or L1_180. With Top, Left and Right set, Top-Left is
			// complete and L1 is returned.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L2;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				return ConnectType.L1;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				// Right and Bottom here are the two inputs that IsReversalID treats as reversed
				// for this type.
				return ConnectType.L1_180;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L2Junction90のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL2Junction90()
		{
			// In the 90 orientation the corners are Bottom-Left, giving L1, and Top-Right, giving
			// L1_180.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L2;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L1;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.L1_180;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L2Junction180のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL2Junction180()
		{
			// Same corners as L2Junction with the labels swapped: Right and Bottom now give L1.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L2;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.L1;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				return ConnectType.L1_180;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// L2Junction270のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectL2Junction270()
		{
			// Same corners as L2Junction90 with the labels swapped: Top and Right now give L1.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L2;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.L1_180;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.L1;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// TJunctionのconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectTJunction()
		{
			// A T panel never reads the side its shape lacks. Here Right is ignored, so adding it
			// to any set leaves the result unchanged.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				// The through pair is tested before the corners, so Top and Bottom without Left
				// give Straight.
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T1_90;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// TJunction90のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectTJunction90()
		{
			// This rotated form lacks Top: Right, Bottom and Left give T2, and Top is never read.
			if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T1_90;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// TJunction180のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectTJunction180()
		{
			// This rotated form lacks Left, which is never read.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.T1_90;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// TJunction270のconnect計算を取得する
		/// </summary>
		/// <returns>The connect direcction.</returns>
		private ConnectType GetConnectTJunction270()
		{
			// This rotated form lacks Bottom, which is never read.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.T2;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Straight;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.T1;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				return ConnectType.T1_90;
			}
			
			return ConnectType.None;
		}
		
		/// <summary>
		/// Castleのconnect計算を取得する
		/// </summary>
		private ConnectType GetConnectCastle()
		{
			// Classifies by how many sides reach the castle. Four give Castle4, three give a
			// Castle3 variant, and two give Castle2_1 for opposite sides or Castle2_2 for adjacent
			// ones. One side gives a Castle1 variant, and the suffix names the orientation. Unlike
			// the other rule sets, a single side is enough.
			if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Castle4;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Castle3_270;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Castle3;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.Castle3_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Castle3_180;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Bottom])
			{
				// Opposite pairs use the Castle2_1 labels, and the vertical pair takes the 90
				// suffix.
				return ConnectType.Castle2_1_90;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Left])
			{
				return ConnectType.Castle2_1;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Left])
			{
				// Adjacent pairs use the Castle2_2 labels; Bottom and Left is the unsuffixed one.
				return ConnectType.Castle2_2_270;
			}
			else if(connect[(int)DirType.Bottom] && connect[(int)DirType.Left])
			{
				return ConnectType.Castle2_2;
			}
			else if(connect[(int)DirType.Right] && connect[(int)DirType.Bottom])
			{
				return ConnectType.Castle2_2_90;
			}
			else if(connect[(int)DirType.Top] && connect[(int)DirType.Right])
			{
				return ConnectType.Castle2_2_180;
			}
			else if(connect[(int)DirType.Top])
			{
				// The single-side tests are reached only when no pair is complete. Top alone gives
				// Castle1_180, and Bottom alone gives plain Castle1.
				return ConnectType.Castle1_180;
			}
			else if(connect[(int)DirType.Right])
			{
				return ConnectType.Castle1_90;
			}
			else if(connect[(int)DirType.Bottom])
			{
				return ConnectType.Castle1;
			}
			else if(connect[(int)DirType.Left])
			{
				return ConnectType.Castle1_270;
			}

			// No connected side at all gives None.
			return ConnectType.None;
		}
	}
}
