/*
 * On start, sets this object's SpriteRenderer or Image sprite and Text string to the entry at
 * GameDataManager.selectLanguage, so each list needs one item per language: index 0 Japanese, then
 * 1 Traditional Chinese.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LangAutoChangeScript : MonoBehaviour
{
    public List<Sprite> sprite = new List<Sprite>();
    public List<string> text = new List<string>();
    // Start is called before the first frame update
    void Start()
    {
        if (GetComponent<SpriteRenderer>())
        {
            GetComponent<SpriteRenderer>().sprite = sprite[GameDataManager.selectLanguage];
        }
        if (GetComponent<Image>())
        {
            GetComponent<Image>().sprite = sprite[GameDataManager.selectLanguage];
        }
        if (GetComponent<Text>())
        {
            GetComponent<Text>().text = text[GameDataManager.selectLanguage];
        }
    }
}
