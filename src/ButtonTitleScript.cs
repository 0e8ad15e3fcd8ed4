/*
 * Registers its GameObject with GameManager's UI list on start and, when clicked, loads the
 * game_title scene unless SceneChangeManager reports a fade in progress.
 */
using UnityEngine;

public class ButtonTitleScript : MonoBehaviour
{
	void Start ()
    {
        GameManager.Instance.AddUiObjectList(this.gameObject);
    }

    public void OnClick()
    {
        if (SceneChangeManager.Instance.isFade())
        {
            return;
        }

        SceneChangeManager.Instance.changeScene("game_title", -1f);
    }
}
