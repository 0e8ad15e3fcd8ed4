/*
 * Runs one round of an egg-guarding game. Each frame it first checks, in order, the screenshot
 * countdown, the reward-video pause, the scene fade and the start screen; only then does it map
 * touches, advance time and resolve attacks. The arm's attack flag and the egg's guard flag decide
 * whether a guard succeeds. A success raises guardCount and OkanHate, which can move okanState
 * into super forms and a finale; a failure raises damegeCount until four damages end the game.
 * OkanAttackInterval schedules the next arm attack, and many transitions push its timers forward
 * to leave room for animations. Game over either offers a reward video, whose two callbacks revive
 * the egg, or starts a screenshot and a scene change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMainController : MonoBehaviour {
	const int debugValue = 0;

	/// <summary>
	/// Aura and finale-effect renderers are recolored red or light blue when a super form is
	/// picked; each renderer keeps its own alpha, so only the hue changes.
	/// </summary>
	public SpriteRenderer[] auraImage = new SpriteRenderer[3];
	public SpriteRenderer[] lastEffect = new SpriteRenderer[5];

	/// <summary>
	/// Recomputed every frame by rewardFinishCheck; it is static, so all instances share it and it
	/// can be read through the class.
	/// </summary>
	public static bool rewardFinish;

	public RewardVideoScript rewardVideoScript;

	private AdMobManager admob;
	private GameObject healParticle;
	private CameraShake cameraShake;
	private int[] okanAttackRhythm = { 3, 3, 7 };
	private int rhythm_i;      // キーの番号
	private int rhythmCounter; // リズムのカウンタ
	private int prevRhythmCounter; // 前のループのリズムカウンタ
	/// <summary>
	/// Taps allowed between attacks: a fourth tap in a row (count 4 &gt; 3) costs one damage, and
	/// ExcessDefence also charges one once three taps are pending and no guard holds.
	/// </summary>
	private int guardSelfDamageMax = 3;
	private int tamagoCharaNum; // どのたまごキャラか
	private GameObject goButtonFrypanPush;
	private GameObject goTamago;
	private GameObject goTamagoNormal;
	private GameObject goTamagoMiddle;
	private GameObject goOkan;
	private GameObject goOkanUde;
	private GameObject goKara;
	private GameObject goTamagoAll;
	private GameObject goTamagoBig;
	private GameObject goEffectTamagoGuard;
	private GameObject goScoreText;
	private GameObject goMusuko;
	public GameObject goOkanKao;
	public GameObject goOkanKao2;
	public GameObject goOkanKao3;
	public GameObject goGaomeStartImage;
	/// <summary>
	/// Incremented once per successfully guarded attack; the score text is capped at
	/// GameDataManager.DEF_SCORE_MAX while this count keeps rising.
	/// </summary>
	public int guardCount; //防御成功回数をScoreとする

	private double gameTimer;
	[SerializeField]
	private int damegeCount; //4で終了
	private bool attackOnceFlag = false;
	/// <summary>
	/// Taps since the last resolved attack; it resets to zero when an attack resolves or when
	/// damage is charged for over-tapping.
	/// </summary>
	private int guardSelfDamege; //防御失敗3で無条件防御失敗
	/// <summary>
	/// Frame count: a tap sets it to 4 and the same frame already decrements it, so guardFlag is
	/// forced true on the tap frame and the next three.
	/// </summary>
	private int guardHojoTimer; //防御保証タイマー
	/// <summary>
	/// In balance mode 0, nextAttackTime is a countdown in seconds; in the other mode,
	/// prevAttackTime is the gameTimer stamp of the last attack. Delays add to both so that either
	/// mode waits.
	/// </summary>
	private double prevAttackTime; //ゲーム開始時間から指定した敵技の発生時間
	public double nextAttackTime; //今からそれまでの経過時間経ったら敵技の発生
	/// <summary>
	/// 0 is normal; 1 or 10 are the super forms picked at random, 2 or 11 their second stages, and
	/// 3 is the form used in balance mode 1. It is copied to the arm every frame.
	/// </summary>
	private int okanState; //三段変形の状態管理
	public int GameBalanceMode;
	public float LastUdeSpped;
	public double LastNextTime;
	/// <summary>
	/// Used as a percent chance: guards add 1 (capped at 100), failures subtract 10 with no lower
	/// bound, and entering a super form sets it to 100.
	/// </summary>
	public float OkanHate;
	public int OkanSuperSpecialCount;
	private int OkanSuperCount;
	/// <summary>
	/// Remembers which face level last played se12, so the sound plays only when a new level is
	/// entered.
	/// </summary>
	public float OkanKaoState;
	/// <summary>
	/// Frames left before faces 2 and 3 are hidden; Update counts it down.
	/// </summary>
	public int OkanKaoOffHyperChangeTimer;
	public float GameMousePosX;
	public float GameMousePosY;
	public float GameScreenWidth;
	public float GameScreenHeight;

	/// <summary>
	/// Set by setOkanLastCutIn or after 29 super attacks; the next scheduled attack consumes it and
	/// becomes the 5-second charge attack.
	/// </summary>
	private bool lastAttackFlag = false;
	/// <summary>
	/// When true, a guard pushes OkanHate to 100, OkanSuperMode always picks the finale, and
	/// damegeCountUp keeps damage at zero.
	/// </summary>
	private bool lastAttackD = false;
	/// <summary>
	/// Set to 1 while the finale runs: CheckOkanState does nothing, and once lastAttackFlag is
	/// consumed, the next resolved attack reverts to normal through OkanFinishHyperMode.
	/// </summary>
	private int lastAttackReturnMotion = 0;
	/// <summary>
	/// Set on entering a second stage; the next scheduled attack becomes a 2-second charge attack.
	/// </summary>
	private bool firstAttackFlag = false;

	public GameObject goGameStartCanvas;

	/// <summary>
	/// GameOverFlag and No arm a 0.5 s countdown. rewardVideo stays true once set, so a later game
	/// over skips the reward offer.
	/// </summary>
	float captureTimer = 0;
	bool captureFlag = false;
	bool rewardVideo = false;

	void Start() {
		Application.targetFrameRate = 60;

		// リワード動画広告のコールバック登録
		rewardVideoScript.SetCallback(TamagoResurrection);
		rewardVideoScript.SetGameOverCallback(GameOverFlag);
		healParticle = GameObject.Find("ParticleKiraKira");
		cameraShake = GameObject.Find("Main Camera").GetComponent<CameraShake>();
		admob = GameObject.Find("ManagerObject/AdmobManager").GetComponent<AdMobManager>();

		goButtonFrypanPush = GameObject.Find("GameMain/FryPan/ButtonFrypanPush");
		goTamago = GameObject.Find("GameMain/TamagoAll/Tamago");
		goTamagoNormal = GameObject.Find("GameMain/TamagoAll/Tamago/TamagoNormal");
		goTamagoMiddle = GameObject.Find("GameMain/TamagoAll/Tamago/TamagoMiddle");
		goOkan = GameObject.Find("GameMain/Okan");
		goOkanUde = GameObject.Find("GameMain/Okan/OkanUdeAnimeONOFF/OkanUdeAnime");
		goKara = GameObject.Find("GameMain/TamagoAll/Kara");
		goTamagoAll = GameObject.Find("GameMain/TamagoAll");
		goTamagoBig = goTamago.transform.Find("TamagoBig").gameObject;
		goEffectTamagoGuard = goTamago.transform.Find("EffectTamagoGuard").gameObject;
		goOkanKao.SetActive(true);
		goOkanKao2.SetActive(false);
		goOkanKao3.SetActive(false);
		goScoreText = GameObject.Find("Canvas/ScoreText");
		goMusuko = GameObject.Find("GameMain/Okan/SuperOkan/MusukoSakebi");
		damegeCount = 0;
		gameTimer = 0.0;
		attackOnceFlag = false;

		prevAttackTime = 0.0;
		guardCount = 0;
		okanState = 0;
		guardSelfDamege = 0;
		nextAttackTime = 3.0;
		tamagoCharaNum = Random.Range(0, 2); //0 or 1 どちらかのたまごキャラになる

		// Picks one of six normal sprites (0-5) for the chosen character, so that sprite list
		// needs at least six entries.
		int tamagoNormalNum = Random.Range(0, 6);
		GameBalanceMode = 0;
		goTamagoNormal.GetComponent<SpriteRenderer>().sprite = goTamagoNormal.GetComponent<TamagoNormalScript>().tamagoSpriteManager[tamagoCharaNum].tamagoNormalSprite[tamagoNormalNum];
		AdMobManager.Instance.hideBannerAndRectangle(); // ゲームスタートなので、バナーを非表示にする
		// ManualCount flips between 0 and 1 each game: 0 shows the first manual image and stores
		// 1, so the next game shows the 02 image and stores 0.
		int manualCount = PlayerPrefs.GetInt("ManualCount", 0);
		if(manualCount == 0) {
			goGaomeStartImage.GetComponent<Image>().sprite = BelraLor_GSystem.createResourceSprite("GameManualImage" + GameDataManager.getLangFileStr(), 1);
		} else {
			goGaomeStartImage.GetComponent<Image>().sprite = BelraLor_GSystem.createResourceSprite("GameManualImage02" + GameDataManager.getLangFileStr(), 1);
		}

		goGaomeStartImage.GetComponent<Image>().SetNativeSize();

		manualCount ^= 1;
		PlayerPrefs.SetInt("ManualCount", manualCount);

		playGameBGM(0);

		captureFlag = false;
	}

	void Update() {
		// While the capture countdown runs, nothing else updates; when it expires, a screenshot
		// named tamagolastss.png is requested and the result scene is loaded.
		if(captureFlag == true) {
			captureTimer -= Time.deltaTime;

			if(captureTimer <= 0) {
				captureFlag = false;

				string filepath = "tamagolastss.png";
				Application.CaptureScreenshot(filepath);
				Debug.Log("SS filePath:" + Application.persistentDataPath + "/" + filepath);

				SceneChangeManager.Instance.changeScene( "Scene/game_result", 1.5f, Color.white );
			}
			return;
		}

		// リワード動画が表示されてたら、ゲーム内時間も、入力も停止させる
		rewardFinish = rewardFinishCheck();
		// False only while a reward video has been offered after game end, which freezes both time
		// and input.
		if(rewardFinish == false)
			return;

		// シーン遷移中は処理を中断
		if(SceneChangeManager.Instance.isFade())
			return;

		// ゲームスタート画面は処理を中断する
		if (goGameStartCanvas.activeSelf) {
			// The first press sets the animator's On value to 1; the canvas object is deactivated
			// once its Canvas component is found disabled, and play starts on the following frame.
			if (Input.GetMouseButtonDown(0)) {
				if(goGameStartCanvas.GetComponent<Animator>().GetInteger("On") == 0) {
					goGameStartCanvas.GetComponent<Animator>().SetInteger("On", 1);
				}
			}

			if (!goGameStartCanvas.GetComponent<Canvas>().enabled) {
				goGameStartCanvas.SetActive(false);
			}
			return;
		}

		// 解像度が4:3だと、0.1以上のタッチ座標のずれから、4:3の解像度だと1137x853に設定させる
		float ratio = 1138f / Screen.height;
		GameScreenWidth = Screen.width * ratio;		//このスマホの横ずれ防止
		GameScreenHeight = Screen.height * ratio;	// このスマホの横ずれ防止
		GameMousePosX = Input.mousePosition.x * ratio;	// このスマホの横ずれ防止
		GameMousePosY = GameScreenHeight - (Input.mousePosition.y * ratio); // このスマホの横ずれ防止

		// With time stopped, the mapped coordinates still update, but the timer and combat do not.
		if (Time.timeScale == 0f) return;
		// Uses scaled deltaTime, so the 0.6 time scale set at game over slows this clock too.
		gameTimer += Time.deltaTime;
		if (gameTimer < 0.0){
			gameTimer = 0.0;
		}

		bool attackFlag = goOkanUde.GetComponent<OkanUdeScript>().OkanAttackFlag;
		bool guardFlag = goTamago.GetComponent<TamagoScript>().TamagoGuardFlag;

		// The arm reads this mode to choose its impact sound.
		goOkanUde.GetComponent<OkanUdeScript>().OkanAttackMode = okanState;

		//画面下をタップしたとき
		if (GameMousePosY <= 150)
		{ 

		}
		else if (Input.GetMouseButtonDown(0))
		{
			//フライパンアニメーション
			goButtonFrypanPush.GetComponent<Animator>().SetTrigger("TapNowFryPanTrigger");
			// タマゴ突っついたときのアニメーション
			goTamago.GetComponent<Animator>().SetTrigger("TapNowTamagoTrigger");
			goTamago.GetComponent<Animator>().SetTrigger("TapReleaseTamagoTrigger");

			// ランダムで顔変更
			List<Sprite> tamagoFunSprite = goTamagoBig.GetComponent<TamagoBigScript>().tamagoSpriteManager[tamagoCharaNum].tamagoFunSprite;
			// Random face from the character's fun sprites; integer Random.Range excludes the
			// upper bound, so the index is valid for any non-empty list.
			int fun = Random.Range(0, tamagoFunSprite.Count);
			goTamagoBig.GetComponent<SpriteRenderer>().sprite = tamagoFunSprite[fun];

			// Example: three taps leave the count at 3; a fourth makes it 4 > 3, which costs one
			// damage, resets the count and cancels the guard assist.
			guardSelfDamege++;
			guardHojoTimer = 4;
			if (guardSelfDamege > guardSelfDamageMax)
			{
				guardSelfDamege = 0;
				damegeCountUp();
				guardHojoTimer = 0;
			}
		}

		// タイマー減少
		if (guardHojoTimer > 0)
		{
			guardHojoTimer--;
			guardFlag = true;
		}

		// Counts down to 0 each frame and hides the faces when it reaches 1, so a start value of 8
		// hides them 7 frames later.
		OkanKaoOffHyperChangeTimer--;
		if(OkanKaoOffHyperChangeTimer <= 0) OkanKaoOffHyperChangeTimer = 0;

		if(OkanKaoOffHyperChangeTimer == 1) {
			OkanKaoOffHyperChangeTimer = 0;

			goOkanKao2.SetActive(false);
			goOkanKao3.SetActive(false);
		}

		// Captured before any change so that CheckOkanState can tell whether this attack moved
		// OkanHate.
		float OkanHateOld = OkanHate;
		//攻撃発生　防御判定
		if (attackFlag && !isGameEnd()) {
			if (attackOnceFlag) {
				attackOnceFlag = false;

				// The camera shakes only in super forms.
				if(okanState > 0) cameraShake.ShakeStart(0.1f, 0.075f, 0.075f);

				// A resolved attack clears pending taps so they are not charged as over-guarding.
				guardSelfDamege = 0;

				goTamagoAll.GetComponent<Animator>().SetTrigger("TamagoAllSindouTrigger");
				CheckGuardFlag(guardFlag, OkanHateOld);

				// リミットタイム間近に三段変形を解除する
				OkanFinishHyperMode(guardFlag);
			}
        } else {
			// Between attacks, the shell tint and the guard effect are reset.
			attackOnceFlag = true;
			goKara.GetComponent<SpriteRenderer>().color = Color.white;
			goEffectTamagoGuard.SetActive(false);
		}

		// 過剰防御はカウントに含まれない
		ExcessDefence(guardFlag);

		// 次の攻撃開始発生
		OkanAttackInterval();
	}

	/// <summary>
	/// Resolves one attack: a failure costs damage, tints the shell and drops OkanHate by 10; a
	/// success raises the score and OkanHate and may change the form.
	/// </summary>
	void CheckGuardFlag(bool _guardFlag, float _OkanHateOld)
	{
		// 防御失敗
		if (_guardFlag == false)
		{
			damegeCountUp();

			goKara.GetComponent<SpriteRenderer>().color = new Color(1, 0.8f, 0.8f);

			OkanHate -= 10;
		}
		// 防御成功
		else {
			guardCount++;

			OkanHate++;
			if(lastAttackD) OkanHate += 100;
			// lastAttackD adds 100, so this cap makes the value land exactly on 100.
			if(OkanHate >= 100) OkanHate = 100;

			string scoreStr = (guardCount >= GameDataManager.DEF_SCORE_MAX) ? GameDataManager.DEF_SCORE_MAX.ToString() : guardCount.ToString();
			goScoreText.GetComponent<Text>().text = scoreStr;
			goTamago.GetComponent<AudioSource>().Play();
			goEffectTamagoGuard.SetActive(true);

			CheckOkanState(_OkanHateOld);
		}
	}

	/// <summary>
	/// Runs only after successful guards and does nothing during the finale (lastAttackReturnMotion
	/// 1).
	/// </summary>
	void CheckOkanState(float _OkanHateOld) {
		if(lastAttackReturnMotion < 1) {
			switch(GameBalanceMode) {
			case 0:
				// A draw of 0-99 compared with OkanHate: at 30, values 0-29 trigger the change, a
				// 30% chance; at 0 or below it never does.
				int hateProb = Random.Range(0, 100);

				switch(okanState) {
				case 0:
					bool flag = false;

					// ムスコ状態への移行
					if (hateProb < OkanHate) {
						OkanSuperCount = 0;

						goOkan.GetComponent<Animator>().SetTrigger("OkanSuperChangeTrigger");
						goOkanUde.GetComponent<Animator>().speed = 3;

						// Both timers move 3 s so that neither balance mode attacks during the
						// change animation.
						prevAttackTime += 3;
						nextAttackTime += 3;

						// どのムスコになるかを判定する
						int typeProb = Random.Range(0, 100);
						int type = 1;
						Color newColor;
						if(typeProb < 60) {
							newColor = new Color(1f, 0f, 0f, 1.0f);
						} else {
							type = 10;
							newColor = new Color(55.0f / 255.0f, 205.0f / 255.0f, 1f, 1.0f);
						}
						for(int i = 0; i < auraImage.Length; i++) {
							Color col = auraImage[i].color;
							newColor.a = col.a;
							auraImage[i].color = newColor;
						}
						for(int i = 0; i < lastEffect.Length; i++) {
							Color col = lastEffect[i].color;
							newColor.a = col.a;
							lastEffect[i].color = newColor;
						}
						okanState = type;

						// Full hate makes OkanSuperMode's finale check (a draw above OkanHate)
						// impossible until failures lower it.
						OkanHate = 100;

						setOkanHyperChangeEtc();
					}
					// ダメージ
					else {
						// A 10% chance of the shout: +20 hate and a 2 s delay, and flag keeps se12
						// from playing over se11.
						int dokabekProb = Random.Range(0, 100);

						if(dokabekProb < 10) {
							goMusuko.GetComponent<Animator>().SetTrigger("MusukoSakebiTrigger");
							OkanHate += 20;
							if(OkanHate >= 100) OkanHate = 100;

							prevAttackTime += 2;
							nextAttackTime += 2;
							BelraLor_Audio.Instance.PlaySE("se11");

							flag = true;
						}
					}

					// HateProbによってCPの表情を変更する
					if(okanState == 0 && _OkanHateOld != OkanHate) {
						if(OkanHate < 10) {
							goOkanKao.SetActive(true);
							goOkanKao2.SetActive(false);
							goOkanKao3.SetActive(false);
							OkanKaoState = 0;
						} else if(OkanHate < 40) {
							goOkanKao2.SetActive(true);
							goOkanKao.SetActive(false);
							goOkanKao3.SetActive(false);

							if(OkanKaoState != 1 && !flag) {
								BelraLor_Audio.Instance.PlaySE("se12");
								OkanKaoState = 1;
							}
						} else if(OkanHate < 99) {
							goOkanKao3.SetActive(true);
							goOkanKao.SetActive(false);
							goOkanKao2.SetActive(false);

							if(OkanKaoState != 2 && !flag) {
								BelraLor_Audio.Instance.PlaySE("se12");
								OkanKaoState = 2;
							}
						}
					}
					break;
				case 1:
					// Forms 1 and 10 roll for the finale or their second stage (2 or 11); second
					// stages count guards up to 28 or 27 before the finale.
					OkanSuperMode(2);
					break;
				case 2:
					OkanSuperSpecialMode(28);
					break;
				case 3:
					OkanSuperSpecialMode(28);
					break;
				case 10:
					OkanSuperMode(11);
					break;
				case 11:
					OkanSuperSpecialMode(27);
					break;
				}
				break;
			case 1:
				// 通常時
				if(guardCount % 100 == 3) {
					goOkanKao.GetComponent<SpriteRenderer>().enabled = false;
					goOkanKao2.GetComponent<SpriteRenderer>().enabled = true;
					goOkanKao3.GetComponent<SpriteRenderer>().enabled = false;

					goOkanKao.SetActive(false);
					goOkanKao2.SetActive(true);
					goOkanKao3.SetActive(false);
					goOkanUde.GetComponent<Animator>().speed = 1.5f;
					prevAttackTime += 1;
				} else if(guardCount % 100 == 13) {
					goOkan.GetComponent<Animator>().SetTrigger("OkanSuperChangeTrigger");
					goOkanUde.GetComponent<Animator>().speed = 3.0f;

					prevAttackTime += 5;

					okanState = 3;

					BelraLor_Audio.Instance.PlaySE("se12");

					setOkanHyperChangeEtc();
				} else if(guardCount % 100 == 99) {
					goOkanUde.GetComponent<Animator>().speed = 1.0f;
					setOkanLastCutIn();
				}
				break;
			}
		}
	}

	void OkanSuperMode(int _state) {
		// Draws 0-99, and a value above OkanHate starts the finale: at 80, values 81-99 give a 19%
		// chance; at 100 it never happens.
		int backFlagProb = Random.Range(0, 100);
		if(lastAttackD) backFlagProb = 100; //LastAttackD

		if (backFlagProb > OkanHate || lastAttackFlag) {
			setOkanLastCutIn();
		} else {
			int normalFlagProb = Random.Range(0, 100);

			// Otherwise there is a 5% chance of moving to the second stage, which restarts its
			// guard count.
			if (normalFlagProb < 5) {
				goOkan.GetComponent<Animator>().SetTrigger("OkanSuperChangeSecondTrigger");

				prevAttackTime += 3;
				nextAttackTime += 3;

				okanState = _state;
				OkanSuperSpecialCount = 0;
				firstAttackFlag = true;
			}
		}
	}

	/// <summary>
	/// Counts guards in a second stage; the finale fires when the count equals max.
	/// </summary>
	void OkanSuperSpecialMode(int max) {
		OkanSuperSpecialCount++;
		if(OkanSuperSpecialCount == max) {
			setOkanLastCutIn();
		}
	}

	/// <summary>
	/// Called after each resolved attack; it reverts to form 0 only once the finale has started and
	/// its charge attack has been scheduled, then waits 4 s and resets hate and music.
	/// </summary>
	void OkanFinishHyperMode(bool _guardFlag) {
		// 手が戻る前に戻ると2回戻りの発生とアニメーションが終わるタイミングの問題で辻褄が合わなくなる
		if (!isGameEnd() && lastAttackFlag == false && 1 <= lastAttackReturnMotion) {
			goOkan.GetComponent<Animator>().SetTrigger("OkanSuperChangeReverseTrigger");

			prevAttackTime += 4;
			nextAttackTime += 4;

			okanState = 0;

			OkanHate = 0;
			lastAttackReturnMotion = 0;

			playGameBGM( 0 );
			if(GameBalanceMode != 0) { goOkanUde.GetComponent<Animator>().speed = 3; }
		}
		Debug.Log("Attack!! : guard[" + _guardFlag + "]");
	}

	// 過剰防御はカウントに含まれない
	void ExcessDefence(bool guardFlag) {
		// 暗黒みじん改
		if (lastAttackFlag){
			guardSelfDamege = 0;
		}
		// 過剰防御を0にする
		else {
			// Runs every frame: with three or more pending taps and no guard (the tap assist lasts
			// 4 frames), one damage is charged.
			if (guardFlag == false && guardSelfDamege >= guardSelfDamageMax) {
				guardSelfDamege = 0;

				damegeCountUp();
				guardHojoTimer = 0;
			}
		}
	}

	/// <summary>
	/// 敵の攻撃発生の為の経過時間カウント
	/// </summary>
	void OkanAttackInterval() {
		// Balance mode 0 counts nextAttackTime down and picks the next attack when it passes zero;
		// the other mode compares gameTimer with prevAttackTime.
		if(!isGameEnd()) {
			if(GameBalanceMode == 0) {
				nextAttackTime -= Time.deltaTime;
				if(nextAttackTime < 0) {
					//通常の攻撃
					if(okanState == 0 || okanState == 1 || okanState == 10) {
						if(lastAttackFlag) {
							goOkanUde.GetComponent<Animator>().speed = 1;
							goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTameTrigger");
							nextAttackTime = 5;

							lastAttackFlag = false;
						} else {
							int secondProb;
							int randomProb = Random.Range(0, 100);//0to99

							float plusTime = 0;
							float speedProb = Random.Range(0.2f, 1.0f);//0.2to1.0

							// Forms 1 and 10 halve every wait and double the arm speed (1 / 0.5).
							float timeMaker = 1;
							switch(okanState) {
							case 0:
								timeMaker = 1.0f;
								break;
							case 1:
								timeMaker = 0.5f;
								break;
							case 10:
								timeMaker = 0.5f;
								break;
							}

							float[] timeArr = new float[] { 1.0f, 0.6666f };
							// The weights become 21+16/timeMaker and 17+16/timeMaker: 37 and 33 in
							// form 0, and 53 and 49 in forms 1 and 10.
							int[] probArr = new int[] { 100 - 79, 100 - 83 };
							float[] speedArr = new float[] { 1.0f, 1.5f }; //1.0 or 1.5

							int i;
							for(i = 0; i < probArr.Length; ++i) {
								int improvement = 16;
								secondProb = probArr[i] + (int)(improvement / timeMaker);
								plusTime = timeArr[i] + speedProb;//1-1.2 or 0.6666+0.2-1.2
								// Each weight is subtracted from a 0-99 draw, and the first result
								// below zero wins. In form 0, 0-36 picks the first entry, 37-69
								// the second, and 70-99 neither; in forms 1 and 10 the weights sum
								// to 102, so one always fires.
								randomProb -= secondProb;
								if(randomProb < 0) {
									goOkanUde.GetComponent<Animator>().speed = 1.0f / timeMaker;
									goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTrigger"); // アニメーション開始
									// Example: form 0, draw 50, speedProb 0.5: 50-37=13, then
									// 13-33=-20, so the second entry fires with a 1.1666 s wait.
									nextAttackTime = plusTime;

									if(okanState == 1 || okanState == 10) {
										OkanSuperCount++;
										// The 29th counted super attack queues the finale attack.
										if(OkanSuperCount >= 29) lastAttackFlag = true;
									}

									break;
								}
							}

							// When no entry was chosen, no attack is triggered, only a short wait.
							if(i >= probArr.Length)
								nextAttackTime = 0.2f + speedProb; //1.0f(0.2+0.8)<nextAttackTime<1.4  or 0.8f(0.2+0.6)<nextAttackTime<1.4f

							nextAttackTime *= timeMaker;
						}
					}
					//ハイパー時の最初の攻撃
					else if(firstAttackFlag) {
						goOkanUde.GetComponent<Animator>().speed = 1;
						goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackFirstTameTrigger");
						nextAttackTime = 2;

						firstAttackFlag = false;
					}
					//ハイパーの終わりの攻撃
					else if(lastAttackFlag) {
						goOkanUde.GetComponent<Animator>().speed = 1;
						goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTameTrigger");
						nextAttackTime = 5;

						lastAttackFlag = false;
					} else {
						double minTime = 0.3;
						float limitSpeed = 4;

						if(okanState == 2) {
							minTime = 0.3;
							limitSpeed = 4;
						}

						//3回目は速さを更に変える
						if(okanState == 11) {
							minTime = 0.65;
							limitSpeed = 6;
						}

						// These clamps take effect last: form 2 ends with arm speed 5 and a 0.3 s
						// wait, form 11 with speed 5 and 0.65 s.
						if(minTime <= 0.3) minTime = 0.3;
						if(limitSpeed >= 3) limitSpeed = 3.0f;

						goOkanUde.GetComponent<Animator>().speed = 2 + limitSpeed;
						if(okanState == 11) {
							goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTameTrigger");
						} else {
							goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackSlowTrigger");
						}
						nextAttackTime = minTime;
					}
					LastUdeSpped = goOkanUde.GetComponent<Animator>().speed;
					LastNextTime = nextAttackTime;
				}
			} else {
				//ハイパーの終わりの攻撃
				if(lastAttackFlag) {
					goOkanUde.GetComponent<Animator>().speed = 1;
					goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTameTrigger");
					nextAttackTime = 5;

					lastAttackFlag = false;
				} else {
					double minTime;
					float limitSpeed;

					// Attacks every 1.5 s in form 0 and every 1.0 s in form 2.
					if(okanState == 0) {
						minTime = 1.5;
						if(gameTimer - prevAttackTime >= minTime) {
							prevAttackTime = gameTimer;

							goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTrigger");
						}
					} else if(okanState == 2) {
						minTime = 1.0;
						if(gameTimer - prevAttackTime >= minTime) {
							prevAttackTime = gameTimer;

							goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTrigger");
						}
					} else {
						// Other forms speed up with score: minTime (0.6 - guardCount/20) reaches
						// its 0.3 floor at 6 guards, and limitSpeed, equal to (guardCount+3)/5,
						// hits its cap of 3 at 12 guards; for example, 7 guards give an arm speed
						// of 5.
						minTime = 0.6 - guardCount / 20.0;
						if(minTime <= 0.3) minTime = 0.3;

						limitSpeed = ((guardCount - 5) + 3 + 5) / 5.0f;
						if(limitSpeed >= 3) limitSpeed = 3;

						if(gameTimer - prevAttackTime >= minTime) {
							goOkanUde.GetComponent<Animator>().speed = 3 + limitSpeed;
							prevAttackTime = gameTimer;
							goOkanUde.GetComponent<Animator>().SetTrigger("OkanAttackTrigger");
						}
						LastNextTime = minTime;
					}
					LastUdeSpped = goOkanUde.GetComponent<Animator>().speed;
				}
			}
		}
	}

	/// <summary>
	/// Starts the finale: the next scheduled attack becomes the charge attack, both timers wait 2
	/// s, and form checks stop until OkanFinishHyperMode runs.
	/// </summary>
	void setOkanLastCutIn() {
		lastAttackFlag = true;

		goOkan.GetComponent<Animator>().SetTrigger("OkanSuperLastAttackSecondTrigger");
		goOkan.GetComponent<Animator>().speed = 1;

		prevAttackTime += 2;
		nextAttackTime += 2;

		// 最後の演出中は敵技が発生しない
		lastAttackReturnMotion = 1;
	}

	/// <summary>
	/// Plays the hyper music and shows the angriest face; 8 frames later, Update hides faces 2 and
	/// 3.
	/// </summary>
	void setOkanHyperChangeEtc() {
		playGameBGM( 1 );

		goOkanKao3.SetActive(true);
		goOkanKao2.SetActive(false);
		
		OkanKaoOffHyperChangeTimer = 8;	// 1フレーム足りないのでちょい多め
	}

	/// <summary>
	/// Returns false only when a reward video has been offered and the game has ended.
	/// </summary>
	bool rewardFinishCheck() {
		bool flagOut = false;

		if(rewardVideo == true && isGameEnd()==true) {

		} else {
			flagOut = true;
		}
		return flagOut;
	}

	/// <summary>
	/// Adds one damage; the fourth ends the round, otherwise se08 plays. The shell animator always
	/// receives the new count.
	/// </summary>
	void damegeCountUp() {
		damegeCount++;
		if(lastAttackD) damegeCount = 0;

		if(isGameEnd()) {
			// ゲームオーバーの処理
			GameDataManager.Instance.SetGameScore(guardCount);

			goOkan.GetComponent<Animator>().SetTrigger("OkanGameEndTrigger");
			goTamagoAll.GetComponent<Animator>().SetTrigger("TamagoAllGameEndTrigger");
			goTamago.GetComponent<Animator>().speed = 0.1f;
			// Slow motion; ReturnTitleScreen, RetryGameScreen and TamagoResurrection set the scale
			// back to 1.
			Time.timeScale = 0.6f;
			goTamago.GetComponent<Animator>().SetTrigger("TapReleaseTamagoTrigger");
			// 膨れ顔にする
			List<Sprite> tamagoFunSprite = goTamagoBig.GetComponent<TamagoBigScript>().tamagoSpriteManager[tamagoCharaNum].tamagoFunSprite;
			// Index 2 is fixed, so the fun sprite list needs at least three entries.
			int fun = 2; // ランダムから膨れ顔に変更
			goTamagoBig.GetComponent<SpriteRenderer>().sprite = tamagoFunSprite[fun];
			
			// リワード動画広告を表示できる状態(有効なID、ロード済み)なら表示する
			// デバッグビルド、広告動画再生中にPauseをかけないように、リワード動画以外はPause使わない
			bool admobReward = admob.GetRewardBasedVideoState();
			bool maioReward = admob.GetMaioState();
			Debug.Log("admob準備：" + admobReward + " Maio準備：" + maioReward);

			// The reward offer is made once, and only if either ad source reports ready; otherwise
			// the screenshot countdown starts at once.
			if(rewardVideo == false && (admobReward || maioReward))
			{
				rewardVideoScript.SetInvokeTrigger( true );
				rewardVideoScript.OnFadeAnimationTrigger(1, 0.8f, 2);
				rewardVideo = true;
			} else {
				GameOverFlag();
			}

			BelraLor_Audio.Instance.PlaySE( "se14" );
			BelraLor_Audio.Instance.StopBGMFadOut( 120 );

			goOkanKao2.SetActive(false);
			goOkanKao3.SetActive(false);
		} else {
			BelraLor_Audio.Instance.PlaySE( "se08" );
		}

		goKara.GetComponent<Animator>().SetInteger("KaraHibiState", damegeCount);
	}

	bool isGameEnd() {
		return (damegeCount >= 4);
	}

	public void ReturnTitleScreen() {
		// Ignored during a fade; restores normal time because game over left it at 0.6.
		if(SceneChangeManager.Instance.isFade())
			return;

		Time.timeScale = 1;
		SceneChangeManager.Instance.changeScene("game_title",-1f);
		admob.hideRectangleView();
	}

	// ゲーム本編に戻る
	public void RetryGameScreen() {
		if(SceneChangeManager.Instance.isFade())
			return;

		Time.timeScale = 1;
		SceneChangeManager.Instance.changeScene("game_main", -1f);
		admob.hideRectangleView();
	}

	/// <summary>
	/// ゲームBGMを流す
	/// </summary>
	void playGameBGM(int type) {
		if( type==0 ) {
			BelraLor_Audio.Instance.PlayBGMFadIn("bgm02", 120);
		} else {
			BelraLor_Audio.Instance.PlayBGMFadIn("bgm04", 120);
		}
	}

	// DialogNoボタンを選択したとき && 動画完了したとき
	public void GameOverFlag()
	{
		// The countdown uses scaled time, so at the 0.6 scale set on game over, 0.5 s lasts about
		// 0.83 s.
		captureTimer = 0.5f;
		captureFlag = true;
	}

	// リワード報酬獲得時にタマゴを復活させる
	void TamagoResurrection() {
		// First reward callback: restores time and music, then registers TamagoHealthMax so that
		// the next callback completes the revival.
		Time.timeScale = 1;

		OkanHate = 0;
		goOkan.GetComponent<Animator>().SetTrigger("OkanGameEndTrigger");
		BelraLor_Audio.Instance.PlayBGMFadIn("bgm02", 120);

		// リワード動画広告のコールバック登録
		rewardVideoScript.SetCallback(TamagoHealthMax);
	}

	/// <summary>
	/// Second step of the revival: returns any form to 0, resets damage and shell visuals, delays
	/// the next attack by 3 s and plays the heal effect.
	/// </summary>
	void TamagoHealthMax() {
		if(okanState > 0) {
			playGameBGM( 0 );
			lastAttackReturnMotion = 0;

			goOkan.GetComponent<Animator>().SetTrigger("OkanSuperChangeReverseTrigger");
			if(GameBalanceMode != 0) { goOkanUde.GetComponent<Animator>().speed = 3; }
		}
		prevAttackTime += 3;
		nextAttackTime += 3;

		damegeCount = 0;
		okanState = 0;

		goTamagoAll.GetComponent<Animator>().SetTrigger("TamagoAllGameEndTrigger");
		goTamago.GetComponent<Animator>().speed = 1;
		goKara.GetComponent<Animator>().SetInteger("KaraHibiState", damegeCount);
		goKara.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1);

		healParticle.GetComponent<ParticleSystem>().Play();
		healParticle.GetComponent<AudioSource>().Play();
	}

	void SelfDefeat() {
	}

	// Dialog画面からNoボタン選択したとき
	public void No() {
		captureTimer = 0.5f;
		captureFlag = true;
	}

	void KaraAnimationTest() {
	}
}
