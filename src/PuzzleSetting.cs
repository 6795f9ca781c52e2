using System.Collections.Generic;

namespace Panel
{
	/// <summary>
	/// パズルの設定値
	/// 抽選テーブルはすべて累積値で、登録順に上限値と比較して読む
	/// </summary>
	public static class PuzzleSetting
	{
		/// <summary>
		/// ターンの制限時間(秒)
		/// 繋がりができるたびにこの値から数え直す
		/// </summary>
		public const float TurnTime = 3f;

		/// <summary>
		/// ターンの残り時間がこれ以下になると接続エフェクトが速い点滅になる(秒)
		/// </summary>
		public const float ConEffectHighTime = 1.5f;

		/// <summary>
		/// 消したパネル1枚あたりのスコア
		/// 消した枚数 × この値 × コンボ数が加算される
		/// </summary>
		public const int LostPanelScore = 10;

		/// <summary>
		/// パネルの抽選テーブル(累積、0～8750)
		/// </summary>
		public static readonly Dictionary<PanelType, int> PanelProbabTable = new Dictionary<PanelType, int>()
		{
			{ PanelType.Straight,       775 },
			{ PanelType.Straight90,    1550 },
			{ PanelType.Cross,         1800 },
			{ PanelType.Cross90,       2050 },
			{ PanelType.Cross180,      2300 },
			{ PanelType.Cross270,      2550 },
			{ PanelType.TJunction,     3050 },
			{ PanelType.TJunction90,   3550 },
			{ PanelType.TJunction180,  4050 },
			{ PanelType.TJunction270,  4550 },
			{ PanelType.L1Junction,    5250 },
			{ PanelType.L1Junction90,  5950 },
			{ PanelType.L1Junction180, 6650 },
			{ PanelType.L1Junction270, 7350 },
			{ PanelType.L2Junction,    7700 },
			{ PanelType.L2Junction90,  8050 },
			{ PanelType.L2Junction180, 8400 },
			{ PanelType.L2Junction270, 8750 },
		};

		/// <summary>
		/// エイリアンレアリティ抽選テーブル コンボ0～19(累積、0～10000)
		/// Noneはエイリアンが出ないことを示す
		/// </summary>
		public static readonly Dictionary<AlienRarity, int> AlienProbTable1_19 = new Dictionary<AlienRarity, int>()
		{
			{ AlienRarity.None,  2000 },
			{ AlienRarity.C,     7000 },
			{ AlienRarity.B,     9000 },
			{ AlienRarity.A,     9800 },
			{ AlienRarity.S,     9980 },
			{ AlienRarity.SS,   10000 },
		};

		/// <summary>
		/// エイリアンレアリティ抽選テーブル コンボ20～39
		/// </summary>
		public static readonly Dictionary<AlienRarity, int> AlienProbTable20_39 = new Dictionary<AlienRarity, int>()
		{
			{ AlienRarity.None,  1500 },
			{ AlienRarity.C,     5500 },
			{ AlienRarity.B,     8000 },
			{ AlienRarity.A,     9400 },
			{ AlienRarity.S,     9900 },
			{ AlienRarity.SS,   10000 },
		};

		/// <summary>
		/// エイリアンレアリティ抽選テーブル コンボ40～59
		/// </summary>
		public static readonly Dictionary<AlienRarity, int> AlienProbTable40_59 = new Dictionary<AlienRarity, int>()
		{
			{ AlienRarity.None,  1000 },
			{ AlienRarity.C,     4000 },
			{ AlienRarity.B,     6800 },
			{ AlienRarity.A,     8800 },
			{ AlienRarity.S,     9700 },
			{ AlienRarity.SS,   10000 },
		};

		/// <summary>
		/// エイリアンレアリティ抽選テーブル コンボ60～69
		/// </summary>
		public static readonly Dictionary<AlienRarity, int> AlienProbTable60_69 = new Dictionary<AlienRarity, int>()
		{
			{ AlienRarity.None,   500 },
			{ AlienRarity.C,     2500 },
			{ AlienRarity.B,     5300 },
			{ AlienRarity.A,     8000 },
			{ AlienRarity.S,     9400 },
			{ AlienRarity.SS,   10000 },
		};

