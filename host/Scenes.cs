/*
 * The scenes, built as Unity would load them: just the objects, components, wired fields and
 * button listeners that the scripts find or use. Art is blank.
 */
using System.Reflection;
using SocialConnector;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Player runs the builder registered under a name whenever that scene is loaded. Each builder
/// creates only plain objects, components, field links and listeners.
/// </summary>
static class Scenes
{
	public static void Register()
	{
		// Program loads ManagerObject before game_title. Its root carries the managers that the
		// other scenes' scripts look up.
		Player.RegisterScene("ManagerObject", ManagerObject);
		Player.RegisterScene("game_title", Title);
		Player.RegisterScene("game_main", GameMain);
		Player.RegisterScene("game_result", Result);
		Player.RegisterScene("game_collection", Collection);
	}

	static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		// With no parent, the object sits at the scene root. Passing active as false creates
		// objects that start hidden, such as TamagoGold, StarBadge or EggDishIcon.
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// This is a thin wrapper over AddComponent. The new() constraint limits it to components with
	/// a public parameterless constructor.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component, new() { return go.AddComponent<T>(); }

	static Sprite Blank(string name)
	{
		// Every sprite is a blank 64 x 64 texture with a centred pivot. The given name goes on the
		// texture so one sprite can be told from another.
		return Sprite.Create(new Texture2D(64, 64) { name = name }, new Rect(0, 0, 64, 64), Vector2.one * 0.5f);
	}

	static GameObject Button(string name, GameObject parent, params UnityAction[] calls)
	{
		GameObject go = Obj(name, parent);
		Button b = Add<Button>(go);
		// Listeners run in the order given. An action followed by PlayButtonSE therefore fires the
		// action before the sound call.
		foreach (UnityAction c in calls) b.onClick.AddListener(c);
		return go;
	}

	/// <summary>A sprite with a collider that SpriteButtonScript turns into a button.</summary>
	static GameObject SpriteButton(string name, GameObject parent, params UnityAction[] calls)
	{
		GameObject go = Obj(name, parent);
		Add<SpriteRenderer>(go).sprite = Blank(name);
		Add<BoxCollider2D>(go);
		Add<Animator>(go);
		// The click event is the private m_OnClick field of the new SpriteButtonScript, so it is
		// read by reflection from that instance. Listeners added there run when the script raises
		// its click.
		var onClick = (Button.ButtonClickedEvent)Field(Add<SpriteButtonScript>(go), "m_OnClick");
		foreach (UnityAction c in calls) onClick.AddListener(c);
		return go;
	}

	static GameObject Canvas(string name, GameObject parent, bool fadeAway, bool shown)
	{
		GameObject go = Obj(name, parent);
		// CanvasClip reads the Animator's On parameter. With fadeAway true, the canvas disables
		// itself 0.5 s after On is set to 1. With fadeAway false, it stays shown only while On is
		// above 0.
		Add<Canvas>(go).enabled = shown;
		Add<Animator>(go);
		Add<CanvasClip>(go).fadeAway = fadeAway;
		return go;
	}

	static GameObject Text(string name, GameObject parent, string text = "")
	{
		GameObject go = Obj(name, parent);
		Add<Text>(go).text = text;
		return go;
	}

	static GameObject Camera()
	{
		GameObject go = Obj("Main Camera");
		Add<Camera>(go);
		// Every scene's camera carries MainCamera, and GameMain also adds CameraShake to the
		// returned object.
		Add<MainCamera>(go);
		return go;
	}

