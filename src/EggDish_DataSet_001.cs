/*
 * Holds two parallel tables of 42 egg dishes: Japanese at index 0 and Chinese at index 1. The
 * static constructor builds both once, on first use. GameDataManager.selectLanguage picks which
 * table the name, info and score lookups read. The sprite getters always read file names from the
 * Japanese table, because both tables point at the same images. getDataFromScore maps a score to
 * the dish with the highest threshold it reaches, and the four sprite getters build a resource
 * path under a fixed folder for BelraLor_GSystem.createResourceSprite.
 */
using UnityEngine;
using System.Collections.Generic;





//	卵風味料理HP
//	For Android,iOS
//		Date 2015 0421



class EggDishDataSet001 
{
	//	data Member

	public static List<List<EggDishData>> eggData;
	
	/// <summary>
	/// Returns the table chosen by GameDataManager.selectLanguage: 0 gives the Japanese table and 1
	/// the Chinese one. Any other value throws ArgumentOutOfRangeException. The caller gets the
	/// shared list itself, so adding or removing entries through it changes every later lookup.
	/// </summary>
	public static List<EggDishData> getEggDataList(){	return eggData[GameDataManager.selectLanguage];	}

	//	卵風味料理のリソースの位置
	static string tamagoResFolderPath;
	
	/// <summary>
	/// Looks the dish up by list position in the current language's table. Position equals ID
	/// because the entries are added in ID order 0 to 41. Values outside 0–41 throw, with no range
	/// check.
	/// </summary>
	public static string getEggInfoName(int no)
	{
		return eggData[GameDataManager.selectLanguage][no].Name;
	}
	/// <summary>
	/// Returns the description for the current language. Each text holds two \n breaks, so it shows
	/// as three lines wherever the UI keeps line breaks.
	/// </summary>
	public static string getEggInfoInfo(int no)
	{
		return eggData[GameDataManager.selectLanguage][no].Info;
	}


