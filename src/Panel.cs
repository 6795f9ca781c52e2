/*
 * Holds the game's fixed data: a table of thirty alien records and a set of constants for
 * settings, storage keys and share text. AlienMaster builds each AlienMData once as a static
 * readonly field. AppSetting.AlienMasterList gathers those same instances into one list, so code
 * that reads either place sees the same objects. Apart from that list, every value here is a
 * compile-time constant or is set once during static initialization.
 */
namespace Panel {
	using UnityEngine;
	using System.Collections.Generic;

	/// <summary>
	/// Each field passes, in order, an AlienType, an AlienRarity, a display name, a description and
	/// an integer. The integer follows the rarity tiers: 1 for every C entry, 2 for every B entry,
	/// 3 for most A entries, 4 for the S entries and 5 for most SS entries. The fields are
	/// initialized in textual order the first time the type is used, and none of them refers to
	/// another.
	/// </summary>
	public class AlienMaster {
		/// <summary>
		/// Descriptions may contain \n escapes, which are stored as real line breaks in the string.
		/// </summary>
		public static readonly AlienMData Yellow1 = new AlienMData (AlienType.Yellow1,
			AlienRarity.C,
			"ヨクイールウチュウジン",
			"最も人口の多いウチュウジンの一種。他のウチュウジンと比べ繁殖能力が桁違いに高い。",
			1);
		public static readonly AlienMData Orange1 = new AlienMData (AlienType.Orange1,
			AlienRarity.C,
			"ショウワウチュウジン",
			"永遠の10代をモットーにしているウチュウジン。どんなときでも若作り最優先。どんなハプニングにも負けない！だって女の子だもん！！",
			1);
		public static readonly AlienMData Tampopo1 = new AlienMData (AlienType.Tampopo1,
			AlienRarity.C,
			"スマイリーウチュウジン",
			"光合成で生きていて、その主な光源は自身の頭にある電球である。世界初の永久機関として、近年注目を集めている。",
			1);
		public static readonly AlienMData ZZZ1 = new AlienMData (AlienType.ZZZ1,
			AlienRarity.C,
			"ボロリウチュウジン",
			"移動するたびに体がボロリ。こいつがいればどんな森でもお家にかえれるね！",
			1);
		public static readonly AlienMData Sakana2 = new AlienMData (AlienType.Sakana2,
			AlienRarity.C,
			"イッカクウチュウジン",
			"どんな盾でも貫く最強の角を持つウチュウジン。どんな矛も弾く金属？それテレビでドリルに負けてたじゃん。",
			1);
		public static readonly AlienMData TwoReg1 = new AlienMData (AlienType.TwoReg1,
			AlienRarity.C,
			"タマネギウチュウジン",
			"どこぞの世界ではにんじんを体内に格納したりしてるやつもいるらしい。",
			1);
		public static readonly AlienMData Yellow2 = new AlienMData (AlienType.Yellow2,
			AlienRarity.B,
			"ヨクミールウチュウジン",
			"若干の進化を経たヨクイールウチュウジン。学者の間では今後この種がメインになるだろうと予想するものも多い。\n理由はなんとなく。",
			2);
		public static readonly AlienMData Orange2 = new AlienMData (AlienType.Orange2,
			AlienRarity.B,
			"コウコウデビュウチュウジン",
			"環境が変わるタイミングでがらっとイメージを変えたウチュウジン。\nでもそのイメチェン、方向性は大丈夫？",
			2);
		public static readonly AlienMData Blue1 = new AlienMData (AlienType.Blue1,
			AlienRarity.B,
			"ユトリウチュウジン",
			"自分の意見を持たないウチュウジン。自信もない。やりたいこともない。そんな現代っ子ウチュウジン。彼の夢は敷かれたレールを他人の指示で進むこと。",
			2);
		public static readonly AlienMData Dinasour2 = new AlienMData (AlienType.Dinasour2,
			AlienRarity.B,
			"ネツシィウチュウジン",
			"水の中でも陸上でも生活できる。一部のネツシィウチュウジンは巨大隕石によって抉られた惑星の破片と共に別の惑星に移住し、水浴びをしているところを激写されたらしい。",
			2);
		public static readonly AlienMData Tampopo2 = new AlienMData (AlienType.Tampopo2,
			AlienRarity.B,
			"セイタイライトウチュウジン",
			"今流行りのセイタイライト！自分の光で光合成するので維持費なんとゼロ！\n購入者からは「このライトのおかげで彼女ができました！」なんて声も。\n今回このライト、特別価格でなんと！￥1000000！安い！",
			2);
		public static readonly AlienMData Rock1 = new AlienMData (AlienType.Rock1,
			AlienRarity.B,
			"カザンウチュウジン",
			"いつも体に溶岩を身にまとっている。でもお風呂のときだけは溶岩を脱いでいるよ。ちなみに性別は不明だよ。\n･･･覗いちゃ･･･ダメだよ？",
			2);
		public static readonly AlienMData Dinasour1 = new AlienMData (AlienType.Dinasour1,
			AlienRarity.A,
			"キョウリュウチュウジン",
			"男子大好き恐竜！実は巨大隕石と共に運ばれてきた宇宙人って説もあったりなかったり。",
			3);
		/// <summary>
		/// The \" escapes put literal double-quote characters inside this description.
		/// </summary>
		public static readonly AlienMData Sakana1 = new AlienMData (AlienType.Sakana1,
			AlienRarity.A,
			"ウオクンウチュウジン",
			"ウオッウオ。ウオッオ。ウオウオウオォ。\n子供A「あ、ウオクンウチュウジンだ！」\n…\"さん\"を付けろ！",
			3);
		public static readonly AlienMData Insect2 = new AlienMData (AlienType.Insect2,
			AlienRarity.A,
			"オムゥウチュウジン",
			"怒ると目が赤くなり、手が付けられなくなる\n\n…なんてことはなく、喜怒哀楽の怒がない優しいウチュウジン。",
			3);
		public static readonly AlienMData Blue2 = new AlienMData (AlienType.Blue2,
			AlienRarity.A,
			"ユトリナイウチュウジン",
			"毎日残業。帰っても家事。いくら働いてもお金は貯まらず、アパート暮らし。そりゃ顔色も悪くなるよね。",
			3);
		public static readonly AlienMData Slime1 = new AlienMData (AlienType.Slime1,
			AlienRarity.A,
			"ゼリーウチュウジン",
			"ゼリーウチュウジンの作り方\n1.熱い想いでといたゼラチンと片思いの思い出を混ぜます。\n2.混ぜたものをお好みの苦い思い出の品に入れます。\n3.一晩頭を冷やしたら完成。\n簡単に創れるのでみんなも試してね☆ミ",
			3);
		public static readonly AlienMData Head2 = new AlienMData (AlienType.Head2,
			AlienRarity.A,
			"キカイウチュウジン",
			"起動シマス …周囲ヲ探索シマス… 前方ニ赤ト青ノ人型ノ壁画ヲ発見… 赤イ方へ進入シマス…。\n…///",
			3);
		public static readonly AlienMData TV1 = new AlienMData (AlienType.TV1,
			AlienRarity.S,
			"テレビウチュウジン",
			"テレビが好き過ぎて自分がテレビになってしまったウチュウジン。放送中は自分では画面が見れないことが悩み。",
			4);
		public static readonly AlienMData Ocha1 = new AlienMData (AlienType.Ocha1,
			AlienRarity.S,
			"チャバシラウチュウジン",
			"伝説の“チャバシラ”を持つ由緒正しいウチュウジン。のどが渇いている生き物を見たら頭のお茶をあげずにはいられない正義感の持ち主。稀に長ネギを間違えて入れているおっちょこちょいもいるという…",
			4);
		public static readonly AlienMData Head1 = new AlienMData (AlienType.Head1,
			AlienRarity.S,
			"エイリアン",
			"酸性の体液を持ち、空気のない空間でも生きることができ、高い攻撃性を持っている。\n…みんなが想像しているのとは関係ないよ？",
			4);
		public static readonly AlienMData Rock2 = new AlienMData (AlienType.Rock2,
			AlienRarity.S,
			"ミズカザンウチュウジン",
			"朝起きるとよく布団が濡れてるらしい。みんなには内緒だけどそのうちの半分はオネショらしい。",
			4);
		/// <summary>
		/// Insect1 is rated A but passes 4, the value the S entries use.
		/// </summary>
		public static readonly AlienMData Insect1 = new AlienMData (AlienType.Insect1,
			AlienRarity.A,
			"オムウチュウジン",
			"見た目通りぷにぷにの体は抱き枕に最適！\n今ならお値段なんと！￥1000000！安い！",
			4);
		public static readonly AlienMData ThreeEye1 = new AlienMData (AlienType.ThreeEye1,
			AlienRarity.S,
			"パイオニアウチュウジン（弟）",
			"全宇宙初、おならによる宇宙飛行を実現したウチュウジン。悲しいことに発射時には誰も見にきてくれない。",
			4);
		public static readonly AlienMData ZZZ2 = new AlienMData (AlienType.ZZZ2,
			AlienRarity.SS,
			"キセイウチュウジン",
			"成人後、貯金を名目に実家に居座り、早500年。現在貯金￥968。なにもやる気しねー…",
			5);
		public static readonly AlienMData TV2 = new AlienMData (AlienType.TV2,
			AlienRarity.SS,
			"エキショウウチュウジン",
			"テレビウチュウジンが液晶に進化したウチュウジン。最近はタイワン惑星に買収されそうなのが悩み。",
			5);
		public static readonly AlienMData TwoReg2 = new AlienMData (AlienType.TwoReg2,
			AlienRarity.SS,
			"サムライウチュウジン",
			"サムライに憧れてちょんまげを結ってもらったものの手がないから刀が使えないことを失念していたでござる！",
			5);
		public static readonly AlienMData Slime2 = new AlienMData (AlienType.Slime2,
			AlienRarity.SS,
			"イカリノゼリーウチュウジン",
			"作り方\n1.普段溜め込んだイライラでといたゼラチンと上司への恨み言を混ぜます。\n2.混ぜたものを嫌いなあの人の引き出しに入れます。\n3.ターゲットが引き出しを開いたら完成。\n想い人はゼリーウチュウジンに♪みんなも試してね☆ミ",
			5);
		public static readonly AlienMData ThreeEye2 = new AlienMData (AlienType.ThreeEye2,
			AlienRarity.SS,
			"パイオニアウチュウジン（兄）",
			"常に弟の目指すべき目標であろうとするウチュウジン。今は弟に世界初を先越され、ﾌﾞﾙｰだからそっとしておいてあげて。",
			5);
		/// <summary>
		/// Ocha2 passes 15, unlike the 5 passed by the other SS entries.
		/// </summary>
		public static readonly AlienMData Ocha2 = new AlienMData (AlienType.Ocha2,
			AlienRarity.SS,
			"スイトンウチュウジン",
			"水遁の術を極めし、ウチュウジン。極めすぎてもはや普通には呼吸ができない！これぞ忍者！",
			15);
	}

