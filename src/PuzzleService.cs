using System;
using System.Collections.Generic;
using System.Text;

namespace Panel
{
	/// <summary>
	/// パズルサービス
	/// 城から繋がっているパネルを繋がり(チェイン)として探し、回転・消去・時間・スコア・エイリアンを管理する
	/// </summary>
	public class PuzzleService : IPuzzleService
	{
		/// <summary>
		/// パネルの種類ごとの線
		/// ルールの入力と出力は向きを問わず、その2辺が繋がっていることを示す
		/// L2Junctionは別々の2本の線を持つ
		/// </summary>
		private static readonly Dictionary<PanelType, List<PanelRule>> RuleTable = new Dictionary<PanelType, List<PanelRule>>()
		{
			{ PanelType.Castle,        Join(DirType.Top, DirType.Right, DirType.Bottom, DirType.Left) },
			{ PanelType.Straight,      Join(DirType.Top, DirType.Bottom) },
			{ PanelType.Straight90,    Join(DirType.Right, DirType.Left) },
			{ PanelType.Cross,         Join(DirType.Top, DirType.Right, DirType.Bottom, DirType.Left) },
			{ PanelType.Cross90,       Join(DirType.Top, DirType.Right, DirType.Bottom, DirType.Left) },
			{ PanelType.Cross180,      Join(DirType.Top, DirType.Right, DirType.Bottom, DirType.Left) },
			{ PanelType.Cross270,      Join(DirType.Top, DirType.Right, DirType.Bottom, DirType.Left) },
			{ PanelType.TJunction,     Join(DirType.Top, DirType.Bottom, DirType.Left) },
			{ PanelType.TJunction90,   Join(DirType.Right, DirType.Bottom, DirType.Left) },
			{ PanelType.TJunction180,  Join(DirType.Top, DirType.Right, DirType.Bottom) },
			{ PanelType.TJunction270,  Join(DirType.Top, DirType.Right, DirType.Left) },
			{ PanelType.L1Junction,    Join(DirType.Top, DirType.Left) },
			{ PanelType.L1Junction90,  Join(DirType.Bottom, DirType.Left) },
			{ PanelType.L1Junction180, Join(DirType.Right, DirType.Bottom) },
			{ PanelType.L1Junction270, Join(DirType.Top, DirType.Right) },
			{ PanelType.L2Junction,    new List<PanelRule>() { new PanelRule(DirType.Top, DirType.Left), new PanelRule(DirType.Right, DirType.Bottom) } },
			{ PanelType.L2Junction90,  new List<PanelRule>() { new PanelRule(DirType.Bottom, DirType.Left), new PanelRule(DirType.Top, DirType.Right) } },
			{ PanelType.L2Junction180, new List<PanelRule>() { new PanelRule(DirType.Top, DirType.Left), new PanelRule(DirType.Right, DirType.Bottom) } },
			{ PanelType.L2Junction270, new List<PanelRule>() { new PanelRule(DirType.Bottom, DirType.Left), new PanelRule(DirType.Top, DirType.Right) } },
		};

		/// <summary>
		/// 盤面
		/// </summary>
		private IBoardService board;

		/// <summary>
		/// ゲームデータ(nodeListは前の消去かコンボの終わりから一度でも繋がったノードID)
		/// </summary>
		private GameData gameData;

		/// <summary>
		/// 今の繋がりのノードID(城を除く)
		/// </summary>
		private List<int> chainList = new List<int>();

		/// <summary>
		/// 一度に消したパネルの最大数
		/// </summary>
		private int maxLost;

		/// <summary>
		/// 連れ帰ったエイリアンの数
		/// </summary>
		private int alienCount;

		/// <summary>
		/// 連れ帰ったエイリアンの種類
		/// </summary>
		private HashSet<AlienType> obtainAlien = new HashSet<AlienType>();

		/// <summary>
		/// 盤面にいるエイリアン(城に帰るとPuzzleControllerが取り除く)
		/// </summary>
		private List<AlienStack> alienStack = new List<AlienStack>();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public PuzzleService()
		{
			board = new BoardService();
			gameData = new GameData();
		}

		public PanelData GetPanelData(int x, int y)
		{
			return board.GetPanelData(x, y);
		}

		public float GetGameTime()
		{
			return gameData.gameTime;
		}

		public float GetTurnTime()
		{
			return gameData.turnTime;
		}

		public int GetScore()
		{
			return gameData.score;
		}

		public void SetScore(int score)
		{
			gameData.score = score;
		}

		public int GetCombo()
		{
			return gameData.combo;
		}

		public void SetCombo(int combo)
		{
			gameData.combo = combo;
		}

		public int GetMaxCombo()
		{
			return gameData.maxCombo;
		}

		public int GetMaxLost()
		{
			return maxLost;
		}

