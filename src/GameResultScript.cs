using UnityEngine;
using UnityEngine.UI;
using SocialConnector;

public class GameResultScript : MonoBehaviour
{
    GameObject goScore;
    public GameObject goStarBadge;
    public GameObject goBackImage;
    public GameObject goTextEggDishName;
    public GameObject goShareControl;

    int shareType;
    bool shareFlag;
    int shareState;

    void Start()
    {
        Application.targetFrameRate = 30;
        Time.timeScale = 1.0f;

        goScore = GameObject.Find("Canvas/ScoreText");
        goScore.GetComponent<Text>().text = GameDataManager.gdNowScore + "";

        bool saveFlag = false;
        if(GameDataManager.gdMaxScoreUpdateFlag)
        {
            GameObject.Find("NewRecord").GetComponent<SpriteRenderer>().enabled =true;
            saveFlag = true;
        }
        else
        {
            GameObject.Find("NewRecord").GetComponent<SpriteRenderer>().enabled =false;

        }

        EggDishData edd = EggDishDataSet001.getDataFromScore(GameDataManager.gdNowScore);
        GameObject fitm = GameObject.Find("foodImage");
        fitm.GetComponent<SpriteRenderer>().sprite = EggDishDataSet001.getBigEggSprite(edd.ID);

        {
            if (GameDataManager.Instance.checkEggGetFlag(edd.ID) == false)
            {
                goStarBadge.SetActive(true);
                GameDataManager.Instance.onEggGetFlag(edd.ID);
                saveFlag = true;
            }
        }
        if(saveFlag == true)
        {
            GameDataManager.Instance.Save();
        }

        // 食べ物名
        goTextEggDishName.GetComponent<Text>().text = edd.Name;

        goBackImage.GetComponent<Image>().sprite = BelraLor_GSystem.createResourceSprite("backImageResult" + GameDataManager.getLangFileStr() + ".png", 1);
        goBackImage.GetComponent<Image>().SetNativeSize();

        AdMobManager.Instance.showBannerView();
    }

    void Update()
    {
       if(shareFlag && ShareProc())
        {
            shareFlag = false;
        }
    }

    public void PlayButtonSE()
    {
        BelraLor_Audio.Instance.PlaySE("se01");
    }

    public void Share(int type)
    {
        shareType = type;
        shareFlag = true;
            shareState = 0;
    }

    public bool ShareProc() {
        if(goShareControl == null) {
            return true;
        }
        if(shareState == 0) {
            #if UNITY_IOS || UNITY_ANDROID || UNITY_TIZEN
            AdMobManager.Instance.hideBannerView();
			#endif
            goShareControl.GetComponent<ShareControl>().CaptureScreenshot();
            shareState++;
            return false;
        }
        string[][] hashTab = {
            new string[] {"なるものか", "回成功！"},
            new string[] {"不讓你吃咧", "次防禦成功了！"},
        };
        if(shareState == 1) {
            goShareControl.GetComponent<ShareControl>().hashTag = hashTab[GameDataManager.selectLanguage][0];
            if(shareType == 0) {
                goShareControl.GetComponent<ShareControl>().Share("" + GameDataManager.gdNowScore + hashTab[GameDataManager.selectLanguage][1], null);
            }else{
                goShareControl.GetComponent<ShareControl>().Share("" + GameDataManager.gdNowScore + hashTab[GameDataManager.selectLanguage][1], Application.persistentDataPath + "/" + "tamagolastss.png");
            }
            shareState++;
            return false;
        }

        #if UNITY_IOS || UNITY_ANDROID || UNITY_TIZEN
        AdMobManager.Instance.showBannerView();
		#endif
        return true;
    }
}