	//	static code
	static EggDishDataSet001()
	{
		// Runs once, before the first use of any static member, so every public method can index
		// eggData without a null check.
		eggData = new List<List<EggDishData>>();

		{
		// Each language is built inside its own brace block, so the same local names can be
		// declared again for the next table.
		List<List<EggDishData>> tbls = eggData;
		// Japanese table. Two rules hold for every entry: Num must keep rising, because
		// getDataFromScore scans from the end for the first threshold at or below the score, and
		// list position must equal ID, because every lookup indexes by ID.
		List<EggDishData> tbl1 = new List<EggDishData>();
		// Threshold 0 on the first entry means any score of zero or more matches at least this
		// dish.
		tbl1.Add (new EggDishData(){ ID=0,	 Num=0,Name="生卵",
			 										 FileName="00_生卵", 
													 Info="余計な調理をいっさいせずに\n素材そのものをあじわう\nシンプルな一品"});
		tbl1.Add (new EggDishData(){ ID=1,	 Num=3,Name="目玉焼き",	 
													 FileName="01_目玉焼き", 
													 Info="絶妙な焼き加減で作られた\n美しい目玉焼き\nつやつやと光っている"});
		tbl1.Add (new EggDishData(){ ID=2,	 Num=6,Name="ゆで卵",	 
													 FileName="02_ゆで卵", 
													 Info="ぷるぷるした白味が\n食欲をそそるゆで卵\n黄身はとろーり半熟"});
		tbl1.Add (new EggDishData(){ ID=3,	 Num=10,Name="目玉焼きトースト",	 
													 FileName="03_目玉焼きトースト", 
													 Info="トーストに目玉焼きが乗った\nシンプルだけど相性の良い\nお手軽料理"});
		tbl1.Add (new EggDishData(){ ID=4,	 Num=15,Name="スクランブルエッグ",	 
													 FileName="04_スクランブルエッグ", 
													 Info="まるで高級ホテルの朝食に\n出てくるような柔らかい\nスクランブルエッグ"});
		tbl1.Add (new EggDishData(){ ID=5,	 Num=20,Name="出汁巻き",	 
													 FileName="05_出し巻き", 
													 Info="お出汁がしっかりと効いた\n和食の定番料理\n見た目も美しい"});
		tbl1.Add (new EggDishData(){ ID=6,	 Num=25,Name="温泉卵",	 
													 FileName="06_温泉卵", 
													 Info="低温でじっくり温められた\nとろとろの温泉卵\n出汁醤油をつけてどうぞ"});
		tbl1.Add (new EggDishData(){ ID=7,	 Num=31,Name="プレーンオムレツ",	 
													 FileName="07_プレーンオムレツ", 
													 Info="簡単そうに見えて\n実は高い技術力を要する\n洋食の定番料理"});
		tbl1.Add (new EggDishData(){ ID=8,	 Num=38,Name="卵スープ",	 
													 FileName="08_たまごスープ", 
													 Info="中華風のスープに\n溶いた卵を流し込んだ\n芸術的な料理"});
		tbl1.Add (new EggDishData(){ ID=9,	 Num=45,Name="茶碗蒸し",	 
													 FileName="09_茶碗蒸し", 
													 Info="色々な具材の組み合わせを\n楽しめる至極の一品\n銀杏ははずせない"});
		tbl1.Add (new EggDishData(){ ID=10,	 Num=55,Name="たまごサンド",	 
													 FileName="10_たまごサンド", 
													 Info="卵サラダを挟み込んだ\n代表的なサンドイッチ\nマヨネーズが癖になる"});
		tbl1.Add (new EggDishData(){ ID=11,	 Num=62,Name="ニラ玉汁",	 
													 FileName="11_ニラ卵汁", 
													 Info="疲れた身体に効果のある\nニラ玉スープ\n健康に気を配る人の強い味方"});
		tbl1.Add (new EggDishData(){ ID=12,	 Num=70,Name="煮玉子",	 
													 FileName="12_煮玉子", 
													 Info="煮出汁にじっくりと漬け込み\n味の染みわたった煮玉子\n旨味が凝縮されている"});
		tbl1.Add (new EggDishData(){ ID=13,	 Num=80,Name="とんぺい焼き",	 
													 FileName="13_とんぺい焼き", 
													 Info="関西でよく食べられる\n鉄板料理のひとつ\nソースの香りがたまらない"});
		tbl1.Add (new EggDishData(){ ID=14,	 Num=90,Name="伊達巻",	 
													 FileName="14_伊達巻", 
													 Info="みりんや砂糖で味付けした\n上品な甘さが魅力の一品\nおせち料理によく使われる"});
		tbl1.Add (new EggDishData(){ ID=15,	 Num=100,Name="キッシュ",	 
													 FileName="15_キッシュ", 
													 Info="生地で作った器に材料を入れ\nオーブンで焼き上げた\nフランスの郷土料理"});
		tbl1.Add (new EggDishData(){ ID=16,	 Num=110,Name="オムライス",	 
													 FileName="16_オムライス", 
													 Info="ふわふわの卵をかぶせた\n美味しそうなオムライス\nケチャップのかけ過ぎに注意"});
		tbl1.Add (new EggDishData(){ ID=17,	 Num=120,Name="スパニッシュオムレツ",	 
													 FileName="17_スパニッシュオムレツ", 
													 Info="炒めた具材と溶き卵を混ぜ\nフライパンで焼いた伝統的な\nスペインのオムレツ"});
		tbl1.Add (new EggDishData(){ ID=18,	 Num=130,Name="玉子の握り寿司",	 
													 FileName="18_たまごの握り寿司", 
													 Info="酢飯にほどよい甘みの\n卵焼きが乗せられた\n年齢問わず人気の握り寿司"});
		tbl1.Add (new EggDishData(){ ID=19,	 Num=140,Name="かに玉あんかけ",	 
													 FileName="19_カニ玉", 
													 Info="溶いた卵に具材をを加えて\n中華なべで一気に調理した\nふんわりとしたかに玉"});
		tbl1.Add (new EggDishData(){ ID=20,	 Num=160,Name="プリン",	 
													 FileName="20_プリン", 
													 Info="定番スイーツとして知られる\nカスタードプリン\nカラメルソースも魅力的"});
		tbl1.Add (new EggDishData(){ ID=21,	 Num=175,Name="オムそば",	 
													 FileName="21_オムそば", 
													 Info="焼きそばをオムレツのように\n卵でくるんだ異色の料理\n一度食べると癖になる"});
		tbl1.Add (new EggDishData(){ ID=22,	 Num=190,Name="卵雑炊",	 
													 FileName="22_雑炊", 
													 Info="出汁でご飯と具材を煮込み\n溶いた卵を流した料理\n身体の芯からホカホカにする"});
		tbl1.Add (new EggDishData(){ ID=23,	 Num=205,Name="ゴーヤーチャンプルー",	 
													 FileName="23_ゴーヤーチャンプルー", 
													 Info="苦味のあるゴーヤーと\n具材の相性が抜群な\n沖縄の郷土料理"});
		tbl1.Add (new EggDishData(){ ID=24,	 Num=225,Name="ピータン",	 
													 FileName="24_ピータン", 
													 Info="独特の匂いと味わいが\nやみつきになる\n中華料理の一種"});
		tbl1.Add (new EggDishData(){ ID=25,	 Num=245,Name="フレンチトースト",	 
													 FileName="25_フレンチトースト", 
													 Info="卵と牛乳に砂糖などを加え\nフライパンで焼いたパン料理\nデザート感覚で食べられる"});
		tbl1.Add (new EggDishData(){ ID=26,	 Num=265,Name="鶏そぼろ丼",	 
													 FileName="26_そぼろ丼", 
													 Info="どんぶりに盛ったご飯の上に\n鶏そぼろと卵を乗せた料理\n炒り卵の場合もある"});
		tbl1.Add (new EggDishData(){ ID=27,	 Num=285,Name="オムハヤシ",	 
													 FileName="27_オムハヤシ", 
													 Info="オムライスとハヤシライスが\nミックスされた洋食屋さんで\n人気の料理"});
		tbl1.Add (new EggDishData(){ ID=28,	 Num=305,		 Name="卵の天ぷら",
													 FileName="28_たまごの天ぷら", 
													 Info="半熟卵に衣をつけて\n油で揚げた料理\n爆発しないように注意が必要"});
		tbl1.Add (new EggDishData(){ ID=29,	 Num=330,		 Name="冷やしとろろ蕎麦",
													 FileName="29_冷やしとろろそば", 
													 Info="暑い夏に人気の蕎麦料理\n卵ととろろを麺にからめて\n一気にすするのが醍醐味"});
		tbl1.Add (new EggDishData(){ ID=30,	 Num=360,		 Name="クレープ",
													 FileName="30_クレープ", 
													 Info="薄い生地に生クリームと\nフルーツを巻いて食べる\n最高峰のスイーツのひとつ"});
		tbl1.Add (new EggDishData(){ ID=31,	 Num=390,		 Name="エッグベネディクト",
													 FileName="31_エッグベネディクト", 
													 Info="おしゃれな卵料理として\n一躍有名になった一品\n具材のアレンジも楽しめる"});
		tbl1.Add (new EggDishData(){ ID=32,	 Num=420,		 Name="親子丼",
													 FileName="32_親子丼", 
													 Info="割下で煮込んだ鶏肉を\n卵でとじ、どんぶりに乗せた\n丼物の王道料理"});
		tbl1.Add (new EggDishData(){ ID=33,	 Num=450,		 Name="カルボナーラ",
													 FileName="33_カルボナーラ", 
													 Info="長年親しまれている\nパスタソースの一種\nクリーミーな味がたまらない"});
		tbl1.Add (new EggDishData(){ ID=34,	 Num=490,		 Name="ナシゴレン",
													 FileName="34_ナシゴレン", 
													 Info="インドネシアの代表的な\n焼き飯料理の一つ\n卵との相性も良い"});
		tbl1.Add (new EggDishData(){ ID=35,	 Num=530,		 Name="おでん",
													 FileName="35_おでん", 
													 Info="寒い冬に食べたくなる\n日本の料理\n具材の豊富さが魅力"});
		tbl1.Add (new EggDishData(){ ID=36,	 Num=570,		 Name="スコッチエッグ",
													 FileName="36_スコッチエッグ", 
													 Info="イギリス料理の一種で\nゆで卵を調味した挽肉で包み\n油でほどよく揚げたもの"});
		tbl1.Add (new EggDishData(){ ID=37,	 Num=610,		 Name="カツ丼",
													 FileName="37_カツ重", 
													 Info="どんぶりに盛ったご飯の上に\n甘くジューシーなカツを乗せ\n卵でとじた大人気の丼物"});
		tbl1.Add (new EggDishData(){ ID=38,	 Num=650,		 Name="エッグタルト",
													 FileName="38_エッグタルト", 
													 Info="ポルトガルの国民的な\nおやつとして親しまれている\n焼き菓子の一種"});
		tbl1.Add (new EggDishData(){ ID=39,	 Num=700,		 Name="目玉焼きハンバーグ",
													 FileName="39_目玉焼きハンバーグ", 
													 Info="デミグラスソース、目玉焼き\nそして熱々ハンバーグ\n全てが調和された至高の一品"});
		tbl1.Add (new EggDishData(){ ID=40,	 Num=800,		 Name="卵かけご飯",
													 FileName="40_たまごかけご飯02", 
													 Info="もはや能書きは要らない\n誰もが食べれば分かる\n究極の一品"});
		// The highest threshold, 1000, is the cap: getDataFromScore lowers any larger score to it,
		// so a score of 1500 still yields this entry.
		tbl1.Add (new EggDishData(){ ID=41,	 Num=1000,		 Name="ゴールデンエッグ",
													 FileName="41_金の卵", 
													 Info="全ての困難を乗り越えた\n勇者だけが至る神の領域\nもはや食すことはかなわず"});
		// Added first, so this table sits at index 0, the value selectLanguage uses for Japanese.
		tbls.Add(tbl1);
		}
		{
		List<List<EggDishData>> tbls = eggData;
		// Chinese table. It must match the Japanese table entry for entry, with the same count,
		// IDs, Num thresholds and FileName values. Scores map through whichever table is selected,
		// but the sprite getters always take file names from index 0.
		List<EggDishData> tbl2 = new List<EggDishData>();
		// FileName repeats the Japanese table's value, so both languages load the same picture
		// files.
		tbl2.Add (new EggDishData(){ ID=0,	 Num=0,Name="生雞蛋",
													 FileName="00_生卵", 
													 Info="不需要繁瑣的調理\n直接品嘗食材的原汁原味的\n簡易料理"});
		tbl2.Add (new EggDishData(){ ID=1,	 Num=3,Name="荷包蛋",	 
													 FileName="01_目玉焼き", 
													 Info="以絕妙火候調理\n晶瑩剔透閃耀著光芒的\n美味荷包蛋"});
		tbl2.Add (new EggDishData(){ ID=2,	 Num=6,Name="水煮蛋",	 
													 FileName="02_ゆで卵", 
													 Info="吹彈可破的蛋白\n伴隨著濃郁的半熟蛋黃\n挑逗食慾的水煮蛋"});
		tbl2.Add (new EggDishData(){ ID=3,	 Num=10,Name="荷包蛋土司",	 
													 FileName="03_目玉焼きトースト", 
													 Info="將荷包蛋鋪在土司上\n簡單但絕妙搭配的\n輕食料理"});
		tbl2.Add (new EggDishData(){ ID=4,	 Num=15,Name="美式炒蛋",	 
													 FileName="04_スクランブルエッグ", 
													 Info="宛如在五星級飯店的\n頂級早餐才享用得到的\n軟嫩美式炒蛋"});
		tbl2.Add (new EggDishData(){ ID=5,	 Num=20,Name="玉子燒",	 
													 FileName="05_出し巻き", 
													 Info="和醬汁完美搭配的\n招牌和食料理\n看起來就很漂亮"});
		tbl2.Add (new EggDishData(){ ID=6,	 Num=25,Name="溫泉蛋",	 
													 FileName="06_温泉卵", 
													 Info="以低溫細心烹煮的\n夢幻溫泉蛋\n請淋上日式醬油食用"});
		tbl2.Add (new EggDishData(){ ID=7,	 Num=31,Name="歐姆蛋",	 
													 FileName="07_プレーンオムレツ", 
													 Info="看似簡單\n實際上需要高超料理技術的\n招牌西式料理"});
		tbl2.Add (new EggDishData(){ ID=8,	 Num=38,Name="蛋花湯",	 
													 FileName="08_たまごスープ", 
													 Info="台味十足\n讓蛋絲纏纏綿綿融入水中的\n藝術料理"});
		tbl2.Add (new EggDishData(){ ID=9,	 Num=45,Name="茶碗蒸",	 
													 FileName="09_茶碗蒸し", 
													 Info="能在其中品嘗到\n各種食材美味的絕品\n銀杏是一定要有的啦"});
		tbl2.Add (new EggDishData(){ ID=10,	 Num=55,Name="蛋沙拉三明治",	 
													 FileName="10_たまごサンド", 
													 Info="中間夾著蛋沙拉的\n三明治代表作\n裡面的美乃滋會讓人上癮"});
		tbl2.Add (new EggDishData(){ ID=11,	 Num=62,Name="韭菜蛋花湯",	 
													 FileName="11_ニラ卵汁", 
													 Info="能讓人恢復疲勞的\n韭菜蛋花湯\n是照顧身體健康的好朋友"});
		tbl2.Add (new EggDishData(){ ID=12,	 Num=70,Name="溏心蛋",	 
													 FileName="12_煮玉子", 
													 Info="放入醬汁中浸泡\n充分入味的溏心蛋\n是美味的濃縮結晶"});
		tbl2.Add (new EggDishData(){ ID=13,	 Num=80,Name="豚平燒",	 
													 FileName="13_とんぺい焼き", 
													 Info="主要盛行於日本關西地區\n的一種鐵板料理\n醬汁的香味令人難以抗拒"});
		tbl2.Add (new EggDishData(){ ID=14,	 Num=90,Name="伊達捲",	 
													 FileName="14_伊達巻", 
													 Info="用味醂和砂糖來調味\n以優雅的甜味挑逗味蕾\n常見於日本的年節料理"});
		tbl2.Add (new EggDishData(){ ID=15,	 Num=100,Name="法式鹹派",	 
													 FileName="15_キッシュ", 
													 Info="在生麵糰中加入各種食材\n放入烤箱充分火烤的\n法式鄉村料理"});
		tbl2.Add (new EggDishData(){ ID=16,	 Num=110,Name="蛋包飯",	 
													 FileName="16_オムライス", 
													 Info="被軟呼呼的蛋包所包覆著\n美味的蛋包飯\n小心不要加太多番茄醬啊"});
		tbl2.Add (new EggDishData(){ ID=17,	 Num=120,Name="烘蛋",	 
													 FileName="17_スパニッシュオムレツ", 
													 Info="將炒過的食材混進蛋汁中\n放進平底鍋煎的\n西班牙式傳統蛋餅"});
		tbl2.Add (new EggDishData(){ ID=18,	 Num=130,Name="玉子握壽司",	 
													 FileName="18_たまごの握り寿司", 
													 Info="在醋飯上舖上\n甜味恰到好處的煎蛋\n不論男女老幼都喜歡的握壽司"});
		tbl2.Add (new EggDishData(){ ID=19,	 Num=140,Name="天津飯",	 
													 FileName="19_カニ玉", 
													 Info="將食材加入蛋汁中\n用中華炒菜鍋快火烹調\n軟嫩的蟹肉蛋蓋飯"});
		tbl2.Add (new EggDishData(){ ID=20,	 Num=160,Name="布丁",	 
													 FileName="20_プリン", 
													 Info="講到甜點一定會想到的\n卡士達布丁\n上面的焦糖也很好吃"});
		tbl2.Add (new EggDishData(){ ID=21,	 Num=175,Name="蛋包炒麵",	 
													 FileName="21_オムそば", 
													 Info="將炒麵像蛋包飯那樣\n用蛋皮捲起來的特別料理\n吃一次就會上癮"});
		tbl2.Add (new EggDishData(){ ID=22,	 Num=190,Name="雞蛋粥",	 
													 FileName="22_雑炊", 
													 Info="用薄味醬油熬煮米飯和食材\n再融入蛋汁的料理\n吃了之後由內到外全身暖呼呼"});
		tbl2.Add (new EggDishData(){ ID=23,	 Num=205,Name="沖繩炒苦瓜",	 
													 FileName="23_ゴーヤーチャンプルー", 
													 Info="把苦瓜的苦味和\n相性絕佳的食材融為一體的\n沖繩鄉土料理"});
		tbl2.Add (new EggDishData(){ ID=24,	 Num=225,Name="皮蛋",	 
													 FileName="24_ピータン", 
													 Info="獨特的味道令人\n不自覺陶醉於其中的\n一種中華料理"});
		tbl2.Add (new EggDishData(){ ID=25,	 Num=245,Name="法式土司",	 
													 FileName="25_フレンチトースト", 
													 Info="將砂糖加入雞蛋和牛奶中\n放進平底鍋煎熟的麵包料理\n很適合當作甜點"});
		tbl2.Add (new EggDishData(){ ID=26,	 Num=265,Name="雞鬆蓋飯",	 
													 FileName="26_そぼろ丼", 
													 Info="在大碗白飯上盛上\n雞鬆和蛋鬆的料理\n把蛋鬆換成炒蛋也可以"});
		tbl2.Add (new EggDishData(){ ID=27,	 Num=285,Name="日式蛋包牛肉燴飯",	 
													 FileName="27_オムハヤシ", 
													 Info="將蛋包飯和日式牛肉燴飯\n結合起來的西式\n人氣料理"});
		tbl2.Add (new EggDishData(){ ID=28,	 Num=305,		 Name="炸雞蛋",
													 FileName="28_たまごの天ぷら", 
													 Info="將半熟蛋裹上麵衣\n再拿下去油炸的料理\n小心不要讓他爆炸喔"});
		tbl2.Add (new EggDishData(){ ID=29,	 Num=330,		 Name="雞蛋山藥泥蕎麥涼麵",
													 FileName="29_冷やしとろろそば", 
													 Info="盛夏時期高人氣的蕎麥料理\n將雞蛋和山藥泥鋪在麵上\n一口氣咻嚕嚕地品嘗它的美味"});
		tbl2.Add (new EggDishData(){ ID=30,	 Num=360,		 Name="可麗餅",
													 FileName="30_クレープ", 
													 Info="在薄麵皮中包進生奶油和\n水果一起吃的\n一種絕品甜點"});
		tbl2.Add (new EggDishData(){ ID=31,	 Num=390,		 Name="班尼迪克蛋",
													 FileName="31_エッグベネディクト", 
													 Info="以時尚雞蛋料理之姿\n一夕爆紅的料理\n舖在上面的食材可以自由搭配"});
		tbl2.Add (new EggDishData(){ ID=32,	 Num=420,		 Name="親子丼",
													 FileName="32_親子丼", 
													 Info="將調味烹煮過的雞肉\n和雞蛋一起盛在飯上的\n王道蓋飯料理"});
		tbl2.Add (new EggDishData(){ ID=33,	 Num=450,		 Name="奶油培根義大利麵",
													 FileName="33_カルボナーラ", 
													 Info="義大利麵中\n大家熟悉懷念的口味\n奶油的香味令人食指大動"});
		tbl2.Add (new EggDishData(){ ID=34,	 Num=490,		 Name="印尼炒飯",
													 FileName="34_ナシゴレン", 
													 Info="印尼料理中具代表性的\n一種炒飯料理\n味道和蛋也很搭"});
		tbl2.Add (new EggDishData(){ ID=35,	 Num=530,		 Name="關東煮",
													 FileName="35_おでん", 
													 Info="一到寒冷的冬天就想吃的\n日式料理\n種類豐富是其賣點"});
		tbl2.Add (new EggDishData(){ ID=36,	 Num=570,		 Name="蘇格蘭蛋",
													 FileName="36_スコッチエッグ", 
													 Info="英式料理的一種\n將水煮蛋裹上調味過的絞肉\n再放下油鍋去炸的一道菜"});
		tbl2.Add (new EggDishData(){ ID=37,	 Num=610,		 Name="炸豬排蓋飯",
													 FileName="37_カツ重", 
													 Info="在大碗白飯上盛上\n鮮嫩多汁的炸豬排\n再淋上蛋汁的人氣蓋飯"});
		tbl2.Add (new EggDishData(){ ID=38,	 Num=650,		 Name="蛋塔",
													 FileName="38_エッグタルト", 
													 Info="在葡萄牙\n家喻戶曉的\n一種國民點心"});
		tbl2.Add (new EggDishData(){ ID=39,	 Num=700,		 Name="荷包蛋漢堡排",
													 FileName="39_目玉焼きハンバーグ", 
													 Info="將多明格拉斯醬、荷包蛋\n還有熱騰騰的漢堡排\n三種美味結合於一道的絕品"});
		tbl2.Add (new EggDishData(){ ID=40,	 Num=800,		 Name="生雞蛋拌飯",
													 FileName="40_たまごかけご飯02", 
													 Info="不用多說，不論是誰\n吃了就知道厲害的\n究極料理"});
		tbl2.Add (new EggDishData(){ ID=41,	 Num=1000,		 Name="超級無敵尊爵黃金蛋",
													 FileName="41_金の卵", 
													 Info="克服了七七四十九道劫難\n終於到達了神的境界\n雖然已經不是能吃的東西了"});
		// Added second, so this table sits at index 1.
		tbls.Add(tbl2);
		}

		// Base folder for every sprite path. It is set at the end of the constructor, so it is
		// ready before any sprite getter can run. For ID 0 the big path becomes
		// "TamagoGame/MesiImage/Big/00_生卵.png".
		tamagoResFolderPath = "TamagoGame/MesiImage";

	}