		public int GetAlien()
		{
			return alienCount;
		}

		public HashSet<AlienType> GetObtainAlien()
		{
			return obtainAlien;
		}

		public List<AlienStack> GetAlienStack()
		{
			return alienStack;
		}

		public bool IsCastle(MassData mass)
		{
			return board.GetPanelData(mass).type == PanelType.Castle;
		}

		public bool HasRoute()
		{
			return chainList.Count > 0;
		}

		public bool ExistLostOrAppear()
		{
			return board.ExistLostOrAppear();
		}

		/// <summary>
		/// 回転できるかどうか(城と、出現中・消滅中のパネルは回せない)
		/// </summary>
		public bool CanRotate(MassData mass)
		{
			PanelData panel = board.GetPanelData(mass);
			if(panel.type == PanelType.Castle)
			{
				return false;
			}
			return panel.state == PanelState.Normal || panel.state == PanelState.Chain;
		}

		public bool Rotate(int x, int y, RotateType rotate)
		{
			return Rotate(new MassData(x, y), rotate);
		}

		/// <summary>
		/// 回転して繋がりを計算し直す
		/// 新しいノードが繋がったらtrue
		/// </summary>
		public bool Rotate(MassData mass, RotateType rotate)
		{
			board.Rotate(mass, rotate);
			return Chain();
		}

		/// <summary>
		/// 繋がりを計算し直す
		/// 前の消去かコンボの終わりから初めて繋がったノードがあれば、コンボを増やし、ターン時間を戻してtrueを返す
		/// 一度離れて繋がり直したノードは数えない
		/// </summary>
		public bool Chain()
		{
			Seek();
			List<int> newNode = chainList.FindAll((id) => { return !gameData.nodeList.Contains(id); });
			if(newNode.Count == 0)
			{
				return false;
			}
			gameData.nodeList.AddRange(newNode);
			gameData.combo += 1;
			gameData.maxCombo = Math.Max(gameData.maxCombo, gameData.combo);
			gameData.turnTime = PuzzleSetting.TurnTime;
			return true;
		}

		/// <summary>
		/// 城をタップした時の消去
		/// ターン時間はそのまま流れ、繋がりがなければ何もしない
		/// </summary>
		public bool ResetContinue()
		{
			if(HasRoute() == false)
			{
				return false;
			}
			Lost();
			return Chain();
		}

		/// <summary>
		/// ターン時間切れの消去
		/// 新しい繋がりができなければコンボが終わる
		/// </summary>
		public bool ResetLost()
		{
			if(HasRoute())
			{
				Lost();
			}
			if(Chain())
			{
				return true;
			}
			gameData.combo = 0;
			gameData.nodeList.Clear();
			return false;
		}

		/// <summary>
		/// ターン時間を減らす
		/// 時間切れになった呼び出しの時だけtrue
		/// </summary>
		public bool DecreaseTurnTime(float time)
		{
			if(gameData.turnTime <= 0f)
			{
				return false;
			}
			gameData.turnTime = Math.Max(0f, gameData.turnTime - time);
			return gameData.turnTime <= 0f;
		}

		public void DecreaseGameTime(float time)
		{
			gameData.gameTime = Math.Max(0f, gameData.gameTime - time);
		}

		/// <summary>
		/// 接続エフェクトの状態(繋がりがなければNone、あとはターン時間による)
		/// </summary>
		public ConEffectState GetConEffectState()
		{
			if(HasRoute() == false)
			{
				return ConEffectState.None;
			}
			if(gameData.turnTime > PuzzleSetting.ConEffectHighTime)
			{
				return ConEffectState.BrightSlow;
			}
			if(gameData.turnTime > 0f)
			{
				return ConEffectState.BrightHigh;
			}
			return ConEffectState.DarkSlow;
		}

		/// <summary>
		/// 盤面の文字列(各マスの種類と状態)
		/// </summary>
		public string DebugText()
		{
			StringBuilder text = new StringBuilder();
			for(int y = 0; y < 5; ++y)
			{
				for(int x = 0; x < 5; ++x)
				{
					PanelData panel = board.GetPanelData(x, y);
					text.AppendFormat("{0}:{1} ", panel.type, panel.state);
				}
				text.AppendLine();
			}
			return text.ToString();
		}

