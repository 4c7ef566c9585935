/*
 * Drives the login screen: it restores the saved name, character, weapon and custom painting from
 * PlayerPrefs, lets the player cycle through character and weapon choices, and publishes each
 * choice as a Photon player custom property. Connect either reuses the saved name or validates the
 * typed one, saves the choices, and then connects to Photon or, if already connected, opens the
 * selection panel directly; OnConnectedToMaster opens it otherwise. Notices and the disconnect
 * warning stay up until Update has counted NoticeCount from zero to 70 frames. Players without a
 * saved name are flagged so the selection panel also shows needjiaoxue.
 */
using Photon.Pun;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Photon.Realtime;
using ExitGames.Client.Photon;
using System.IO;

public class NetworkManager : MonoBehaviourPunCallbacks
{
    public InputField Textname;
    public GameObject Notice;//提示未输入名字
    public GameObject Notice2;//提示名字不符合规范
    public GameObject Internetwarning;
    public GameObject loading;
    public Text placeholder;
    public GameObject Login;
    public GameObject login_characters;
    public GameObject Login_Background;
    public GameObject SlectionPannel;//登录主界面

    public GameObject officecharacter; //官方人物系列
    public GameObject customcharacter;//用户自定义系列
    public bool UseCustomCharacter;
    public string SelectCumstomCharacterName="";//查找名字
    public LoadAllPic load;

    public RawImage customrawimage;//人物头像

    /// <summary>
    /// Starts at 70, so no notice is timed at first; setting it to 0 keeps a notice up for 70
    /// frames, so the time on screen depends on frame rate.
    /// </summary>
    int NoticeCount = 70;
    [SerializeField]
    private List<GameObject> sprites = new List<GameObject>();
    [SerializeField]
    private List<GameObject> weapons = new List<GameObject>();

    /// <summary>
    /// True only when the name came from PlayerPrefs and has not been edited since; Connect then
    /// reuses playername instead of checking Textname.
    /// </summary>
    bool hasname;

    public GameObject Sprites_Parent;
    public GameObject Weapon_Parent;
    /// <summary>
    /// Index into sprites, published as XingxiangID and saved as Xingxiang; totalids is the count
    /// of sprites.
    /// </summary>
    int ID;
    int totalids;
    /// <summary>
    /// Index into weapons, published as WeaponID; totalweaponids is the count of weapons.
    /// </summary>
    int Weapon_ID;
    int totalweaponids;
    bool join;
    string playername;

    public Text Version;
    