	/// <summary>Sets a field the scene file would fill, private ones ([SerializeField]) included.</summary>
	static void Set(object target, string field, object value)
	{
		// NonPublic is included so private serialized fields can be set as well. A wrong field
		// name makes GetField return null, and the call then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	static object Field(object target, string field)
	{
		// Only non-public instance fields are searched.
		return target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	static void ManagerObject()
	{
		GameObject root = Obj("ManagerObject");
		Add<ManagerObjectScript>(root);
		// AdMobManager and MaioManager share one child object of the root.
		GameObject ads = Obj("AdmobManager", root);
		AdMobManager admob = Add<AdMobManager>(ads);
		// The chained assignment gives each ad slot's Android and iOS fields the same value.
		admob.Android_Banner = admob.ios_Banner = "ca-app-pub-3940256099942544/6300978111";
		admob.Android_Rectangle = admob.ios_Rectangle = "ca-app-pub-3940256099942544/6300978111";
		admob.Android_Interstitial = admob.ios_Interstitial = "ca-app-pub-3940256099942544/1033173712";
		admob.Android_RewardVideo = admob.ios_RewardVideo = "ca-app-pub-3940256099942544/5224354917";
		Add<MaioManager>(ads);
		// Each remaining manager gets its own child of the root.
		Add<GameManager>(Obj("GameManager", root));
		Add<GameDataManager>(Obj("GameDataManager", root));
		Add<BelraLor_Audio>(Obj("BelraLor_Audio", root));
		Add<SceneChangeManager>(Obj("SceneChangeManager", root));
		Add<SoundManager>(Obj("SoundManager", root));
	}

	static void Title()
	{
		Camera();
		GameObject ctl = Obj("GameTitleController");
		var title = Add<GameTitleControllerScript>(ctl);
		Add<SpriteRenderer>(Obj("title_bg_new", ctl));

		GameObject logo = Obj("TitleLogo");
		Add<SpriteRenderer>(logo);
		Add<LangAutoChangeScript>(logo).sprite.AddRange(new[] { Blank("title_logo"), Blank("title_logo_cn") });
		GameObject copyright = Text("Copyright", null);
		Add<LangAutoChangeScript>(copyright).text.AddRange(new[] { "たまごを守れ！", "守護雞蛋！" });

		title.goTamagoNormal = Obj("TamagoNormal");
		Add<SpriteRenderer>(title.goTamagoNormal);
		// TamagoGold starts inactive while TamagoNormal is active, and only TamagoNormal gets the
		// Button that calls ClickTamago.
		title.goTamagoGold = Obj("TamagoGold", null, false);
		Add<SpriteRenderer>(title.goTamagoGold);
		title.goTamagoWaku = Obj("TamagoWaku");
		Add<Animator>(title.goTamagoWaku);
		Add<Button>(title.goTamagoNormal).onClick.AddListener(title.ClickTamago);

		GameObject start = Button("StartButton", null, title.PlayButtonSE);
		// PlayButtonSE is added when the button is made, so it runs before the title_btn_start1
		// handler added here.
		start.GetComponent<Button>().onClick.AddListener(Add<title_btn_start1>(start).OnClickButtonStart);
		GameObject collection = Button("CollectionButton", null, title.PlayButtonSE);
		collection.GetComponent<Button>().onClick.AddListener(Add<title_btn_start1>(collection).OnClickButtonCollection);

		title.goOptionCanvas = Canvas("OptionCanvas", null, false, false);
		// OptionButton is a sprite button rather than a UI Button, so Program's click sends mouse
		// messages to it instead of invoking onClick.
		GameObject option = SpriteButton("OptionButton", null, title.OpenOptionCanvas, title.PlayButtonSE);
		Add<SpriteButtonOptionScript>(option).goOptionCanvas = title.goOptionCanvas;
		title.goOptionSliderBGM = Obj("SliderBGM", title.goOptionCanvas);
		// The slider value passed to the listener is discarded, because the volume setters take no
		// argument.
		Add<Slider>(title.goOptionSliderBGM).onValueChanged.AddListener(v => title.SetBGMVolume());
		title.goOptionSliderSE = Obj("SliderSE", title.goOptionCanvas);
		Add<Slider>(title.goOptionSliderSE).onValueChanged.AddListener(v => title.SetSEVolume());
		Button("CloseButton", title.goOptionCanvas, title.CloseOptionCanvas, title.PlayButtonSE);

		title.goAppQuitCanvas = Canvas("AppQuitCanvas", null, false, false);
		Button("YesButton", title.goAppQuitCanvas, title.CloseApp);
		Button("NoButton", title.goAppQuitCanvas, title.CloseAppQuitCanvas, title.PlayButtonSE);

		// The start canvas is shown at load and set to fade away, and the loading image sits
		// inside it.
		title.goAppStartCanvas = Canvas("AppStartCanvas", null, true, true);
		title.goGameLoadingImage = Obj("GameLoadingImage", title.goAppStartCanvas);
		Add<Image>(title.goGameLoadingImage);
	}

	static void GameMain()
	{
		GameObject camera = Camera();
		Add<CameraShake>(camera);

		GameObject game = Obj("GameMain");
		GameObject fryPan = Obj("FryPan", game);
		Add<FrypanScript>(fryPan);
		Add<Animator>(fryPan);
		// ButtonFrypanPush is a child of FryPan with only an Animator.
		Add<Animator>(Obj("ButtonFrypanPush", fryPan));

		GameObject tamagoAll = Obj("TamagoAll", game);
		Add<Animator>(tamagoAll);
		GameObject tamago = Obj("Tamago", tamagoAll);
		Add<Animator>(tamago);
		Add<TamagoScript>(tamago);
		Add<AudioSource>(tamago);
		Add<TamagoTapClip>(tamago);
		// There are two sprite sets (c = 0 and 1), each with six normal faces filled by index and
		// six fun faces appended, named like "tamago1_fun4". Filling by index needs
		// tamagoNormalSprite to have at least six slots already.
		var faces = new[] { new TamagoSpriteSet(), new TamagoSpriteSet() };
		for (int c = 0; c < 2; c++)
			for (int i = 0; i < 6; i++)
			{
				faces[c].tamagoNormalSprite[i] = Blank("tamago" + c + "_face" + i);
				faces[c].tamagoFunSprite.Add(Blank("tamago" + c + "_fun" + i));
			}
		GameObject normal = Obj("TamagoNormal", tamago);
		Add<SpriteRenderer>(normal);
		// TamagoNormal and TamagoBig receive the same two set objects.
		Add<TamagoNormalScript>(normal).tamagoSpriteManager.AddRange(faces);
		Obj("TamagoMiddle", tamago);
		GameObject big = Obj("TamagoBig", tamago);
		Add<SpriteRenderer>(big);
		Add<TamagoBigScript>(big).tamagoSpriteManager.AddRange(faces);
		Obj("EffectTamagoGuard", tamago, false);
		GameObject kara = Obj("Kara", tamagoAll);
		Add<SpriteRenderer>(kara);
		// KaraHibiStateScript is attached to the shell's Animator as a state behaviour.
		Add<Animator>(kara).AddBehaviour(new KaraHibiStateScript());

		GameObject okan = Obj("Okan", game);
		Add<Animator>(okan);
		Add<OkanHontaiScript>(okan);
		Add<MotherClip>(okan);
		// The arm sits at Okan/OkanUdeAnimeONOFF/OkanUdeAnime, and goFryPan links it to FryPan.
		GameObject ude = Obj("OkanUdeAnime", Obj("OkanUdeAnimeONOFF", okan));
		Add<Animator>(ude);
		Add<OkanUdeScript>(ude).goFryPan = fryPan;
		// ArmAttackClip fetches the Animator and OkanUdeScript on this object in Awake, so both
		// are added before it.
		Add<ArmAttackClip>(ude);
		Add<Animator>(Obj("MusukoSakebi", Obj("SuperOkan", okan)));

		GameObject kira = Obj("ParticleKiraKira");
		Add<ParticleSystem>(kira);
		// The as cast leaves clip null if the loaded resource is not an AudioClip.
		Add<AudioSource>(kira).clip = Resources.Load("se15") as AudioClip;
		GameObject score = Text("ScoreText", Obj("Canvas"), "0");
		// TextWatch logs each later change of the score text under the label "score".
		Add<TextWatch>(score).label = "score";

		var ctl = Add<GameMainController>(Obj("GameMainController"));
		// GameMainController's own arrays set how many aura and last-effect renderers are made,
		// one per slot under Okan.
		for (int i = 0; i < ctl.auraImage.Length; i++) ctl.auraImage[i] = Add<SpriteRenderer>(Obj("Aura" + i, okan));
		for (int i = 0; i < ctl.lastEffect.Length; i++) ctl.lastEffect[i] = Add<SpriteRenderer>(Obj("LastEffect" + i, okan));
		ctl.goOkanKao = Obj("OkanKao", okan);
		ctl.goOkanKao2 = Obj("OkanKao2", okan);
		ctl.goOkanKao3 = Obj("OkanKao3", okan);
		foreach (GameObject kao in new[] { ctl.goOkanKao, ctl.goOkanKao2, ctl.goOkanKao3 }) Add<SpriteRenderer>(kao);
		ctl.goGameStartCanvas = Canvas("GameStartCanvas", null, true, true);
		// The field name goGaomeStartImage is used as the controller declares it.
		ctl.goGaomeStartImage = Obj("GameStartImage", ctl.goGameStartCanvas);
		Add<Image>(ctl.goGaomeStartImage);

		GameObject reward = Obj("RewardVideoCanvas");
		Add<CanvasGroup>(reward);
		Add<GraphicRaycaster>(reward);
		var video = Add<RewardVideoScript>(reward);
		ctl.rewardVideoScript = video;
		video.feather = Add<ParticleSystem>(Obj("Feather", reward));
		video.white = Obj("White", reward);
		video.black = Obj("Black", reward);
		Add<Image>(video.black);
		video.god = Obj("God", reward);
		// God starts 600 units above the canvas origin.
		video.god.transform.localPosition = new Vector3(0, 600, 0);
		Add<Animator>(video.god);
		video.tamago = Obj("FallTamago", reward);
		Add<Animator>(video.tamago);
		var fall = Add<FallTamagoScript>(video.tamago);
		fall.effectParent = Obj("FallEffect", reward);
		fall.effect = Add<Animator>(fall.effectParent);
		// gravity and speed are private serialized fields of FallTamagoScript, so they are set
		// through Set.
		Set(fall, "gravity", 9.8f);
		Set(fall, "speed", 2f);
		video.window = Obj("Window", reward);
		Add<RewardLangChangeScript>(Text("Text", video.window));
		Button("YesButton", video.window, video.AdsPlay, video.PlayButtonSE);
		// No runs WindowClose, then the controller's No, then the button sound.
		Button("NoButton", video.window, video.WindowClose, ctl.No, video.PlayButtonSE);
	}

	static void Result()
	{
		Camera();
		// The result score text starts empty.
		Text("ScoreText", Obj("Canvas"));
		Add<SpriteRenderer>(Obj("NewRecord"));
		GameObject food = Obj("foodImage");
		Add<SpriteRenderer>(food);
		Add<FoodImageScript>(food);

		var result = Add<GameResultScript>(Obj("GameResult"));
		result.goStarBadge = Obj("StarBadge", null, false);
		result.goBackImage = Obj("BackImage");
		Add<Image>(result.goBackImage);
		result.goTextEggDishName = Text("EggDishName", null);
		result.goShareControl = Obj("ShareControl");
		Add<ShareControl>(result.goShareControl);

		// Both share buttons call the same Share method, with 0 and 1 telling them apart.
		Button("ShareButton", null, () => result.Share(0), result.PlayButtonSE);
		Button("ShareImageButton", null, () => result.Share(1), result.PlayButtonSE);
		GameObject retry = Button("RetryButton", null, result.PlayButtonSE);
		// Retry follows the title start pattern: sound first, then ButtonRetryScript.OnClick.
		retry.GetComponent<Button>().onClick.AddListener(Add<ButtonRetryScript>(retry).OnClick);
		GameObject back = Button("TitleButton", null, result.PlayButtonSE);
		back.GetComponent<Button>().onClick.AddListener(Add<ButtonTitleScript>(back).OnClick);
	}

	static void Collection()
	{
		Camera();
		var ctl = Add<GameCollectionControllerScript>(Obj("GameCollectionController"));
		ctl.goBackImage = Obj("BackImage");
		Add<Image>(ctl.goBackImage);
		ctl.goBestScoreNum = Text("BestScoreNum", null);
		ctl.goScrollContent = Obj("Content", Obj("ScrollView"));
		// EggDishIcon starts inactive and carries an Image, an EggDishIconScript and a Button
		// whose click calls the icon's OnButton.
		ctl.goEggDishIcon = Obj("EggDishIcon", null, false);
		Add<Image>(ctl.goEggDishIcon);
		var icon = Add<EggDishIconScript>(ctl.goEggDishIcon);
		Add<Button>(ctl.goEggDishIcon).onClick.AddListener(icon.OnButton);

		ctl.goEggInfoCanvas = Canvas("EggInfoCanvas", null, false, false);
		ctl.goEggInfoEggImage = Obj("EggImage", ctl.goEggInfoCanvas);
		Add<Image>(ctl.goEggInfoEggImage);
		ctl.goEggInfoName = Text("Name", ctl.goEggInfoCanvas);
		ctl.goEggInfoInfo = Text("Info", ctl.goEggInfoCanvas);
		// CloseEggEidhInfo is used as the controller names it.
		Button("CloseButton", ctl.goEggInfoCanvas, ctl.CloseEggEidhInfo, ctl.PlayButtonSE);

		GameObject back = Button("BackButton", null, ctl.PlayButtonSE);
		var change = Add<SceneChangeButtonScript>(back);
		// The back button's scene change targets game_title, and its handler runs after
		// PlayButtonSE.
		change.nextSecneName = "game_title";
		back.GetComponent<Button>().onClick.AddListener(change.OnClickButton);
	}
}
