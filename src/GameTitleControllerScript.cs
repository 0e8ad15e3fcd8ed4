/*
 * Runs the title screen. Start sets the loading image and background sprite and hides the ad
 * banners. Update drives a small state machine that shows the start-up canvas, plays the title BGM
 * after three seconds and hides that canvas once its Canvas component is disabled. The banner is
 * shown a few frames after the scene starts. The option and quit canvases open and close by
 * setting their Animator's On integer, with the volume sliders and the rectangle ad kept in step.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;

public class GameTitleControllerScript : MonoBehaviour
{
    public GameObject goOptionCanvas;           // オプションキャンバス
    public GameObject goAppQuitCanvas;          // アプリ終了キャンバス
    public GameObject goAppStartCanvas;         // スタートアップキャンバス
    DateTime startTime;
    /// <summary>
    /// Static, so it survives scene reloads. States 0 and 1 are the first two frames, 2 waits on
    /// the start-up canvas, and 3 means that canvas is done and is hidden at once on later visits.
    /// </summary>
    static int gameLogoState;
    public GameObject goOptionSliderBGM;
    public GameObject goOptionSliderSE;
    public GameObject goGameLoadingImage;
    public GameObject goTamagoNormal;
    public GameObject goTamagoGold;
    public GameObject goTamagoWaku;
    private bool updateInitedFlag = false;

    /// <summary>
    /// Counts frames since this scene loaded. The banner is shown on the third frame, then the
    /// count is held at 10, so the show does not repeat for this load.
    /// </summary>
    private int bannerShowCount;
    
    void Start () {
        Application.targetFrameRate = 60;
        
        goGameLoadingImage.GetComponent<Image>().sprite = BelraLor_GSystem.createResourceSprite("GameLoadingImage", 1);

        GameObject goTitleBG = GameObject.Find("GameTitleController/title_bg_new");
        byte[] byteTexture = (Resources.Load("title_bg_new") as TextAsset).bytes;
        // The 2x2 size is a placeholder; LoadImage resizes the texture to the decoded image.
        Texture2D texTitlebg = new Texture2D(2, 2);
        texTitlebg.LoadImage(byteTexture);
        // Uses the full decoded texture, with the pivot at its center (0.5, 0.5).
        goTitleBG.GetComponent<SpriteRenderer>().sprite = Sprite.Create(texTitlebg, new Rect(0, 0, texTitlebg.width, texTitlebg.height), Vector2.one * 0.5f);
        
        goGameLoadingImage.GetComponent<Image>().sprite = BelraLor_GSystem.createResourceSprite("GameLoadingImage", 1);
        goGameLoadingImage.GetComponent<Image>().SetNativeSize ();
        // Both ads are hidden here, and the banner comes back from Update on frame 3.
        AdMobManager.Instance.hideBannerAndRectangle();
    }

    public void ClickTamago()
    {
        goTamagoWaku.GetComponent<Animator>().SetTrigger("Click");
    }

    void Update()
    {
        if (updateInitedFlag == false)
        {
            updateInitedFlag = true;
            // Runs once, on the first Update. A max score of 1000 or more shows the gold egg,
            // while 999 keeps the normal one.
            if (GameDataManager.gdMaxScore >= 1000)
            {
                goTamagoNormal.SetActive(false);
                goTamagoGold.SetActive(true);
            }
            else
            {
                goTamagoNormal.SetActive(true);
                goTamagoGold.SetActive(false);
            }
        }
        bannerShowCount++;
        if(bannerShowCount == 3)
        {
            AdMobManager.Instance.showBannerView();
        }
        if(bannerShowCount >= 10)
        {
            bannerShowCount = 10;
        }
        
        // GetKey is true on every frame the key is held, so this may run repeatedly; each call
        // just sets On to 1 again.
        if (Input.GetKey(KeyCode.Escape))
        {
            OpenAppQuitCanvas();
        }
        if (gameLogoState == 0)
        {
            gameLogoState = 1;
            startTime = DateTime.Now;
        }
        else if (gameLogoState == 1)
        {
            gameLogoState = 2;
        }
        else
        {
            if (goAppStartCanvas.activeSelf)
            {
                if (gameLogoState == 3)
                {
                    goAppStartCanvas.SetActive(false);
                }
                // Elapsed seconds from ticks: for example, 35,000,000 ticks divided by 10,000,000
                // per second gives 3.5, which passes the > 3 test.
                if ((DateTime.Now.Ticks - startTime.Ticks) / (double)TimeSpan.TicksPerSecond > 3)
                {
                    // Checking On == 0 starts the BGM only once, even though this block runs every
                    // frame after three seconds.
                    if (goAppStartCanvas.GetComponent<Animator>().GetInteger("On") == 0)
                    {
                        goAppStartCanvas.GetComponent<Animator>().SetInteger("On", 1);
                        BelraLor_Audio.Instance.PlayBGM("bgm01", 0);
                    }
                    // Waits until the Canvas component is disabled, then deactivates the object
                    // and records state 3.
                    if (goAppStartCanvas.GetComponent<Canvas>().enabled == false)
                    {
                        goAppStartCanvas.SetActive(false);
                        gameLogoState = 3;
                    }
                }
            }
        }
    }

    // オプションキャンバスを開く
    public void OpenOptionCanvas()
    {
        // シーン遷移中の場合処理をしない
        if (isSceneFading()) { return; }

        Animator _anime = goOptionCanvas.GetComponent<Animator>();
        if (_anime != null)
        {
            _anime.SetInteger("On", 1);
            // Volumes are stored as 0–100 while the sliders run 0–1, so a bgmVolume of 75 sets the
            // slider to 0.75.
            goOptionSliderBGM.GetComponent<Slider>().value = BelraLor_Audio.Instance.bgmVolume / 100f;
            goOptionSliderSE.GetComponent<Slider>().value = BelraLor_Audio.Instance.soundVolume / 100f;
        }
    }
    public void SetBGMVolume()
    {
        // The cast truncates, so a slider value of 0.756 gives 75.
        BelraLor_Audio.Instance.SetBGMVolume((int)(goOptionSliderBGM.GetComponent<Slider>().value * 100.0f));
    }
    public void SetSEVolume()
    {
        BelraLor_Audio.Instance.SetSEVolume((int)(goOptionSliderSE.GetComponent<Slider>().value * 100.0f));
    }

    // オプションキャンバスを閉じる
    public void CloseOptionCanvas()
    {
        Animator _anime = goOptionCanvas.GetComponent<Animator>();
        if (_anime != null)
        {
            _anime.SetInteger("On", 0);
            BelraLor_Audio.Instance.SetBGMVolume((int)(goOptionSliderBGM.GetComponent<Slider>().value * 100.0f));
            BelraLor_Audio.Instance.SetSEVolume((int)(goOptionSliderSE.GetComponent<Slider>().value * 100.0f));
            // Volumes are written to PlayerPrefs only when the option canvas closes.
            PlayerPrefs.SetInt("BgmVolume", BelraLor_Audio.Instance.bgmVolume);
            PlayerPrefs.SetInt("SeVolume", BelraLor_Audio.Instance.soundVolume);
            PlayerPrefs.Save();
        }
    }

    // アプリ終了キャンバスを開く
    public void OpenAppQuitCanvas()
    {
        // シーン遷移中の場合処理をしない
        if (isSceneFading()) { return; }

        Animator _anime = goAppQuitCanvas.GetComponent<Animator>();
        if (_anime != null)
        {
            _anime.SetInteger("On", 1);
            // The rectangle ad appears with the quit dialog and is hidden again in
            // CloseAppQuitCanvas.
            AdMobManager.Instance.showRectangleView();
        }
    }

    // アプリ終了キャンバスを閉じる
    public void CloseAppQuitCanvas()
    {
        Animator _anime = goAppQuitCanvas.GetComponent<Animator>();
        if (_anime != null)
        {
            _anime.SetInteger("On", 0);
            AdMobManager.Instance.hideRectangleView();
        }
    }

    // アプリを終了する
    public void CloseApp()
    {
        Application.Quit();
    }

    //------------------------------
    // ゲーム中のボタン押下による不具合などを防ぐため
    private bool isSceneFading()
    {
        return SceneChangeManager.Instance.isFade();
    }

    public void PlayButtonSE()
    {
        BelraLor_Audio.Instance.PlaySE("se01");
    }


}