    public bool isnewfplayerornot;
    public GameObject needjiaoxue;//满足显示这个东西的条件
    private void Awake() {
        GameAnalyticsSDK.GameAnalytics.Initialize();
    }
    private void Start()
    {
        // System.Version requires Application.version to be a dotted numeric string, or this line
        // throws.
        Version.text = new System.Version(Application.version).ToString();
        // Children are taken in hierarchy order, so a child's position is the ID stored in
        // PlayerPrefs and in the player properties.
        for (int i = 0; i < Sprites_Parent.transform.childCount; i++)
        {
            sprites.Add(Sprites_Parent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < Weapon_Parent.transform.childCount; i++)
        {
            weapons.Add(Weapon_Parent.transform.GetChild(i).gameObject);
        }
        if (PlayerPrefs.HasKey("Name") && !string.IsNullOrEmpty(PlayerPrefs.GetString("Name"))) //已经输入过名字
        {
            playername = PlayerPrefs.GetString("Name");
            Textname.text = playername;
            ID = PlayerPrefs.GetInt("Xingxiang");
            // Child 0 is hidden and the saved index shown; when the saved ID is 0, the next call
            // turns child 0 back on.
            sprites[0].SetActive(false);
            sprites[ID].SetActive(true);
            Weapon_ID = PlayerPrefs.GetInt("Weapon");
            weapons[0].SetActive(false);
            weapons[Weapon_ID].SetActive(true);
            SelectCumstomCharacterName = PlayerPrefs.GetString("ZiDingyi");
            // A non-empty saved name means a custom painting was chosen earlier.
            if(!(SelectCumstomCharacterName.Equals(string.Empty) || SelectCumstomCharacterName == ""))//如果此前选择过自定义画作
            {
                // If the painting file is gone from persistentDataPath, the saved name is cleared
                // and the official characters are shown instead.
                if (Checkifcustompicexsit(SelectCumstomCharacterName))
                {
                    UseCustomCharacter = true;
                    // backtologin reads UseCustomCharacter, so the flag is set before it is
                    // called.
                    backtologin();
                    loadcustomcharacterfromsaving();
                }
                else//如果不存在
                {
                    UseCustomCharacter = false;
                    backtologin();
                    SelectCumstomCharacterName = "";
                }
            }
            hasname = true;
        }
        else
        {
            placeholder.text = "输入名字..";
            isnewfplayerornot = true;//新玩家触发条件2 输入名字
            maidian.GameDataAcquires("NewWanjia");
        }
        // Runs for new and returning players alike; for a new player, ID 0, weapon 0 and an empty
        // custom name are published.
        ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
        hash.Add("XingxiangID", ID);
        PhotonNetwork.SetPlayerCustomProperties(hash);
        // These counts are set only here, and left, right, left2 and right2 wrap around them.
        totalids = sprites.Count;
        ExitGames.Client.Photon.Hashtable hash2 = new ExitGames.Client.Photon.Hashtable();
        hash2.Add("WeaponID", Weapon_ID);
        PhotonNetwork.SetPlayerCustomProperties(hash2);
        totalweaponids = weapons.Count;
        ExitGames.Client.Photon.Hashtable hash3 = new ExitGames.Client.Photon.Hashtable();
        hash3.Add("ZiDingyiID", SelectCumstomCharacterName);
        PhotonNetwork.SetPlayerCustomProperties(hash3);
    }
    public void Connect()
    {
        if (hasname)
        {
            PhotonNetwork.NickName = playername;
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            // Republished because SelectCumstomCharacter or ClearCumstomCharacter may have changed
            // the name since Start.
            hash.Add("ZiDingyiID", SelectCumstomCharacterName);
            PhotonNetwork.SetPlayerCustomProperties(hash);
            PlayerPrefs.SetInt("Xingxiang", ID);
            PlayerPrefs.SetInt("Weapon", Weapon_ID);
            PlayerPrefs.SetString("ZiDingyi", SelectCumstomCharacterName);
            join = true;
            // When already connected, OnConnectedToMaster will not fire again, so the lobby is
            // opened directly.
            if (!PhotonNetwork.IsConnected)
            {
                PhotonNetwork.OfflineMode = false;
                PhotonNetwork.ConnectUsingSettings();
            }
            else
            {
                GotoLobby(); 
            }               
        }
        else
        {
            // An empty name shows Notice and restarts the 70-frame countdown only if Notice is not
            // already up, then stops.
            if (string.IsNullOrEmpty(Textname.text))
            {
                if (!Notice.activeSelf)
                {
                    Notice.SetActive(true);
                    NoticeCount = 0;               
                }
                return;
            }
            // Names longer than 8 characters are refused the same way, with Notice2.
            if(Textname.text.Length>8)
            {
                if (!Notice2.activeSelf)
                {
                    Notice2.SetActive(true);
                    NoticeCount = 0;
                }
                return;
            }
            PhotonNetwork.NickName = Textname.text;
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            hash.Add("ZiDingyiID", SelectCumstomCharacterName);
            PhotonNetwork.SetPlayerCustomProperties(hash);
            // The name is stored only after both checks pass.
            PlayerPrefs.SetString("Name", Textname.text);
            PlayerPrefs.SetInt("Xingxiang", ID);
            PlayerPrefs.SetInt("Weapon", Weapon_ID);
            PlayerPrefs.SetString("ZiDingyi", SelectCumstomCharacterName);
            join = true;
            if (!PhotonNetwork.IsConnected)
            {
                PhotonNetwork.OfflineMode = false;
                PhotonNetwork.ConnectUsingSettings();
            }
            else
            {
                GotoLobby();
            }
        }
    }
    public void OnNameChanged()
    {
        // Any edit to the input makes Connect validate the new text instead of reusing playername.
        hasname = false;
    }
    public void clearplacehoder()
    {
        placeholder.text = "";
    }
    public void left()
    {
        // Wraps around: with 5 characters, ID 0 becomes -1 + 5 = 4.
        ID = (ID - 1 < 0) ? ID - 1 + totalids : ID - 1;
        ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
        hash.Add("XingxiangID", ID);
        PhotonNetwork.SetPlayerCustomProperties(hash);
        // Shows only the selected child and hides the rest.
        for (int i = 0; i < totalids; i++)
        {
            if(i==ID)
            {
                sprites[i].SetActive(true);
            }else
            {
                sprites[i].SetActive(false);
            }
        }
    }
    public void right()
    {
        // With 5 characters, ID 4 becomes 4 + 1 - 5 = 0.
        ID = (ID + 1 >= totalids) ? ID + 1 - totalids : ID + 1;
        ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
        hash.Add("XingxiangID", ID);
        PhotonNetwork.SetPlayerCustomProperties(hash);
        for (int i = 0; i < totalids; i++)
        {
            if (i == ID)
            {
                sprites[i].SetActive(true);
            }
            else
            {
                sprites[i].SetActive(false);
            }
        }
    }
    public void left2()
    {
        // Same wrap as left, for weapons: with 3 weapons, 0 becomes 2.
        Weapon_ID = (Weapon_ID - 1 < 0) ? Weapon_ID - 1 + totalweaponids : Weapon_ID - 1;
        ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
        hash.Add("WeaponID", Weapon_ID);
        PhotonNetwork.SetPlayerCustomProperties(hash);
        for (int i = 0; i < totalweaponids; i++)
        {
            if (i == Weapon_ID)
            {
                weapons[i].SetActive(true);
            }
            else
            {
                weapons[i].SetActive(false);
            }
        }
    }
    public void right2()
    {
        // With 3 weapons, 2 becomes 0.
        Weapon_ID = (Weapon_ID + 1 >= totalweaponids) ? Weapon_ID + 1 - totalweaponids : Weapon_ID + 1;
        ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
        hash.Add("WeaponID", Weapon_ID);
        PhotonNetwork.SetPlayerCustomProperties(hash);
        for (int i = 0; i < totalweaponids; i++)
        {
            if (i == Weapon_ID)
            {
                weapons[i].SetActive(true);
            }
            else
            {
                weapons[i].SetActive(false);
            }
        }
    }
    void Update()
    {
        // Counts up one per frame until 70, then stays there.
        if(NoticeCount<70)
        {
            NoticeCount++;
        }
        // At 70, all three notices are hidden, whichever of them reset the counter.
        if(NoticeCount >= 70)
        {
            if (Notice.activeSelf)
            {
                Notice.SetActive(false);
            }
            if (Notice2.activeSelf)
            {
                Notice2.SetActive(false);
            }
            if (Internetwarning.activeSelf)
            {
                Internetwarning.SetActive(false);
            }
        }
    }
    public override void OnConnectedToMaster()
    {
        // Runs once the ConnectUsingSettings call started in Connect reaches the master server.
        GotoLobby();
    }
    public void GotoLobby()
    {
        Login.SetActive(false);
        login_characters.SetActive(false);
        Login_Background.SetActive(false);
        if(!SlectionPannel.activeSelf )
        {
            SlectionPannel.SetActive(true);
        }
        // needjiaoxue appears only while the player is flagged as new, until notnewanymore clears
        // the flag.
        if (SlectionPannel.activeSelf&&isnewfplayerornot)  {needjiaoxue.SetActive(true);}
        
        // Keeps the connection alive for 10 seconds while the app is in the background.
        PhotonNetwork.KeepAliveInBackground = 10;
    }
    public override void OnDisconnected(DisconnectCause cause)
    {
        PhotonNetwork.Disconnect();
        // The warning shares the 70-frame counter with the name notices.
        Internetwarning.SetActive(true);
        NoticeCount = 0;
    }
    public void Paint()
    {
        // The scene is loaded by name, so Paint must be in the build's scene list.
        SceneManager.LoadScene("Paint");
    }

    public void SelectCumstomCharacter(Text name)//选择人物
    {
        // Only records the choice; it reaches PlayerPrefs and the player properties when Connect
        // runs.
        UseCustomCharacter = true;
        SelectCumstomCharacterName = name.text;
        print("selectcustomcharactername已经变成了" + SelectCumstomCharacterName);
    }
        public void ClearCumstomCharacter()//清除名字
    {
        UseCustomCharacter = false;
        // An empty name is what Start reads back as no custom painting.
        SelectCumstomCharacterName = "";
    }
    public void backtologin()
    {
        Login.SetActive(true);
        login_characters.SetActive(true);
        Login_Background.SetActive(true);
        // Exactly one of the two character groups is visible, chosen by UseCustomCharacter.
        if(UseCustomCharacter)
        {
            officecharacter.SetActive(false);
            customcharacter.SetActive(true);
        }else{
            officecharacter.SetActive(true);
            customcharacter.SetActive(false);
        }
    }
    bool Checkifcustompicexsit(string picname)//检查本地是否存在picname这张图片,一般只从自定义人物保存记录里面获取名字，应该不会出现不存在的情况
    {
        bool existornot = false;
        // Each returned path is compared as a string with this same prefix plus picname, so
        // picname must match the file name exactly, extension and case included.
        string[] Filepathname = Directory.GetFiles( Application.persistentDataPath +"/");
        string pathname = Application.persistentDataPath + "/";
        for (int i = 0; i < Filepathname.Length; i++)
        {
            if(Filepathname[i] == pathname + picname)
            {
                existornot = true;
                break;
            }
        }
        return existornot;
    }
    void loadcustomcharacterfromsaving()
    {
        // The returned texture becomes the avatar shown on customrawimage.
        Texture2D customchar = load.loadtopaintformobile(SelectCumstomCharacterName);
        customrawimage.texture = customchar;
    }
    public void Qqun()
    {
         Application.OpenURL("https://community.example/join");  
    }
    public void notnewanymore()
    {
        // Clearing the flag stops GotoLobby from showing needjiaoxue again.
        isnewfplayerornot = false;
    }
}
