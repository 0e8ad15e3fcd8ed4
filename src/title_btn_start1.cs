/*
 * Title-screen buttons that move to the game_main or game_collection scene through
 * SceneChangeManager, doing nothing while a fade is running. Start registers the GameObject with
 * GameManager once, and counter only numbers the debug log lines. The remaining helpers read and
 * write the score key in PlayerPrefs.
 */
using UnityEngine;

public class title_btn_start1 : MonoBehaviour{
    
    // Private変数
    //----------------------------------------------------------------
    private int counter=0;

    private bool createFlag = false;
    GameObject goOptionClose;                   // オプションキャンセルボタン
    GameObject goOptionWindow;                  // オプションウィンドウ
    GameObject goTitlebg;
    Sprite spTitlebg;

    /// <summary>
    /// 初期化
    /// </summary>
    void  Start (){
        // createFlag makes any second Start call return before registering again.
        if(createFlag) return;
        createFlag = true;
		
        Debug.Log("title_btn_start1:Start" + counter);
        this.counter++;

        GameManager.Instance.AddUiObjectList(this.gameObject);

        goOptionClose = GameObject.Find("OptionWindowObject/backBlack");
    }

    /// <summary>
    /// 毎フレーム呼出
    /// </summary>
    void Update (){
    }

    /// <summary>
    /// スタートボタン押下
    /// </summary>
    public void OnClickButtonStart (){
        // シーン遷移中の場合処理をしない
        if (SceneChangeManager.Instance.isFade()) { return; }

        Debug.Log("Button Click: " + this.counter);
        this.counter++;
		
		SceneChangeManager.Instance.changeScene("game_main", -1.0f);
    }

    /// <summary>
    /// コレクションボタン押下
    /// </summary>
    public void OnClickButtonCollection()
    {
        // シーン遷移中の場合処理をしない
        if (SceneChangeManager.Instance.isFade()) { return; }

        SceneChangeManager.Instance.changeScene("game_collection", -1.0f);
    }

    /// <summary>
    /// データ削除ボタン押下
    /// </summary>
    public void OnClickButtonDataDelete (){
    }

    private void otherObjectControl (){
        GameObject o = GameObject.Find("title_ui_set_4");
        float x = o.transform.position.x ;
        x++;
        Vector3 pos = o.transform.position;
        pos.Set(x, o.transform.position.y, o.transform.position.z);
    }

    private void saveloadtest() {
        // Reads score with a default of 0, so the first run logs 1.
        int score = PlayerPrefs.GetInt("score", 0);
        score++;
        PlayerPrefs.SetInt("score", score);
        Debug.Log("saveload test: " + score);
    }

    public void UserSave()
    {
        int UserId = 100;
        // Writes to the same score key that saveloadtest increments, overwriting it with 100.
        PlayerPrefs.SetInt("score", UserId);
    }

    public void UserLoad()
    {
        int UserId = PlayerPrefs.GetInt("score", 0);
    }
}
