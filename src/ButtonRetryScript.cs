/*
 * Registers its GameObject with GameManager's UI list on start and, when clicked, loads the
 * game_main scene unless SceneChangeManager reports a fade in progress.
 */
using UnityEngine;

public class ButtonRetryScript : MonoBehaviour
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

        SceneChangeManager.Instance.changeScene("game_main", -1f);
    }
}