	/// <summary>
	/// Const members are copied into every place that reads them at compile time, so a changed
	/// value only takes effect after the code using it is rebuilt.
	/// </summary>
	public class AppSetting {
		public const int VSync = 1;
		public const SceneType FirstScene = SceneType.Home;
		public const bool IsmultiTouchEnabled = false;
		public const float FadeSecond = 0.5f;

		public const string SoundPath = "Sound";
		public const string MaterialPath = "Material";

		public const int SEPoolNum = 8;

		public const int KeySize = 256;
		public const int BlockSize = 256;

		public const string AesIV = "YOUR_AES_IV_32_CHARACTERS_HERE!!";
		public const string AesKey = "YOUR_AES_KEY_32_CHARACTERS_HERE!";

		public const ViewType LaunchView = ViewType.Launch;

		/// <summary>
		/// SaveDataName already ends with the same suffix as saveDataExtension.
		/// </summary>
		public const string saveDataExtension = ".bin";
		public const string SaveDataName = "data.bin";

		/// <summary>
		/// RecoverySecond is 600 seconds, or ten minutes. Three such intervals, one per life up to
		/// MaxLife, total 1800 seconds.
		/// </summary>
		public const int MaxLife = 3;
		public const int RecoverySecond = 600;
		/// <summary>
		/// Each storage key is spelled once here, so every read and write of the same stored value
		/// uses the same name.
		/// </summary>
		public const string LifeKey = "Life";
		public const string LastUpdateTimeKey = "LastUpdateTime";
		public const string HighScoreKey = "HighScore";
		public const string BGMKey = "BGM";
		public const string SEKey = "SE";
		/// <summary>
		/// These are lowercase text values, not booleans. The default C# string equality is
		/// case-sensitive, so "On" does not equal ON.
		/// </summary>
		public const string ON = "on";
		public const string OFF = "off";

