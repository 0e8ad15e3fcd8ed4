/*
 * Runs the continue sequence once SetInvokeTrigger(true) and OnFadeAnimationTrigger start it. The
 * panel fades in, then a figure descends to y 288 and the prompt window opens. AdsPlay shows the
 * reward video. When the ad manager reports the close through CloseCallBack, the figure rises back
 * and releases the egg. The egg's landing callback starts a black overlay fade, after which the
 * panel fades out and play resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardVideoScript : MonoBehaviour
{
    public delegate void GameOverCallback();
    public delegate void callback();
    /// <summary>
    /// Set through SetCallback and invoked both when the egg's landing starts the black fade and
    /// when the panel has faded back to transparent, so it must be set before the sequence runs.
    /// </summary>
    private callback callbackResume;
    public GameOverCallback gameOverCallback;

    public ParticleSystem feather;
    public GameObject tamago;
    public GameObject white;
    public GameObject black;
    public GameObject god;
    public GameObject window;


    private AdMobManager admob;
    /// <summary>
    /// Lowest point of the descent; reaching y 288 stops the figure and opens the prompt window.
    /// </summary>
    private Vector2 godMaxPosition = new Vector2(0,288);
    private Animator godAnimator;
    private Image blackAlpha;
    private CanvasGroup canvasGroup;
    private GraphicRaycaster gRay;
    /// <summary>
    /// Starting local position recorded in Start, the height the figure climbs back to after the
    /// ad.
    /// </summary>
    private Vector2 godPosition;

    /// <summary>
    /// alphaCount is the current CanvasGroup alpha and moves toward alphaMax at alphaSpeed per
    /// second; BlackFadeIn reuses the same alphaMax and alphaSpeed.
    /// </summary>
    private float alphaSpeed = 1.0f;
    private float alphaCount;
    private float alphaMax;

    private float delayCount;
    private float delayMax;

    private float godSpeed = 8.0f;
    /// <summary>
    /// Speed factor grown by deltaTime on each moving frame until it reaches 1, so after about a
    /// second of ramp-up the figure moves 8 * 60 = 480 units per second.
    /// </summary>
    private float godSpeedPer;

    private float fadeCount;
    private bool animationFlag;
    /// <summary>
    /// Gates all of Update; set through SetInvokeTrigger and cleared once the final fade-out ends.
    /// </summary>
    private bool invokeTrigger;
    private bool activeTamago;
    private bool fadeFlag;
    private bool godMode;

    private void Start()
    {
        // Reward-close events from the ad manager start the rise; the object must exist at this
        // hierarchy path.
        admob = GameObject.Find("ManagerObject/AdmobManager").GetComponent<AdMobManager>();
        admob.rewardClose = CloseCallBack;


        godAnimator = god.GetComponent<Animator>();
        blackAlpha = black.GetComponent<Image>();
        canvasGroup = GetComponent<CanvasGroup>();
        gRay = GetComponent<GraphicRaycaster>();

        canvasGroup.alpha = 0;
        black.GetComponent<Image>().color = new Color(0,0,0,0);
        // The egg's landing callback hands control back here to start the black fade.
        tamago.GetComponent<FallTamagoScript>().AddCallback(BlackFadeOutTrigger);
        tamago.SetActive(false);

        godPosition = god.transform.localPosition;
    }

    private void Update()
    {
        if (!invokeTrigger) return;

        // Each frame runs either the panel fade or, once it has finished, the figure movement and
        // any black fade, never both.
        if (animationFlag)
        {
            FadeAnimation();
        }
        else
        {
            if (fadeFlag)
            {
                BlackFadeIn();
            }

            GodMove();
        }
    }

    private void BlackFadeOutTrigger()
    {
        // From now on fadeFlag makes Update call BlackFadeIn every frame.
        fadeFlag = true;
        callbackResume();
    }

    private void BlackFadeIn()
    {
        // fadeCount rises at alphaSpeed per second, so with alphaMax 1 and speed 1 the overlay is
        // opaque after about a second. At that point the white layer and the egg are hidden and a
        // zero-delay fade of the panel to alpha 0 begins.
        if (fadeCount < alphaMax)
        {
            fadeCount += alphaSpeed * Time.deltaTime;
            if (fadeCount >= alphaMax)
            {
                white.SetActive(false);
                tamago.SetActive(false);
                OnFadeAnimationTrigger(0, 0, 1.0f);
                fadeFlag = false;
            }
            Color color = blackAlpha.color;
            color.a = fadeCount;
            blackAlpha.color = color;
        }
    }

    private void GodMove()
    {
        Vector2 pos = god.transform.localPosition;

        // godMode false is the descent before the ad; true is the rise after the ad closes.
        if (godMode)
        {
            if (pos.y < godPosition.y)
            {
                pos.y += godSpeed * godSpeedPer * 60 * Time.deltaTime;
                if(godSpeedPer < 1)
                {
                    godSpeedPer += Time.deltaTime;
                }

                // The egg appears once, 64 units below the figure, when the figure passes
                // godPosition.y / 1.2; with a start at y 600 that is above y 500.
                if(!activeTamago && pos.y > godPosition.y / 1.2f)
                {
                    godAnimator.SetBool("AnimationChange", false);
                    tamago.SetActive(true);
                    tamago.transform.localPosition = pos + new Vector2(0, -64);
                    tamago.GetComponent<FallTamagoScript>().SetPos();
                    activeTamago = true;
                }

                // Clamping to godPosition ends the rise, because the outer check fails on every
                // later frame.
                if (pos.y > godPosition.y)
                {
                    pos = godPosition;
                }

                god.transform.localPosition = pos;
            }
        }
        else
        {
            if (pos.y > godMaxPosition.y)
            {
                pos.y -= godSpeed * godSpeedPer * 60 * Time.deltaTime;
                if (godSpeedPer < 1)
                {
                    godSpeedPer += Time.deltaTime;
                }

                // Clamping to godMaxPosition likewise ends the descent and happens only once, so
                // the window opens once.
                if (pos.y < godMaxPosition.y)
                {
                    godAnimator.SetBool("AnimationChange", false);
                    pos = godMaxPosition;
                    window.SetActive(true);

                }

                god.transform.localPosition = pos;
            }
        }
    }

    public void SetInvokeTrigger(bool trigger)
    {
        invokeTrigger = trigger;
        window.SetActive(false);
    }

    /// <summary>
    /// The fade direction follows from whether alphaCount is below or above the target. For
    /// example, (1, 0.5, 2) waits half a second and then fades in over another half second.
    /// </summary>
    public void OnFadeAnimationTrigger(float alpha,float delay,float speed)
    {
        delayCount = 0;
        delayMax = delay;
        alphaMax = alpha;
        alphaSpeed = speed;
        gRay.enabled = true;
        animationFlag = true;
    }

    void FadeAnimation()
    {
        if (delayCount < delayMax)
        {
            delayCount += Time.deltaTime;
        }
        else
        {
            if (alphaCount < alphaMax)
            {
                alphaCount += alphaSpeed * Time.deltaTime;

                // Finishing a fade-in switches the figure animation and seeds godSpeedPer so
                // GodMove moves on its very next frame.
                if (alphaCount >= alphaMax)
                {
                    alphaCount = alphaMax;
                    gRay.enabled = true;
                    animationFlag = false;
                    godAnimator.SetBool("AnimationChange", true);
                    godSpeedPer += Time.deltaTime;
                }
                canvasGroup.alpha = alphaCount;
            }
            else if (alphaCount > alphaMax)
            {
                alphaCount -= alphaSpeed * Time.deltaTime;

                // Finishing a fade-out resumes play and stops the whole sequence by clearing
                // invokeTrigger.
                if (alphaCount <= alphaMax)
                {
                    callbackResume();
                    alphaCount = alphaMax;
                    animationFlag = false;
                    invokeTrigger = false;
                }
                canvasGroup.alpha = alphaCount;
            }
        }
    }

    /// <summary>
    /// Closes the prompt and shows the reward video; the ad manager reports back through GameOver,
    /// set here, or CloseCallBack, set in Start.
    /// </summary>
    public void AdsPlay()
    {
        WindowClose();
        admob.gameOver = GameOver;
        admob.ShowRewardVideo();
    }

    public void CloseCallBack()
    {
        // Restarting the ramp from one frame's deltaTime makes the rise accelerate from near
        // standstill.
        godSpeedPer = 0;
        godSpeedPer += Time.deltaTime;

        godAnimator.SetBool("AnimationChange", true);
        godMode = true;
    }
    private void GameOver()
    {
        gameOverCallback();
    }

    public void PlayButtonSE()
    {
        BelraLor_Audio.Instance.PlaySE("se01");
    }

    public void WindowClose()
    {
        window.SetActive(false);
    }

    //コールバック関数のセッター
    public void SetCallback(callback resume)
    {
        callbackResume = resume;
    }

    public void SetGameOverCallback(GameOverCallback gameOver)
    {
        gameOverCallback = gameOver;
    }

}