	/// <summary>
	/// Finds the dish with the highest Num that the score reaches. Example: for a score of 50, the
	/// scan goes down from ID 41 and first meets Num ≤ 50 at ID 9 (Num 45), so that entry is
	/// returned. A score of 3 returns ID 1, because thresholds count as reached when equal.
	/// </summary>
	public static EggDishData getDataFromScore(int score)
	{
		// Default result when no threshold matches. Only a negative score gets here, since entry 0
		// has Num 0, so negative scores map to entry 0.
		EggDishData no0 = eggData[GameDataManager.selectLanguage][0];
		// Lowers scores above the last entry's Num to that Num. For example, 1500 becomes 1000 and
		// then matches the last entry in the scan.
		if( score > eggData[GameDataManager.selectLanguage][eggData[GameDataManager.selectLanguage].Count-1].Num)	
		{
			score = eggData[GameDataManager.selectLanguage][eggData[GameDataManager.selectLanguage].Count-1].Num;
		}
		// Scans from the highest threshold down, so the first hit is the best dish the score
		// reaches. This only holds while Num rises with list position.
		for(int ix=eggData[GameDataManager.selectLanguage].Count-1; ix>=0;ix--)
		{
			// The comparison uses >=, so reaching a threshold exactly is enough: a score of 10
			// gives ID 3, not ID 2.
			if(score >= eggData[GameDataManager.selectLanguage][ix].Num)
			{
				no0 = eggData[GameDataManager.selectLanguage][ix];
				// Stops at the first match, so lower thresholds cannot replace it.
				break;
			}
		}
		return no0;
	}

	
	//	ビッグたまごデータ取得
	public static Sprite getBigEggSprite(int id)
	{
		// Big picture, type 0. The id is a list index into the Japanese table, so the file name
		// does not depend on the selected language. The path keeps its ".png" extension. It
		// differs from getBigEggImageSprite only in the type value passed on.
		return getEggSprite(tamagoResFolderPath + "/Big/" + eggData[0][id].FileName + ".png", 0);
	}