		public const string TutorialKey = "Tutorial";

		/// <summary>
		/// This is a composite format string. For example, string.Format(Aliens, 5) produces
		/// "Alien5", which gives each alien its own key.
		/// </summary>
		public const string Aliens = "Alien{0}";

		//A2D
		public const string HomeInLineSID = "YOUR_INLINE_AD_SPOT_ID";
		public const string HomeInterstitialSID = "YOUR_INTERSTITIAL_AD_SPOT_ID";
		public const string ImageName = "banner.png";
		public const string LegalURL = "https://agreement.example/p2016c02/kiyaku.html";
		public const string LicenseURL = "https://agreement.example/p2016c02/license.html";

		//Tapjoy
		public const string TJPMKey = "PanelReward";
		//ALSDK
		public const string ALSDKKey = "YOUR_ALSDK_KEY";

		/// <summary>
		/// Neither share text contains a format placeholder, so any score or alien name must be
		/// added by the caller.
		/// </summary>
		public const string AlienTweet = "みんな注目ー！！珍しいウチュウジン発見しました！\n激カワ♪ウチュウジン集めパズルゲーム！くるくる回して、パネルを繋げて、たくさん集めよう！！\n#パネルわくせい #新ウチュウジン";
		public const string ScoreTweet = "こんなすごいスコア出ちゃいました♪\nパネルわくせいでみんなもハイスコアを目指そう！！\n#パネルわくせい#ハイスコア";

