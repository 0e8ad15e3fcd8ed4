using UnityEngine;
using UnityEngine.UI;


namespace SocialConnector
{
    public class ShareControl : MonoBehaviour
    {

        public string AndroidUrl; //Googleプレイストアのアプリへのリンク
        public string iOSUrl; //Appleストアのアプリへのリンク
        public string hashTag; //Twitterのハッシュタグ

        bool imageCaptureFlag;
        string cacheFileName = "shareImage.png";
        string cacheImagePath
        {
            get
            {
                return Application.persistentDataPath + "/" + cacheFileName;
            }
        }

        public void CaptureScreenshot()
        {
            Application.CaptureScreenshot(cacheFileName);
            imageCaptureFlag = true;
        }

        public void Share(string text, string imagePath)
        {
            if (hashTag != null && hashTag!= string.Empty)
            {
                text += " #" + hashTag;
            }

            string url = null;
            #if UNITY_ANDROID
            url = AndroidUrl;
            #elif UNITY_IOS
            url = iOSUrl;
            #endif			

            string loadImagePath = imagePath;
            if (imageCaptureFlag && imagePath == null)
            {
                loadImagePath = cacheImagePath;
            }
            SocialConnector.Share(text, url, loadImagePath);
        }
    }
}
