/*
 * Fills this object's Text with the prompt offering a full-recovery continue for watching an ad,
 * in the language GameDataManager.selectLanguage picks.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardLangChangeScript : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Any value other than 0 or 1 leaves the text as set in the editor.
        switch (GameDataManager.selectLanguage)
        {
            case 0:
                GetComponent<Text>().text = "動画（広告）を最後まで見ると\n" +
                                            "全回復した状態でゲームを\n" +
                                            "続けることができます\n\n" +
                                            "動画を見ますか？";
                break;
            case 1:
                GetComponent<Text>().text = "將廣告影片看完的話\n" +
                                            "就能回復成無損狀態\n" +
                                            "繼續遊戲\n\n" +
                                            "是否要觀賞廣告影片?";
                break;
        }
    }
}