		/// <summary>
		/// The entries are ordered by family, first form then second, not in AlienMaster's
		/// declaration order. Any code that relies on list positions depends on this order. Reading
		/// AlienMaster's fields here runs AlienMaster's static initialization first, so no entry is
		/// null. The field reference is readonly, but List&lt;T&gt; still allows entries to be
		/// added, removed or reordered.
		/// </summary>
		public static readonly List<AlienMData> AlienMasterList = new List<AlienMData> () {
			AlienMaster.Yellow1,
			AlienMaster.Yellow2,
			AlienMaster.Orange1,
			AlienMaster.Orange2,
			AlienMaster.Blue1,
			AlienMaster.Blue2,
			AlienMaster.Head1,
			AlienMaster.Head2,
			AlienMaster.Dinasour1,
			AlienMaster.Dinasour2,
			AlienMaster.TV1,
			AlienMaster.TV2,
			AlienMaster.Insect1,
			AlienMaster.Insect2,
			AlienMaster.TwoReg1,
			AlienMaster.TwoReg2,
			AlienMaster.Tampopo1,
			AlienMaster.Tampopo2,
			AlienMaster.Rock1,
			AlienMaster.Rock2,
			AlienMaster.ThreeEye1,
			AlienMaster.ThreeEye2,
			AlienMaster.Slime1,
			AlienMaster.Slime2,
			AlienMaster.ZZZ1,
			AlienMaster.ZZZ2,
			AlienMaster.Ocha1,
			AlienMaster.Ocha2,
			AlienMaster.Sakana1,
			AlienMaster.Sakana2
		};
	}
}
