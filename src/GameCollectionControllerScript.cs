/*
 * Builds the collection screen. Start sets a language-specific background, shows the best score,
 * creates one icon per egg dish entry in the scroll content, and shows a banner ad. Clicking an
 * icon for an obtained dish calls ActiveEggDishInfo through EggDishIconScript, which fills the
 * info panel and opens it by setting the Animator integer On to 1; CloseEggEidhInfo sets it back
 * to 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameCollectionControllerScript : MonoBehaviour
{
    public GameObject goBackImage;
    public GameObject goBestScoreNum;
    public GameObject goEggDishIcon;
    public GameObject goScrollContent;
    public GameObject goEggInfoCanvas;
    public GameObject goEggInfoEggImage;
    public GameObject goEggInfoName;
    public GameObject goEggInfoInfo;

	void Start ()
    {
        // The file name carries the language suffix from GameDataManager, so each language loads
        // its own background.
        goBackImage.GetComponent<UnityEngine.UI.Image>().sprite = BelraLor_GSystem.createResourceSprite("bg_collection" + GameDataManager.getLangFileStr() + ".png", 1);
        goBackImage.GetComponent<UnityEngine.UI.Image>().SetNativeSize();

        goBestScoreNum.GetComponent<UnityEngine.UI.Text>().text = GameDataManager.gdMaxScore.ToString();


        List<EggDishData> eggDishDataList = EggDishDataSet001.getEggDataList();
        for(int i = 0; i < eggDishDataList.Count; i++)
        {
            addEggIconToScrollView(i);
        }

        AdMobManager.Instance.showBannerView();
    }
	
	void Update ()
    {
	}

    // ADD Egg Icon
    void addEggIconToScrollView(int no)
    {
        // Clones the icon template under the scroll content, leaving the template itself
        // unchanged.
        GameObject goEggDishIcon2 = Instantiate(goEggDishIcon, goScrollContent.transform);

        bool getFlag = GameDataManager.Instance.checkEggGetFlag(no);

        goEggDishIcon2.GetComponent<EggDishIconScript>().dishNo = no;
        goEggDishIcon2.GetComponent<EggDishIconScript>().getFlag = getFlag;

        // Dishes not yet obtained keep the template image and, with getFlag false, ignore clicks.
        if(getFlag)
        {
            goEggDishIcon2.GetComponent<UnityEngine.UI.Image>().sprite = EggDishDataSet001.getSmallEggImageSprite(no);
            goEggDishIcon2.GetComponent<UnityEngine.UI.Image>().SetNativeSize();
        }
        // The clone is activated explicitly, so the template can stay inactive.
        goEggDishIcon2.SetActive(true);
    }

    public void CloseEggEidhInfo()
    {
        Animator anim = goEggInfoCanvas.GetComponent<Animator>();

        if (anim != null)
        {
            anim.SetInteger("On", 0);
        }
    }

    public void ActiveEggDishInfo(int no)
    {
        goEggInfoEggImage.GetComponent<UnityEngine.UI.Image>().sprite = EggDishDataSet001.getBigEggImageSprite(no);
        goEggInfoEggImage.GetComponent<UnityEngine.UI.Image>().SetNativeSize();

        goEggInfoName.GetComponent<UnityEngine.UI.Text>().text = EggDishDataSet001.getEggInfoName(no);
        goEggInfoInfo.GetComponent<UnityEngine.UI.Text>().text = EggDishDataSet001.getEggInfoInfo(no);

        Animator anim = goEggInfoCanvas.GetComponent<Animator>();
        if(anim != null)
        {
            anim.SetInteger("On", 1);
        }
    }

    public void PlayButtonSE()
    {
        BelraLor_Audio.Instance.PlaySE("se01");
    }
}
