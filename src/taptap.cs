using UnityEngine;

/// <summary>
/// A game installed through the TapTap client is updated from its TapTap page instead of the APK.
/// </summary>
public class taptap : MonoBehaviour
{
    public string TapTapPackageName = "com.taptap";           //TapTap客户端的包名
    public string GamePageURL = "https://www.taptap.example/app";  //游戏在TapTap上的页面

    public bool Hastaptapornot()
    {
        return Application.installerName == TapTapPackageName;
    }
    public void UpdateGame()
    {
        Application.OpenURL(GamePageURL);
    }
}