	//	小タマゴデータ取得
	public static Sprite getSmallEggSprite(int id)
	{
		// Small picture, type 0. The file name gets the "_小" suffix before the extension, so ID 1
		// becomes "TamagoGame/MesiImage/Small/01_目玉焼き_小.png".
		return getEggSprite(tamagoResFolderPath + "/Small/" + eggData[0][id].FileName + "_小.png", 0);
	}



	//	ビッグたまごデータ取得
	public static Sprite getBigEggImageSprite(int id)
	{
		// Same path as getBigEggSprite, but passes type 1 to the loader.
		return getEggSprite(tamagoResFolderPath + "/Big/" + eggData[0][id].FileName + ".png", 1);
	}
	
	//	小タマゴデータ取得
	public static Sprite getSmallEggImageSprite(int id)
	{
		// Same path as getSmallEggSprite, but passes type 1 to the loader.
		return getEggSprite(tamagoResFolderPath + "/Small/" + eggData[0][id].FileName + "_小.png", 1);
	}



	//	指定したパスから画像を取り込んで、Spriteを生成して返す

	private static Sprite getEggSprite(string filePath, int type)
	{
		// All four getters funnel through this method. The full path, including extension, and the
		// type value pass unchanged to BelraLor_GSystem.createResourceSprite, so the result depends
		// entirely on that call.
		return BelraLor_GSystem.createResourceSprite(filePath, type);
	}


}




//	data set class

public class EggDishData
{
	public EggDishData(){}

	/// <summary>
	/// Equals the entry's position in each table, and the lookups rely on that.
	/// </summary>
	public int ID { get; set;}			//	 0 - 41
	/// <summary>
	/// Lowest score that earns this dish. The values rise through each table from 0 to 1000.
	/// </summary>
	public int Num { get; set; }
	public string Name { get; set; }
	/// <summary>
	/// Picture name without folder or extension. The small picture adds "_小" to it, and the name is
	/// shared by both language tables.
	/// </summary>
	public string FileName { get; set; }
	/// <summary>
	/// Three description lines joined with \n.
	/// </summary>
	public string Info { get; set; }
}
