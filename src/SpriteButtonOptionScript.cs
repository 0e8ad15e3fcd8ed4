/*
 * Option button. On Start it registers its GameObject with GameManager, and a click opens the
 * option canvas by setting its Animator's On to 1, unless a scene change is fading.
 */
using UnityEngine;

//--------------------------------------------------
//! SpriteButtonWindowアタッチの固有処理２用
//--------------------------------------------------

public class SpriteButtonOptionScript : MonoBehaviour{

    public GameObject goOptionCanvas;           // オプションキャンバス

    /// <summary>
    /// 初期化
    /// </summary>
    void  Start (){
        GameManager.Instance.AddUiObjectList(this.gameObject);
    }

    /// <summary>
    /// オプションを開く
    /// </summary>
    public void OnClickButton()
    {
        // シーン遷移中の場合処理をしない
        if (SceneChangeManager.Instance.isFade()) { return; }

        Animator _anime = goOptionCanvas.GetComponent<Animator>();
        if (_anime != null)
        {
            _anime.SetInteger("On", 1);
        }
    }
}