		/// <summary>
		/// 繋がっているパネル(城以外)を新しいパネルに置き換えてスコアを加える
		/// 新しいパネルの一枚にエイリアンを出す
		/// エイリアンのいたマスは新しいパネルでもそのエイリアンを引き継ぐ
		/// </summary>
		private void Lost()
		{
			List<MassData> lostMass = new List<MassData>();
			for(int y = 0; y < 5; ++y)
			{
				for(int x = 0; x < 5; ++x)
				{
					PanelData panel = board.GetPanelData(x, y);
					if(panel.type == PanelType.Castle || IsChain(panel.state) == false)
					{
						continue;
					}
					PanelData newPanel = new PanelData();
					newPanel.id = panel.id;
					newPanel.type = PanelUtility.DrawPanel();
					newPanel.state = PanelState.Lost;
					newPanel.alien = panel.alien;
					newPanel.alienType = panel.alienType;
					board.SetPanelData(x, y, newPanel);
					lostMass.Add(new MassData(x, y));
				}
			}

			gameData.score += lostMass.Count * PuzzleSetting.LostPanelScore * gameData.combo;
			maxLost = Math.Max(maxLost, lostMass.Count);
			gameData.nodeList = new List<int>();

			List<MassData> appearMass = board.GetAlienAppearMass().FindAll((mass) => { return lostMass.Contains(mass); });
			if(appearMass.Count == 0)
			{
				return;
			}
			MassData alienMass = appearMass[UnityEngine.Random.Range(0, appearMass.Count)];
			AlienType alienType = PanelUtility.DrawAlien(gameData.combo);
			if(alienType == AlienType.None)
			{
				return;
			}
			PanelData alienPanel = board.GetPanelData(alienMass);
			alienPanel.alien = AlienState.Wait;
			alienPanel.alienType = alienType;
			AlienStack stack = new AlienStack();
			stack.mass = alienMass;
			stack.alien = alienType;
			alienStack.Add(stack);
		}

		/// <summary>
		/// 城から幅優先で繋がりを探す
		/// 接続フラグ、パネルの状態、ノードリスト、エイリアンの経路を更新する
		/// </summary>
		private void Seek()
		{
			board.ResetConnect();
			Dictionary<int, SeekData> seekMap = new Dictionary<int, SeekData>();
			MassData castleMass = board.GetCastleMassID();
			SeekData castle = new SeekData(board.GetPanelData(castleMass).GetNoteID(DirType.None), castleMass, PanelType.Castle, DirType.None);
			seekMap.Add(castle.nodeId, castle);

			Queue<SeekData> queue = new Queue<SeekData>();
			queue.Enqueue(castle);
			while(queue.Count > 0)
			{
				SeekData seek = queue.Dequeue();
				foreach(DirType output in GetOutput(seek.type, seek.input))
				{
					// 探索済みの辺(入ってきた辺を含む)は飛ばす
					if(seek[(int)output])
					{
						continue;
					}
					seek[(int)output] = true;

					MassData nextMass = GetNextMass(seek.mass, output);
					if(board.IsInBoard(nextMass) == false)
					{
						continue;
					}
					DirType input = GetReverse(output);
					PanelData next = board.GetPanelData(nextMass);
					if(HasLine(next.type, input) == false)
					{
						continue;
					}
					board.GetPanelData(seek.mass).connect[(int)output] = true;
					next.connect[(int)input] = true;

					int nodeId = next.GetNoteID(input);
					SeekData nextSeek;
					if(seekMap.TryGetValue(nodeId, out nextSeek) == false)
					{
						nextSeek = new SeekData(nodeId, nextMass, next.type, input);
						seekMap.Add(nodeId, nextSeek);
						queue.Enqueue(nextSeek);
					}
					nextSeek[(int)input] = true;
				}
			}

			chainList = new List<int>(seekMap.Keys);
			chainList.Remove(castle.nodeId);

			// パネルの状態(城は他のノードが繋がっている時だけ繋がり)
			for(int y = 0; y < 5; ++y)
			{
				for(int x = 0; x < 5; ++x)
				{
					PanelData panel = board.GetPanelData(x, y);
					bool isChain = HasRoute() && FindSeek(seekMap, new MassData(x, y)) != null;
					panel.state = GetChainState(panel.state, isChain);
				}
			}

			// 繋がったエイリアンは経路を持ち、初めて繋がった時に数える
			foreach(AlienStack stack in alienStack)
			{
				SeekData seek = FindSeek(seekMap, stack.mass);
				if(seek == null)
				{
					continue;
				}
				if(stack.path == null)
				{
					alienCount += 1;
					obtainAlien.Add(stack.alien);
					gameData.score += PanelUtility.GetScore(stack.alien);
				}
				stack.path = GetPath(seekMap, seek);
			}
		}

		/// <summary>
		/// マスにある探索済みのノードを取得する(なければnull)
		/// </summary>
		private SeekData FindSeek(Dictionary<int, SeekData> seekMap, MassData mass)
		{
			foreach(SeekData seek in seekMap.Values)
			{
				if(seek.mass.Equals(mass))
				{
					return seek;
				}
			}
			return null;
		}

