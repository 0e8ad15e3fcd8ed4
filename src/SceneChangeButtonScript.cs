/*
 * Registers its object so fades can disable it, and on click fades to nextSecneName with the
 * 0.5-second default, ignoring clicks while a fade runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneChangeButtonScript : MonoBehaviour
{
    
    //ボタン押下でシーンを切り替える
    public string nextSecneName;

    // Start is called before the first frame update
    void Start()
    {
        GameManager.Instance.AddUiObjectList(this.gameObject);
    }

    public void OnClickButton()
    {
        if (SceneChangeManager.Instance.isFade())
        {
            return;
        }

        SceneChangeManager.Instance.changeScene(nextSecneName,-1.0f);
    }
}
