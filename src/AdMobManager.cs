/*
 * Wraps the AdMob banner, rectangle, interstitial and rewarded-video ads for the scene, and works
 * with the MaioManager on the same GameObject to pick which rewarded video plays. Start builds
 * both banners hidden, hooks the rewarded-video events once and loads the first video. Callers
 * then toggle the banners and call ShowRewardVideo. A video that ends rewarded runs rewardClose,
 * while one that ends without a reward, or finds no ad at all, runs gameOver. Maio results arrive
 * as the maioFinish and maioSkip flags, which Update polls and clears, so they are handled on the
 * next frame rather than inside the Maio callback.
 */
using UnityEngine;
using System;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
	/// <summary>
	/// Backing field for Instance. Static DisplayInterstitial reads it directly, so it relies on
	/// Instance having been read once, which Awake does.
	/// </summary>
	private static AdMobManager instance;

    //UnityAdsの情報設定
	private const string unity_iOS_ID = "UNITY_ADS_IOS_GAME_ID";
	private const string unity_Android_ID = "UNITY_ADS_ANDROID_GAME_ID";
    
    //AdMobの広告情報設定
    public string Android_Banner;
    public string Android_Rectangle;
    public string Android_Interstitial;
    public string Android_RewardVideo;

    public string ios_Banner;
    public string ios_Rectangle;
    public string ios_Interstitial;
    public string ios_RewardVideo;

    private float counter = 0;
    private bool rewardBasedEventHandlersSet = false;
    private Action rewardHandler;
    private BannerView bannerView;
    private BannerView rectangleView;
    private InterstitialAd interstitial;
    /// <summary>
    /// Holds the SDK's shared RewardBasedVideoAd.Instance; handlers added to it stay attached until
    /// removed, which is why OnDestroy detaches them.
    /// </summary>
    private RewardBasedVideoAd rewardBasedVideo;
    private AdRequest request;

    private MaioManager maioManager;

    //広告が表示し終わった際に呼ぶメソッド
    public delegate void CallBack();
    /// <summary>
    /// Replaced on each DisplayInterstitial call and run when the interstitial closes, or at once
    /// when none is loaded.
    /// </summary>
    private CallBack callback;

    public delegate void RewardCloseCallback();
    /// <summary>
    /// rewardClose and gameOver are invoked without null checks, so both must be assigned before a
    /// rewarded video is shown.
    /// </summary>
    public RewardCloseCallback rewardClose;
    public delegate void GameOverCallback();
    public GameOverCallback gameOver;

    //広告表示の必要があるかどうか
    public bool showFlag = false;

    /// <summary>
    /// Set only when the AdMob video was not loaded, and cleared only after a reward is earned.
    /// While it stays set, CheckAnotherVideo goes straight to gameOver, for example right after a
    /// Maio failure.
    /// </summary>
    private bool adsFailed;
    /// <summary>
    /// Set by the rewarded event and read when the video closes, because the close event fires for
    /// both completed and skipped videos.
    /// </summary>
    private bool getReward;

    /// <summary>
    /// Written by MaioManager's close callback and consumed by Update; each handler resets its own
    /// flag after running.
    /// </summary>
    public bool maioFinish = false;
    public bool maioSkip = false;

    public static AdMobManager Instance
    {
        get
        {
            // Lazily finds the scene's component, and logs an error and returns null when there is
            // none.
            if (instance == null)
            {
                instance = (AdMobManager)FindObjectOfType(typeof(AdMobManager));
                if (instance == null)
                {
                    Debug.LogError(typeof(SceneChangeManager) + "is nothing");
                }
            }
            return instance;
        }
    }

    public void Awake()
    {
        // Keeps only the first AdMobManager found; any extra copy removes this component, not its
        // GameObject.
        if (this != Instance)
        {
            Destroy(this);
            return;
        }
    }

    // Use this for initialization
    void Start()
    {
        maioManager = GetComponent<MaioManager>();
        bannerView = null;
        rectangleView = null;
        interstitial = null;
        
        // Must be fetched before RegistHandler and RequestRewardBasedVideo, because both
        // dereference it.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestBanner();
        RequestRectangle();
        
        RegistHandler();
        RequestRewardBasedVideo();
    }

    // Update は、1フレームごとに1回呼び出されます
    void Update()
    {
            // Maio reports its result through flags instead of calling in directly, and each flag
            // is handled once, then cleared by its handler.
            if (maioFinish == true)
            {
                MaioFinished();
            }
            if (maioSkip == true)
            {
                MaioSkiped();
            }
    }

    //###########################
    //
    //バナー広告処理
    //
    //###########################

    /// <summary>
    /// バナー広告をリクエストする
    /// </summary>
    public void RequestBanner()
    {
        // Any earlier banner is destroyed first, so repeated calls keep only one banner view.
        if (bannerView != null)
        {
            bannerView.Destroy();
            bannerView = null;
        }
        bannerView = new BannerView (Android_Banner, AdSize.SmartBanner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .Build();

        // The banner is loaded and hidden at once, so it appears only when showBannerView is
        // called.
        bannerView.LoadAd(request);
        bannerView.Hide();
}

   
    /// <summary>
    /// 広告を表示する
    /// </summary>
    public void showBannerView()
    {
        if(bannerView != null)
        {
            bannerView.Show();
        }
    }

    /// <summary>
    /// 広告を非表示にする
    /// </summary>
    public void hideBannerView()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    //225×300バナー
    /// <summary>
    /// バナー広告をリクエストする
    /// </summary>
    public void RequestRectangle()
    {
        if (rectangleView != null)
        {
            rectangleView.Destroy();
            rectangleView = null;
        }
        // Follows the same pattern as RequestBanner: a centered medium rectangle, also loaded
        // hidden.
        rectangleView = new BannerView(Android_Rectangle, AdSize.MediumRectangle , AdPosition.Center);

        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .Build();

        rectangleView.LoadAd(request);
        rectangleView.Hide();
    }


    /// <summary>
    /// 広告を表示する
    /// </summary>
    public void showRectangleView()
    {
        if (rectangleView != null)
        {
            rectangleView.Show();
        }
    }

    /// <summary>
    /// 広告を非表示にする
    /// </summary>
    public void hideRectangleView()
    {
        if (rectangleView != null)
        {
            rectangleView.Hide();
        }
    }

    /// <summary>
    /// 広告を非表示にする
    /// </summary>
    public void hideBannerAndRectangle()
    {
        hideBannerView();
        hideRectangleView();
    }

    public void RequestInterstitial()
    {
        // Replaces any previous interstitial. The closed handler requests a fresh one before
        // running the callback, so the next display has a new ad loading.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd (Android_Interstitial);
        interstitial.OnAdClosed += (object sender, EventArgs args) =>
        {
            RequestInterstitial();
            if (callback != null)
            {
                callback();
            }
        };

        request = new AdRequest.Builder()
                .AddTestDevice("SIMULATOR")
                .Build();

        interstitial.LoadAd(request);
    }

    /// <summary>
    /// 広告の表示
    /// </summary>
    public static void DisplayInterstitial(CallBack cb = null)
    {
        // Static entry point forwarding to the single instance. RequestInterstitial must have run
        // first, because displayInterstitial dereferences interstitial without a null check.
        instance.displayInterstitial(cb);
    }
    /// <summary>
    /// 動画広告の表示
    /// </summary>
    private void displayInterstitial(CallBack cb = null)
    {
        callback = cb;
        // When no ad is ready the callback runs immediately, so callers continue the same way
        // whether or not an ad was shown.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else if (callback != null)
        {
            callback();
        }
        return;
    }

    //---------------------------
    //
    //リワード動画処理
    //
    //---------------------------

    public void RequestRewardBasedVideo()
    {
        string rewardBasedVideoAdUnitId = Android_RewardVideo;

        //Test用
        AdRequest request = new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .Build();

        rewardBasedVideo.LoadAd(request, rewardBasedVideoAdUnitId);
        Debug.Log("リクエスト開始");
    }

    //ハンドラは１回だけ登録したいので、RewardBasedVideoを取得する前にまとめて登録する
    private void RegistHandler()
    {
        // The flag stops repeated calls from adding the same handlers again, which would fire each
        // event several times.
        if (!rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedEventHandlersSet = true;
        }
    }

    public void OnDestroy()
    {
        // Detaches only if the handlers were attached, so the shared video object stops calling
        // into this destroyed component.
        if (rewardBasedEventHandlersSet)
        {
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
        }
    }

    //------------------------
    //
    //コールバック
    //
    //------------------------
    
    /// <summary>
    /// 動画ロード成功時の処理
    /// </summary>
    private void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        Debug.Log("ロード成功");
    }

    /// <summary>
    /// 動画ロード失敗時の処理
    /// </summary>
    private void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print(
            "HandleRewardBasedVideoFailedToLoad event received with message: "
                             + args.Message);
    }

    /// <summary>
    /// 動画再生完了時の処理
    /// </summary>
    private void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        getReward = true;
    }

    /// <summary>
    /// 動画終了時(スキップ含む)の処理
    /// </summary>
    private void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        // Loads the next video first, so one is ready for the following ShowRewardVideo whichever
        // way this one ended.
        RequestRewardBasedVideo();
        // getReward is true only if OnAdRewarded fired before the close; it is cleared here so the
        // next video starts unrewarded.
        if (getReward)
        {
            rewardClose();
            ResetFailedFlag();
            getReward = false;
        }
        else
        {
            gameOver();
        }
    }

    //--------------------
    //
    //動画を表示する処理
    //
    //--------------------
    

    /// <summary>
    /// 動画を表示する処理（２画面目のメソッド）
    /// </summary>
    public void ShowRewardVideo()
    {
        // Japanese-language devices try Maio first and fall back to AdMob, while all others use
        // AdMob only.
        if (Application.systemLanguage == SystemLanguage.Japanese)
        {
            CheckPlayMaio();
        }
        else
        {
            CheckPlayUnityAds();
        }
    }

    /// <summary>
    /// 表示処理(AdMob)
    /// </summary>
    private void CheckPlayUnityAds()
    {
        // If no video is loaded, a reload is started and adsFailed is set, so the following
        // CheckAnotherVideo call sees it and runs gameOver.
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            Debug.Log("AdMob失敗");
            RequestRewardBasedVideo();
            adsFailed = true;
            CheckAnotherVideo();
        }
    }

    /// <summary>
    /// 表示処理(Maio)
    /// </summary>
    private void CheckPlayMaio()
    {
        // canMaio is refreshed from Maio.CanShow before deciding. MaioPlayFailed is passed so that
        // a later Maio failure event also falls back.
        maioManager.GetLoadedState();
        if (maioManager.canMaio)
        {
            Debug.Log("maio再生");
            maioManager.OnShowAd(MaioPlayFailed);
        }
        else
        {
            MaioPlayFailed();
        }
    }

    private void CheckAnotherVideo()
    {
        // Trace: Maio fails with adsFailed false, so CheckPlayUnityAds runs. If AdMob also has
        // nothing, adsFailed becomes true and the second call here ends in gameOver.
        if (!adsFailed)
        {
            CheckPlayUnityAds();
        }
        else
        {
            gameOver();
        }
    }



    //エラー時の処理
    private void MaioPlayFailed()
    {
        Debug.Log("Maio失敗");
        CheckAnotherVideo();
    }

    //　リザルトのメソッド内で呼び出す
    private void ResetFailedFlag()
    {
        adsFailed = false;
    }

    //Maio広告視聴終了時の処理
    private void MaioFinished()
    {
        // Gives the same outcome as a rewarded AdMob close: clear the failure flag and run
        // rewardClose.
        ResetFailedFlag();
        rewardClose();
        maioFinish = false;
    }

    private void MaioSkiped()
    {
        gameOver();
        maioSkip = false;
    }


    //状態取得
    public bool GetRewardBasedVideoState()
    {
        return rewardBasedVideo.IsLoaded();
    }

    public bool GetMaioState()
    {
        // Refreshes canMaio before reading it, because the field otherwise keeps the last checked
        // value.
        maioManager.GetLoadedState();
        return maioManager.canMaio;
    }
}
