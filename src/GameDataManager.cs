/*
 * Holds the current and best score, the chosen language and 100 int flags in static fields, and
 * saves or loads them as one file whose buffer passes through GameManager's BelraLor_GSystem. Awake
 * picks Traditional Chinese for Chinese system languages and Japanese otherwise. Start runs Init
 * once per run, which clears the data, loads the file and applies the stored audio volumes.
 * SetGameScore clamps a finished score and saves only when it beats the best.
 */
using UnityEngine;

public class GameDataManager : SingletonMonoBehaviour<GameDataManager>
{
    //ゲームに関するデータ
    public static int DEF_SCORE_MAX = 99999;
    public static int DEF_EVENT_SELECT_SAVE_MAX = 100;
    public static int gdMaxScore = 0;
    public static int gdNowScore = 0;
    public static bool gdMaxScoreUpdateFlag = false;
    public static int selectLanguage = 0;
    private static string[] langFileStr = {"",//日本語版
                                                   "_cn"//中国語繁体
                                                    };
    /// <summary>
    /// Flag storage handed to gSys; the egg helpers add 100 to their number before passing it on,
    /// and all 100 ints are written to the save.
    /// </summary>
    private static int[] ef = new int[DEF_EVENT_SELECT_SAVE_MAX];

    //ゲーム情報がすべてロードされたかのフラグ
    static bool InitEndFlag = false;

    public bool checkEggGetFlag(int no)
    {
        return GameManager.Instance.gSys.checkFlag(ef, 100 + no);
    }

    public bool onEggGetFlag(int no)
    {
        return GameManager.Instance.gSys.flagOn(ef, 100 + no);
    }

    public bool offEggGetFlag(int no)
    {
        return GameManager.Instance.gSys.flagOFF(ef, 100 + no);
    }

    public void SetGameScore(int _score)
    {
        // gdMaxScore is then set from the raw _score, but Save clamps it again before writing.
        gdNowScore = checkMaxScore(_score);
        //最高記録の更新
        if (gdNowScore > gdMaxScore)
        {
            gdMaxScore = _score;
            gdMaxScoreUpdateFlag = true;
            Save();
        }
        else
        {
            gdMaxScoreUpdateFlag = false;
        }
    }

    /// <summary>
    /// Negative scores and scores of 9,999,900 or more become 0, and anything from 99,999 up to
    /// that limit is capped at 99,999. For example, 150000 returns 99999 and 10000000 returns 0.
    /// </summary>
    public int checkMaxScore(int _score)
    {
        //マイナススコアの無効化
        if (_score < 0)
        {
            _score = 0;
        }

        //スコアの上限
        if (_score >= DEF_SCORE_MAX * 100)
        {
            _score = 0;
        }
        if (_score >= DEF_SCORE_MAX)
        {
            _score = DEF_SCORE_MAX;
        }

        return _score;
    }

    public void InitDatas()
    {
        gdNowScore = 0;
        gdMaxScore = 0;
        gdMaxScoreUpdateFlag = false;

        //ゲーム内で必要なデータ
        for (int i = 0; i < ef.Length; i++)
        {
            ef[i] = 0;
        }
    }

    public void Save()
    {
        MakeSaveData(true);
    }

    public void Load()
    {
        MakeSaveData(false);
    }


    /// <summary>
    /// セーブファイルに使う文字列から言語の変更用string取得
    /// 文字列の取得は
    /// GameDataManager.getLangFileStr()
    /// で取得できます
    /// </summary>
    public static string getLangFileStr()
    {
        return langFileStr[selectLanguage];
    }

    /// <summary>
    /// One routine serves both directions so the layout stays identical. In the 8192-byte buffer
    /// the best score sits at offset 0 and the 100 flags follow at 4-byte steps from offset 4, so
    /// 404 bytes are used.
    /// </summary>
    private void MakeSaveData(bool saveFlag)
    {
        BelraLor_GSystem gsys = GameManager.Instance.gSys;

        byte[] rdata = new byte[8192];
        int l, idx;
        idx = 0;
        //読み込み時ファイルが見つからない場合は保存モードに移行する。
        string fn = "savedata";

        if (!saveFlag)
        {
            
            if (gsys.CheckDataFile(fn + "a"))
            {

                gsys.LoadDataFile(fn + "a", rdata, false);

                rdata = gsys.bytesToAESEncodeBytes(rdata, false);

            }
            else
            {
                // On a first run Init has just zeroed everything, so the new file holds a zero
                // score and cleared flags.
                saveFlag = true;
            }

        }



        // Clamped before writing and again after reading, so the score always ends within 0 to
        // 99999.
        gdMaxScore = checkMaxScore(gdMaxScore);
        //MaxScore
        l = 4;
        if (saveFlag) gsys.ConnectWrite(gdMaxScore, rdata, idx, l);
        else gdMaxScore = gsys.ConnectRead(rdata, idx, l);
        idx += l;


        gdMaxScore = checkMaxScore(gdMaxScore);

        //イベント用セレクトデータ宣言
        l = 4;
        for (int i = 0; i < DEF_EVENT_SELECT_SAVE_MAX; i++)
        {
            if (saveFlag)
                gsys.ConnectWrite(ef[i], rdata, idx, l);
            else
                ef[i] = gsys.ConnectRead(rdata, idx, l);
            idx += l;

        }


        // Only the save path processes the buffer with true and writes it; a load leaves the file
        // untouched.
        if (saveFlag)
        {
            rdata = gsys.bytesToAESEncodeBytes(rdata, true);
            gsys.SaveDataFile(fn + "a", rdata);

        }
    }


    public void Awake()
    {
        // Any extra GameDataManager beyond the one Instance finds destroys its own component.
        if (this != GameDataManager.Instance)
        {
            Destroy(this);
            return;
        }
        selectLanguage = 0;

        // Both Traditional and generic Chinese select index 1, the _cn resources; every other
        // system language keeps 0.
        if(Application.systemLanguage == SystemLanguage.ChineseTraditional || Application.systemLanguage == SystemLanguage.Chinese)
        {
            selectLanguage = 1;
        }
    }

    // ゲーム情報がすべてロードされてなかったら、データを初期化します。
    private void Init()
    {
        // InitEndFlag is static, so the data is loaded only once per run, even after scene
        // reloads.
        if (!InitEndFlag)
        {
            InitEndFlag = true;
            InitDatas();
            Load();
            // Volumes default to 100 when no PlayerPrefs entry exists.
            BelraLor_Audio.Instance.SetBGMVolume(PlayerPrefs.GetInt("BgmVolume", 100));
            BelraLor_Audio.Instance.SetSEVolume(PlayerPrefs.GetInt("SeVolume", 100));
        }
    }

    // Use this for initialization
    private void Start()
    {
        Init();
    }
}