		/// <summary>
		/// エイリアンレアリティ抽選テーブル コンボ70以上
		/// </summary>
		public static readonly Dictionary<AlienRarity, int> AlienProbTable70_ = new Dictionary<AlienRarity, int>()
		{
			{ AlienRarity.None,   500 },
			{ AlienRarity.C,     1500 },
			{ AlienRarity.B,     4000 },
			{ AlienRarity.A,     7000 },
			{ AlienRarity.S,     8800 },
			{ AlienRarity.SS,   10000 },
		};

		/// <summary>
		/// Cランクエイリアンの抽選テーブル(累積、0～100)
		/// </summary>
		public static readonly Dictionary<AlienType, int> RankCProbTable = new Dictionary<AlienType, int>()
		{
			{ AlienType.Yellow1,   17 },
			{ AlienType.Orange1,   34 },
			{ AlienType.TwoReg1,   50 },
			{ AlienType.Tampopo1,  67 },
			{ AlienType.ZZZ1,      84 },
			{ AlienType.Sakana2,  100 },
		};

		/// <summary>
		/// Bランクエイリアンの抽選テーブル
		/// </summary>
		public static readonly Dictionary<AlienType, int> RankBProbTable = new Dictionary<AlienType, int>()
		{
			{ AlienType.Yellow2,   17 },
			{ AlienType.Orange2,   34 },
			{ AlienType.Blue1,     50 },
			{ AlienType.Dinasour2, 67 },
			{ AlienType.Tampopo2,  84 },
			{ AlienType.Rock1,    100 },
		};

		/// <summary>
		/// Aランクエイリアンの抽選テーブル
		/// </summary>
		public static readonly Dictionary<AlienType, int> RankAProbTable = new Dictionary<AlienType, int>()
		{
			{ AlienType.Blue2,     15 },
			{ AlienType.Head2,     29 },
			{ AlienType.Dinasour1, 43 },
			{ AlienType.Insect1,   57 },
			{ AlienType.Insect2,   71 },
			{ AlienType.Slime1,    85 },
			{ AlienType.Sakana1,  100 },
		};

		/// <summary>
		/// Sランクエイリアンの抽選テーブル
		/// </summary>
		public static readonly Dictionary<AlienType, int> RankSProbTable = new Dictionary<AlienType, int>()
		{
			{ AlienType.Head1,     20 },
			{ AlienType.TV1,       40 },
			{ AlienType.Rock2,     60 },
			{ AlienType.ThreeEye1, 80 },
			{ AlienType.Ocha1,    100 },
		};

		/// <summary>
		/// SSランクエイリアンの抽選テーブル
		/// </summary>
		public static readonly Dictionary<AlienType, int> RankSSProbTable = new Dictionary<AlienType, int>()
		{
			{ AlienType.TV2,       17 },
			{ AlienType.TwoReg2,   34 },
			{ AlienType.ThreeEye2, 50 },
			{ AlienType.Slime2,    67 },
			{ AlienType.ZZZ2,      84 },
			{ AlienType.Ocha2,    100 },
		};

		/// <summary>
		/// エイリアンを連れ帰った時のスコア
		/// </summary>
		public static readonly Dictionary<AlienRarity, int> AlienScore = new Dictionary<AlienRarity, int>()
		{
			{ AlienRarity.C,    100 },
			{ AlienRarity.B,    300 },
			{ AlienRarity.A,    500 },
			{ AlienRarity.S,   1000 },
			{ AlienRarity.SS,  3000 },
		};

		/// <summary>
		/// 未発見のエイリアンの図鑑に表示するヒント
		/// </summary>
		public static readonly Dictionary<AlienRarity, string> DisappearText = new Dictionary<AlienRarity, string>()
		{
			{ AlienRarity.C,  "よく見かけるウチュウジン。\nパネルをつなげていれば、すぐに会えるかも？" },
			{ AlienRarity.B,  "ときどき見かけるウチュウジン。\nコンボを続けていると会えるかも？" },
			{ AlienRarity.A,  "なかなか見かけないウチュウジン。\nたくさんコンボをつなげてみよう！" },
			{ AlienRarity.S,  "めったに見かけないウチュウジン。\n大きなコンボの先で待っているらしい･･･" },
			{ AlienRarity.SS, "伝説のウチュウジン。\n見たことがある者はほとんどいないという･･･" },
		};
	}
}
