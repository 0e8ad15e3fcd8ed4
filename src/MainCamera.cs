/*
 * Every frame, sizes the orthographic camera so a 640 by 960 design area always fits on screen,
 * extending the view along whichever axis has spare room, and stores the resulting virtual size,
 * half size and padding in public fields.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour
{

    public static float pixelPerUnit = 100;

    public float virtualWidth;
    public float virtualHeight;
    public float halfWidth;
    public float halfHeight;
    public float padW;
    public float padH;

    private float widthRatio;
    private float heightRatio;

    public float inscribedVirtualWidth = 640;
    public float inscribedVirtualHeight = 960;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

        //スクリーンサイズに合わせて，仮想ビューの大きさを計算
        //インスコープ四角形
        widthRatio = Screen.width / inscribedVirtualWidth;

        heightRatio = Screen.height / inscribedVirtualHeight;

        // On a 1080 by 2340 screen, widthRatio is 1.6875 and heightRatio 2.4375, so the width
        // stays 640 and the height becomes 2340 / 1.6875 ≈ 1386.7.
        if (widthRatio < heightRatio)
        {//幅で長さが決まってしまうケース
            virtualWidth = inscribedVirtualWidth;
            virtualHeight = Screen.height / widthRatio;
        }
        else if (heightRatio < widthRatio)
        {//長さで幅が決まってしまうケース
            virtualWidth = Screen.width / heightRatio;
            virtualHeight = inscribedVirtualHeight;
        }
        else
        {//ぴったり収まる
            virtualWidth = inscribedVirtualWidth;
            virtualHeight = inscribedVirtualHeight;

        }

        //スクリーンサイズに合わせて，カメラのサイズを計算
        //オーソグラフィックカメラの設定
        float cameraSizeV = (virtualHeight / 2) / pixelPerUnit;

        // orthographicSize is half the visible height in world units, so that example gives 1386.7
        // / 2 / 100 ≈ 6.93.
        Camera myCamera = GetComponent<Camera>();
        myCamera.orthographicSize = cameraSizeV;

        halfWidth = virtualWidth / 2;
        halfHeight = virtualHeight / 2;

        //インスクライブ四角形と実際の四角の差
        padW = (virtualWidth - inscribedVirtualWidth) / 2;
        // Padding is half the extra beyond the design area on each side; the example gives padW 0
        // and padH ≈ 213.3.
        padH = (virtualHeight - inscribedVirtualHeight) / 2;
    }

    /// <summary>
    /// Because half minus pad is always half the design size, these truncated origins come out as
    /// -320 and -480 on any screen.
    /// </summary>
    int getOrgX()
    {
        return (int)(-halfWidth + padW);
    }

    int getOrgY()
    {
        return (int)(-halfHeight + padH);
    }

    void OnGUI()
    {
        ShowInfo();
    }

    void ShowInfo()
    {

    }
}
