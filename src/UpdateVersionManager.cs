/*
 * Checks for a newer build at Start by fetching a version string from VersionURL and comparing it
 * with Application.version. A newer online version opens NewVersion_UI; an equal or older one, or
 * a failed request, loads Login. The download button uses the taptap component when it reports
 * itself available; otherwise it fetches a link from NewAPK_URL, opens it only if it shares that
 * URL's scheme and host, and quits.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UpdateVersionManager : MonoBehaviour
{
    #region Inspector Fields

    private System.Version curVersion;      //当前程序运行的程序版本

   
    public string VersionURL = "https://www.updates.example/version.txt";  //远程REST服务器VERSION地址
    public string NewAPK_URL = "https://www.updates.example/apk.txt";      //远程REST服务器最新APK url地址
    System.Version onlineVersion;       //获取最新远程服务器上的VERSION
    private string APKURL;              //获取最新版本apkURL
    public GameObject NewVersion_UI;    //若检验有新版本，UI的开启
    public Text Versionresult;          //检验结果如果没有新版本
    taptap tap;
	#endregion
    private void Start()
    {
        tap = GetComponent<taptap>();
        CheckVersion();
    }
    #region Check Version

    public void CheckVersion(UnityAction<bool> onComplate = null)
    {
        StartCoroutine(progress(onComplate));
    }

    IEnumerator progress(UnityAction<bool> onComplate)
    {

        //1.创建请求
        using UnityWebRequest req = UnityWebRequest.Get(VersionURL);
        //2.发送请求
        yield return req.SendWebRequest();
        //3.判断是否有错误
        if (req.isHttpError || req.isNetworkError)
        {
            Debug.LogError(req.error);
            // A failed request does not block play: the game goes straight to Login.
            SceneManager.LoadScene("Login");
            yield break;
        }

        //4.比较版本
        onlineVersion = new System.Version(req.downloadHandler.text);
        curVersion = new System.Version(Application.version);
   
        // Versions compare part by part, e.g. 1.2.0 > 1.1.9; a version with fewer parts is lower,
        // so "1.2" < "1.2.0".
        if (onlineVersion > curVersion)
        {
                Debug.LogFormat("当前版本不是最新版本({0}),请及时更新到最新版本({1})", curVersion, onlineVersion);
                NewVersion_UI.SetActive(true);
          
        }
        else if (onlineVersion <= curVersion)
        {
            Debug.LogFormat("当前版本已经是最新版本({0})", curVersion);
            Versionresult.text = "当前版本已经是最新版本";
            SceneManager.LoadScene("Login");
        }

        Debug.Log("版本检测完成!");
        yield return null;
    }



    #endregion

    #region Donlowd New Version APK

    public void DonlowdNewestVersion()
    {
        NewVersion_Download();
    }
    public void NewVersion_Download(UnityAction<bool> onComplate2 = null)
    {
        // When taptap reports itself available, the update is left to it and no link is fetched.
        if (tap.Hastaptapornot())
        {
            tap.UpdateGame();
            return;
        }
        StartCoroutine(progress2(onComplate2));
    }
    IEnumerator progress2(UnityAction<bool> onComplate2 )

    {

        //1.创建请求
        using UnityWebRequest req = UnityWebRequest.Get(NewAPK_URL);
        //2.发送请求
        yield return req.SendWebRequest();
        //3.判断是否有错误
        if (req.isHttpError || req.isNetworkError)
        {
            Debug.LogError(req.error);
            yield break;
        }

        //4.获取更新链接，只打开更新服务器自己的链接
        APKURL = req.downloadHandler.text;
        System.Uri source = new System.Uri(NewAPK_URL);
        // The link is opened only when it is an absolute URI on the same scheme and host as
        // NewAPK_URL; any other reply leaves the app running.
        if (!string.IsNullOrEmpty(APKURL) && System.Uri.TryCreate(APKURL, System.UriKind.Absolute, out System.Uri link) && link.Scheme == source.Scheme && link.Host == source.Host)
        {
            Application.OpenURL(APKURL);
            Application.Quit();
        }

        yield return null;
    }
    public void Giveup()
    {
        Application.Quit();
    }
    #endregion
}
