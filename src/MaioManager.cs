/*
 * Starts the Maio SDK and relays its results to the AdMobManager on the same GameObject. OnShowAd
 * plays an ad if one can show and keeps the failure callback. OnFinishedAd records whether the
 * video was skipped, and OnClosedAd turns that into the maioFinish or maioSkip flag, which
 * AdMobManager handles in its Update.
 */
using UnityEngine;

public class MaioManager : MonoBehaviour
{

    public const string MaioMediaId = "MAIO_MEDIA_ID";

    /// <summary>
    /// Holds the last result of Maio.CanShow, refreshed by GetLoadedState and after OnShowAd.
    /// </summary>
    public bool canMaio = false;

    public delegate void FailedCallback();
    private FailedCallback failCallback;

    private AdMobManager admob;
    private bool reward;

    // Use this for initialization
    void Start()
    {
        admob = GetComponent<AdMobManager>();

        //イベントハンドラの設定
        Maio.OnFinishedAd += OnFinishedAd;
        Maio.OnFailed += OnFailedAd;
        Maio.OnClosedAd += OnClosedAd;
        
        Maio.Start(MaioMediaId);
    }

    // Update is called once per frame
    void Update()
    {

    }
    //-----------------
    //
    //表示処理
    //
    //-----------------

    public void OnShowAd(FailedCallback failMethod)
    {
        // Kept for OnFailedAd, which calls it on any later failure event.
        this.failCallback = failMethod;

        if (Maio.CanShow())
        {
            Maio.Show();
        }
        canMaio = Maio.CanShow();
    }
    //---------------------------
    //
    // コールバック
    //
    //---------------------------

    //動画再生完了時 or スキップ時に呼ばれる
    void OnFinishedAd(string zoneId, int playtime, bool skipped, string rewardParam)
    {
        if (skipped)
        {
            Debug.Log("スキップ");
            reward = false;
        }
        else
        {
            Debug.Log("動画視聴完了");
            reward = true;
        }
    }
    //失敗時
    public void OnFailedAd(string zoneId, Maio.FailReason reason)
    {
        print(reason);
        if (this.failCallback != null)
        {
            this.failCallback();
        }
    }

    //広告終了時
    public void OnClosedAd(string zoneId)
    {
        // Only sets a flag; AdMobManager acts on it in its next Update.
        if (reward)
        {
            admob.maioFinish = true;
        }
        else
        {
            admob.maioSkip = true;
        }
    }

    public void OnDestroy()
    {
        // Removes the static event handlers so Maio stops calling into this destroyed component.
        Maio.OnFinishedAd -= OnFinishedAd;
        Maio.OnFailed -= OnFailedAd;
        Maio.OnClosedAd -= OnClosedAd;
    }

    public void GetLoadedState()
    {
        canMaio = Maio.CanShow();
    }

}
