/*
 * Runs a full-screen colour fade around a scene load as a static state machine. State 1 raises
 * alpha from 0 to 1 over fadeTime, state 2 loads the scene, state 3 lowers alpha back to 0, and 0
 * means idle. OnGUI draws the tinted overlay at the current alpha. changeScene first disables and
 * forgets every registered UI object so no button fires mid-fade.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class SceneChangeManager : MonoBehaviour
{

    public static float fadeTime = 1.0f;
    public static Color fadeColor = Color.black;
    private static SceneChangeManager instance;
    public static SceneChangeManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (SceneChangeManager)FindObjectOfType(typeof(SceneChangeManager));
                if (instance == null)
                {
                    Debug.LogError(typeof(SceneChangeManager) + "is nothing");
                }
            }

            return instance;
        }
    }

    /// <summary>
    /// Reaches 100 pixels past each screen edge, sized once when the component is created.
    /// </summary>
    Rect  m_screenRect = new Rect(-100.0f, -100.0f,
    Screen.width + 200.0f, Screen.height + 200.0f);


    private static string m_sceneName;

    private static float fadeAlpha = 0;        // 画面のalpha値

    private static int fadeState = 0;           // シーン遷移用の状態管理
    private static float fadeNowTimer = 0;


    public void Awake()
    {
        if (this != SceneChangeManager.Instance)
        {
            Destroy(this);
            return;
        }
    }

    /// <summary>
    /// True for the whole sequence, including the fade back in after the load.
    /// </summary>
    public bool isFade()
    {
        return fadeState > 0;
    }

    public void changeScene(string _sceneName,float _time)
    {
        changeScene(_sceneName, _time, Color.black);
    }

    public void changeScene(string _sceneName,float _time,Color _fadecolor)
    {
        DisenableUiAll();
        fadeColor = _fadecolor;
        m_sceneName = _sceneName;
        // A negative time, as the buttons pass, selects the 0.5-second default; zero makes each
        // half end on its first frame.
        if(_time >= 0)
        {
            fadeTime = _time;
        }
        else
        {
            fadeTime = 0.5f;
        }
        
        fadeNowTimer = 0.0f;
        fadeState = 1;                // シーン遷移開始
        fadeAlpha = 0.0f;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        if (fadeState >= 1)
        {              // シーン遷移処理に入っていたら処理をする
            
            // The states are checked in order within one frame, so the frame that reaches full
            // black also loads the scene and begins the fade back.
            if (fadeState == 1)
            {       // だんだん暗くしていく
                // Alpha follows elapsed time linearly; with fadeTime 0.5 it reaches 0.5 once 0.25
                // seconds have accumulated.
                fadeAlpha = Mathf.Lerp(0.0f, 1.0f, fadeNowTimer / fadeTime);
                fadeNowTimer += Time.deltaTime;

                if (fadeNowTimer >= fadeTime)
                {
                    fadeAlpha = 1.0f;
                    fadeState = 2;                   // 状態を次に進める
                }
            }
            if (fadeState == 2)
            {       // シーン遷移
                // fadeAlpha stays 1 here, so the switch happens behind an opaque overlay.
                SceneManager.LoadScene(m_sceneName);
                fadeState = 3;                      // 状態を次に進める
                fadeNowTimer = 0.0f;
            }
            if (fadeState == 3)
            { // 画面を明るくしていく
               fadeAlpha = Mathf.Lerp(1.0f,0.0f, fadeNowTimer/ fadeTime);
               fadeNowTimer += Time.deltaTime;


                if (fadeNowTimer >= fadeTime)
                {
                    fadeState = 0;
                    fadeAlpha = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// Disables the title_btn_start1 and Button components on every registered object, then empties
    /// the list; objects in the new scene register again in their Start.
    /// </summary>
    void DisenableUiAll()
    {
        foreach (GameObject gameObj in GameManager.Instance.GetGameUiObjectList())
        {
            if (gameObj.GetComponent<title_btn_start1>() != null)
            {
                gameObj.GetComponent<title_btn_start1>().enabled = false;
            }

            if (gameObj.GetComponent<Button>() != null)
            {
                gameObj.GetComponent<Button>().enabled = false;
            }
        }

        GameManager.Instance.ClearUiObjectList();
    }
    

    /// <summary>
    /// The static fadeColor has its alpha overwritten each frame, so the colour given to
    /// changeScene sets only the RGB of the tinted white texture.
    /// </summary>
    void OnGUI()
    {
        if (fadeAlpha > 0)
        {

            fadeColor.a = fadeAlpha;
            GUI.color = fadeColor;
            // 画面を暗くする
            GUI.DrawTexture(m_screenRect, Texture2D.whiteTexture);
        }
    }
}