		/// <summary>
		/// エイリアンの経路を取得する
		/// マスの中心から、城へ向かって通る辺を順にたどり、城の中心で終わる
		/// 各ノードのinputは、そのノードに城側から入ってきた辺
		/// </summary>
		private List<AlienPath> GetPath(Dictionary<int, SeekData> seekMap, SeekData seek)
		{
			List<AlienPath> path = new List<AlienPath>();
			path.Add(CreatePath(seek.mass, AlienPath.Pivot.Center, AlienPath.Rotate.None));
			while(seek.input != DirType.None)
			{
				DirType output = seek.input;
				MassData nextMass = GetNextMass(seek.mass, output);
				SeekData next = seekMap[board.GetPanelData(nextMass).GetNoteID(GetReverse(output))];
				path.Add(CreatePath(seek.mass, GetPivot(output), GetTurn(output, next.input)));
				seek = next;
			}
			path.Add(CreatePath(seek.mass, AlienPath.Pivot.Center, AlienPath.Rotate.None));
			return path;
		}

		private static AlienPath CreatePath(MassData mass, AlienPath.Pivot pivot, AlienPath.Rotate rotate)
		{
			AlienPath path = new AlienPath();
			path.massData = mass;
			path.pivot = pivot;
			path.rotate = rotate;
			return path;
		}

		/// <summary>
		/// 辺の方向をピボットにする
		/// </summary>
		private static AlienPath.Pivot GetPivot(DirType dir)
		{
			switch(dir)
			{
			case DirType.Top:    return AlienPath.Pivot.Top;
			case DirType.Right:  return AlienPath.Pivot.Right;
			case DirType.Bottom: return AlienPath.Pivot.Bottom;
			case DirType.Left:   return AlienPath.Pivot.Left;
			}
			return AlienPath.Pivot.Center;
		}

		/// <summary>
		/// 進む向きがfromからtoに変わる時の回転(時計回りはRight、直進と城の中心はNone)
		/// </summary>
		private static AlienPath.Rotate GetTurn(DirType from, DirType to)
		{
			if(to == DirType.None || to == from)
			{
				return AlienPath.Rotate.None;
			}
			return (int)to == ((int)from + 1) % 4 ? AlienPath.Rotate.Right : AlienPath.Rotate.Left;
		}

		/// <summary>
		/// 繋がりに合わせた状態を取得する
		/// </summary>
		private static PanelState GetChainState(PanelState state, bool isChain)
		{
			switch(state)
			{
			case PanelState.Normal:
			case PanelState.Chain:
				return isChain ? PanelState.Chain : PanelState.Normal;
			case PanelState.Lost:
			case PanelState.LostChain:
				return isChain ? PanelState.LostChain : PanelState.Lost;
			case PanelState.Appear:
			case PanelState.AppearChain:
				return isChain ? PanelState.AppearChain : PanelState.Appear;
			}
			return state;
		}

		private static bool IsChain(PanelState state)
		{
			return state == PanelState.Chain || state == PanelState.LostChain || state == PanelState.AppearChain;
		}

		/// <summary>
		/// 入力の辺と繋がっている辺を取得する(Noneなら線のある全ての辺)
		/// </summary>
		private static List<DirType> GetOutput(PanelType type, DirType input)
		{
			List<DirType> output = new List<DirType>();
			foreach(PanelRule rule in RuleTable[type])
			{
				if(input == DirType.None || rule.input == input)
				{
					output.Add(rule.output);
				}
				if(input == DirType.None || rule.output == input)
				{
					output.Add(rule.input);
				}
			}
			return output;
		}

		/// <summary>
		/// その辺に線があるかどうか
		/// </summary>
		private static bool HasLine(PanelType type, DirType side)
		{
			return RuleTable[type].Exists((rule) => { return rule.input == side || rule.output == side; });
		}

		/// <summary>
		/// 隣のマスを取得する(Topは上の行 y-1)
		/// </summary>
		private static MassData GetNextMass(MassData mass, DirType dir)
		{
			switch(dir)
			{
			case DirType.Top:    return new MassData(mass.x, mass.y - 1);
			case DirType.Right:  return new MassData(mass.x + 1, mass.y);
			case DirType.Bottom: return new MassData(mass.x, mass.y + 1);
			case DirType.Left:   return new MassData(mass.x - 1, mass.y);
			}
			throw new ArgumentException();
		}

		/// <summary>
		/// 反対の辺を取得する
		/// </summary>
		private static DirType GetReverse(DirType dir)
		{
			return (DirType)(((int)dir + 2) % 4);
		}

		/// <summary>
		/// 与えた辺を全て互いに繋ぐルールを作る
		/// </summary>
		private static List<PanelRule> Join(params DirType[] sides)
		{
			List<PanelRule> rules = new List<PanelRule>();
			for(int i = 0; i < sides.Length; ++i)
			{
				for(int j = i + 1; j < sides.Length; ++j)
				{
					rules.Add(new PanelRule(sides[i], sides[j]));
				}
			}
			return rules;
		}
	}
}
