/*
 * Drives the in-room UI of a Photon level. Awake shows the version, the room name and the best
 * time stored in PlayerPrefs under the scene name, spawns the local character chosen by the
 * "XingxiangID" custom property, and points chat at a channel named after the room. Button
 * handlers forward input to FirstPlayer and SecondPlayer or swap control layouts, and Reborned
 * clears the Time_Caculate counters and restores whichever character is active. Each frame the
 * player count is refreshed and the chat text fades unless the dialog is open. The player list is
 * rebuilt on open, join and leave, and block state is tracked by nickname in BlockPlayerNames.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIManager : MonoBehaviourPunCallbacks, IInRoomCallbacks
{
    #region Inspector Fields
    /// <summary>
    /// Prefabs indexed by the XingxiangID property; only the chosen prefab's name reaches
    /// PhotonNetwork.Instantiate, so each one has to be loadable under that name.
    /// </summary>
    [SerializeField]
    GameObject[] character;
    public PlayerController FirstPlayer;            //玩家角色userone
    public PlayerController SecondPlayer;           //玩家角色usertwo
    public GameObject StartPoint;
    public GameObject Blackboard;                   //记数牌片
    public GameObject chupingmoshi;
    public GameObject circlegou;
    public GameObject gensuimoshi;
    public GameObject Left_Button;
    public GameObject Right_Button;
    public GameObject Jump_Button;
    public GameObject Hammer_Button;
    public GameObject Switch_Button;
    public GameObject Circle_Button;
    public GameObject guanchamoshi;
    public GameObject guanbifenshen;
    public GameObject dakaifenshen;
    public GameObject Emoji;
    public Text ping;
    public Text roomname;
    public Text playeramount;
    public GameObject ChatParent;
    public GameObject Chat_toHide1;       //聊天室显示调整
    public GameObject Chat_toHide2;       //聊天室显示调整
    public GameObject Chat_toHide3;       //聊天室显示调整

    /// <summary>
    /// Frame countdown for the chat fade: while it is above zero and the dialog is closed, the text
    /// stays opaque and the count drops by one per frame.
    /// </summary>
    public int transparency; //聊天框的透明度
    private bool dialogshow;
    public bool CircleGou = true;
    public bool Camera_Follow = true;
    #endregion
    public List<PlayerController> AllPlayers = new List<PlayerController>();
    private int Kickplayer_ID = -1;
    public InputField KickInput;
    public ChatGui Chat_Manager;
    public string My_Chat = "";
    public bool Isaid;
    
    #region MonoBehaviour CallBacks

    /// <summary>
    /// Time_Caculate on this same GameObject, fetched in Awake; Reborned and the best-time display
    /// both depend on it.
    /// </summary>
    Time_Caculate mybestime;
    public GameObject UI_For_Scuccess; //游戏结束的时候调用
    public Text Version;


    private void Awake()
    {
        // The System.Version constructor throws if Application.version is not in numeric dotted
        // form.
        Version.text = new System.Version(Application.version).ToString();
     
        GetComponentInParent<Canvas>().worldCamera = Camera.main;
        // PhotonNetwork.CurrentRoom is dereferenced here, so this scene has to be loaded while
        // already in a room.
        roomname.text = "房间名: " + PhotonNetwork.CurrentRoom.Name;
        // The best time is stored as total seconds under the scene name; GetInt gives 0 for a
        // missing key, which is why HasKey decides between the time and the placeholder.
        var myscore = PlayerPrefs.GetInt(SceneManager.GetActiveScene().name);
        mybestime = GetComponent<Time_Caculate>();
        if (PlayerPrefs.HasKey(SceneManager.GetActiveScene().name))
        {
            // Example: 3723 seconds gives 3723 / 3600 = 1, 3723 % 3600 / 60 = 2 and 3723 % 60 = 3,
            // shown as 1:2:3.
            mybestime.BestHour.text = (myscore / 3600).ToString() + ":";
            mybestime.BestMinute.text= (myscore % 3600 / 60).ToString() + ":";
            mybestime.BestSecond.text = (myscore % 3600 % 60).ToString();
        }
        else
        {
            mybestime.BestHour.text = "暂无成绩";
            // With minute and second blank, the placeholder is moved so it sits alone in the row.
            mybestime.BestHour.GetComponent<RectTransform>().anchoredPosition = new Vector2(157, 0);
            mybestime.BestMinute.text = "";
            mybestime.BestSecond.text = "";
        }
        // The character is spawned only if the property exists; the cast requires the stored value
        // to be a boxed int.
        if (PhotonNetwork.LocalPlayer.CustomProperties.TryGetValue("XingxiangID", out object XingxiangID))
        {
            PhotonNetwork.Instantiate(character[(int)XingxiangID].name, StartPoint.transform.position, Quaternion.identity, 0);
        }
        Chat_Manager.UserName = PhotonNetwork.LocalPlayer.NickName;
        // Replaces the first configured channel, so ChannelsToJoinOnConnect needs at least one
        // element.
        Chat_Manager.ChannelsToJoinOnConnect[0] = PhotonNetwork.CurrentRoom.Name;
    }

    void Update()
    {
        if (PhotonNetwork.InRoom)
        {
            playeramount.text = "玩家数: " + PhotonNetwork.CurrentRoom.PlayerCount + " / " + PhotonNetwork.CurrentRoom.MaxPlayers;
        }
        // Isaid latches true on the first frame My_Chat holds text; nothing in this class clears
        // it again.
        if (My_Chat != "" && !string.IsNullOrEmpty(My_Chat) && !Isaid)
        {
            Isaid = true;
        }
        if (!dialogshow)
        {

            // While the countdown runs, the text is held at opaque green and the frame ends here;
            // when it reaches zero the text is set once to alpha 0, and the inequality check stops
            // it being rewritten every frame.
            if (transparency > 0)
            {
                if (Chat_Manager.CurrentChannelText.color != new Color32(0, 255, 0, 255))
                {
                    Chat_Manager.CurrentChannelText.color = new Color32(0, 255, 0, 255);
                }
                transparency -= 1;
                    return;
            }
            else
            {
                if (Chat_Manager.CurrentChannelText.color != new Color32(0, 200, 0, 0))
                {
                    Chat_Manager.CurrentChannelText.color = new Color32(0, 200, 0, 0);
                    return;
                }
            }


        }
        else if (dialogshow)
        {
            // With the dialog open the text is always kept opaque and the countdown is left
            // untouched.
            if (Chat_Manager.CurrentChannelText.color != new Color32(0, 255, 0, 255))
            {
                Chat_Manager.CurrentChannelText.color = new Color32(0, 255, 0, 255);
            }
        }

    }

    #endregion
    #region Private Methods
    /// <summary>
    ///死亡角色恢复
    /// </summary>
    public void Reborned()
    {
        // The time count restarts from zero on every respawn.
        mybestime.hasarrived = false;
        mybestime.hour = 0;
        mybestime.minute = 0;
        mybestime.second = 0;
        mybestime.timer = 0;
        // Only one character is reset: FirstPlayer when it is active, otherwise SecondPlayer; the
        // else branch repeats the same steps for SecondPlayer.
        if (FirstPlayer.Is_Actived)
        {
            if (FirstPlayer.Fire.gameObject.activeSelf)
            {
                FirstPlayer.Be_Off_Fire();
            }
            // Coroutines are stopped before the electric or ice state is undone; the ice undo goes
            // out as an RPC to every client.
            if (FirstPlayer.My_Character == Player_Status.Elec)
            {
                FirstPlayer.StopAllCoroutines();
                FirstPlayer.ElectriOff();
            }
            else if (FirstPlayer.My_Character == Player_Status.Ice)
            {
                FirstPlayer.StopAllCoroutines();
                FirstPlayer.photonView.RPC("IceOffforallRPC", RpcTarget.All);
            }
            // Coming back from the out-of-game state restores the movement buttons, hides the
            // success panel and sets gravityScale back to 4.
            if (FirstPlayer.Out_Game == true)
            {
                if (!Left_Button.activeSelf)
                {
                    Left_Button.SetActive(true);
                }
                if (!Right_Button.activeSelf)
                {
                    Right_Button.SetActive(true);
                }
                if(UI_For_Scuccess.activeSelf)
                {
                    UI_For_Scuccess.SetActive(false);
                }
                FirstPlayer.GetComponent<Rigidbody2D>().gravityScale = 4;
                FirstPlayer.Out_Game = false;
            }
            FirstPlayer.transform.position = StartPoint.transform.position;


      
            // When hooked onto another character, the count on the body held by the SpringJoint2D
            // drops by one; this has to happen before the hook status is cleared, since the status
            // is what marks the link.
            if (FirstPlayer.Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                FirstPlayer.GetComponent<SpringJoint2D>().connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                print("删除点101010101010");
            }
            if (FirstPlayer.Mygouzi_Status != Gouzi_Status.None)
            {
                FirstPlayer.Mygouzi_Status = Gouzi_Status.None;
            }
            
            // A character in any status other than Alive gets its Rigidbody2D set back to Dynamic.
            if (FirstPlayer.My_Character != Player_Status.Alive)
            {
                FirstPlayer.My_Character = Player_Status.Alive;
                FirstPlayer.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
            // The body, both feet and the hammer are tinted white again whenever the body tint
            // differs from white.
            if (FirstPlayer.GetComponent<SpriteRenderer>().color != new Color32(255, 255, 255, 255))
            {
                FirstPlayer.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                FirstPlayer.FrontFootAnimation.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                FirstPlayer.BackFootAnimation.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                FirstPlayer.HammerAnimation.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
            }
        }
        else if (SecondPlayer.Is_Actived)
        {
            if (SecondPlayer.Fire.gameObject.activeSelf)
            {
                SecondPlayer.Be_Off_Fire();
            }
            if (SecondPlayer.My_Character == Player_Status.Elec)
            {
                SecondPlayer.StopAllCoroutines();
                SecondPlayer.ElectriOff();
            }
            else if (SecondPlayer.My_Character == Player_Status.Ice)
            {
                SecondPlayer.StopAllCoroutines();
                SecondPlayer.photonView.RPC("IceOffforallRPC", RpcTarget.All);
            }
            if (SecondPlayer.Out_Game == true)
            {
                if (!Left_Button.activeSelf)
                {
                    Left_Button.SetActive(true);
                }
                if (!Right_Button.activeSelf)
                {
                    Right_Button.SetActive(true);
                }
                if(UI_For_Scuccess.activeSelf)
                {
                    UI_For_Scuccess.SetActive(false);
                }
                SecondPlayer.GetComponent<Rigidbody2D>().gravityScale = 4;
                SecondPlayer.Out_Game = false;
            }


            SecondPlayer.transform.position = StartPoint.transform.position;
            if (SecondPlayer.Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                SecondPlayer.GetComponent<SpringJoint2D>().connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                print("删除点11-11-11-11-11-11");
            }
            if (SecondPlayer.Mygouzi_Status != Gouzi_Status.None)
            {

                SecondPlayer.Mygouzi_Status = Gouzi_Status.None;
            }
            if (SecondPlayer.My_Character != Player_Status.Alive)
            {

                SecondPlayer.My_Character = Player_Status.Alive;
                SecondPlayer.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
            }
            if (SecondPlayer.GetComponent<SpriteRenderer>().color != new Color32(255, 255, 255, 255))
            {
                SecondPlayer.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                SecondPlayer.FrontFootAnimation.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                SecondPlayer.BackFootAnimation.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
                SecondPlayer.HammerAnimation.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);

            }
        }

    }

    #endregion
    #region Public Methods
    public void MenuOpen()
    {


    }
    public void MenuClose()
    {

    }
    /// <summary>
    /// 触屏函数开始
    /// </summary>

    public void ChupinGou()
    {
        // The touch and circle hook modes are mutually exclusive; CircleGou is read later by the
        // observe and follow modes to decide whether Circle_Button should be shown.
        CircleGou = false;
        chupingmoshi.SetActive(true);
        circlegou.SetActive(false);
        Circle_Button.SetActive(false);
    }

    public void CircleGouzi()
    {
        CircleGou = true;
        chupingmoshi.SetActive(false);
        circlegou.SetActive(true);
        Circle_Button.SetActive(true);
    }

    public void Guanchamoshi()
    {
        // Observe mode hides every control; Switch_Button is changed only while SecondPlayer's
        // object is active, and Circle_Button only in circle hook mode.
        Camera_Follow = false;
        gensuimoshi.SetActive(true);
        guanchamoshi.SetActive(false);
        Left_Button.SetActive(false);
        Right_Button.SetActive(false);
        Jump_Button.SetActive(false);
        Hammer_Button.SetActive(false);
        if (SecondPlayer.gameObject.activeSelf)
        {
            Switch_Button.SetActive(false);
        }
        if (CircleGou)
        {
            Circle_Button.SetActive(false);
        }
    }

    public void Gensuimoshi()
    {
        // Follow mode reverses Guanchamoshi under the same two conditions.
        Camera_Follow = true;
        gensuimoshi.SetActive(false);
        guanchamoshi.SetActive(true);
        Left_Button.SetActive(true);
        Right_Button.SetActive(true);
        Jump_Button.SetActive(true);
        Hammer_Button.SetActive(true);
        if (SecondPlayer.gameObject.activeSelf)
        {
            Switch_Button.SetActive(true);
        }
        if (CircleGou)
        {
            Circle_Button.SetActive(true);
        }
    }

    public void Dakaifenshen()
    {
        // The flag is set on FirstPlayer only, together with the switch button.
        FirstPlayer.FenshenDakai = true;
        Switch_Button.SetActive(true);
        guanbifenshen.SetActive(true);
        dakaifenshen.SetActive(false);
    }

    public void Guanbifenshen()
    {
        FirstPlayer.FenshenDakai = false;
        Switch_Button.SetActive(false);
        dakaifenshen.SetActive(true);
        guanbifenshen.SetActive(false);
    }


    public void left()
    {
        // Directional, jump and switch input is sent to both characters, unlike Hammer and
        // HammerHold, which go to the active one only.
        FirstPlayer.left();
        SecondPlayer.left();
    }

    public void right()
    {
        FirstPlayer.right();
        SecondPlayer.right();
    }

    public void up()
    {
        FirstPlayer.up();
        SecondPlayer.up();
    }

    public void down()
    {
        FirstPlayer.down();
        SecondPlayer.down();
    }

    public void none()
    {
        FirstPlayer.none();
        SecondPlayer.none();
    }

    /// <summary>
    /// 自建电脑键位函数
    /// </summary>
    public void Hammer()
    {
        // FirstPlayer takes priority; SecondPlayer gets the press only when FirstPlayer is not
        // active.
        if (FirstPlayer.Is_Actived)
        {
            FirstPlayer.Hammer_Pressed = true;
            return;
        }
        else if (SecondPlayer.Is_Actived)
        {
            SecondPlayer.Hammer_Pressed = true;
        }
    }

    public void HammerHold()
    {
        if (FirstPlayer.Is_Actived)
        {
            FirstPlayer.HammerHold();
            return;
        }
        else if (SecondPlayer.Is_Actived)
        {
            SecondPlayer.HammerHold();
        }
    }

    public void Jump()
    {
        FirstPlayer.Jump();
        SecondPlayer.Jump();
    }

    public void Switch()
    {
        FirstPlayer.SwitchCharacter();
        SecondPlayer.SwitchCharacter();
    }



    private void OnApplicationQuit()
    {
        // Both quitting and the leave button pass true as becomeInactive; the scene change follows
        // in OnLeftRoom.
        PhotonNetwork.LeaveRoom(true);
    }

    public void Leave()
    {
        PhotonNetwork.LeaveRoom(true);
    }


    public override void OnLeftRoom()
    {
        // Every way of leaving the room returns to the Login scene.
        SceneManager.LoadScene("Login");
    }

    public void EmojiParent()
    {
        // Toggles the emoji picker, which is the first child of Emoji.
        if (!Emoji.transform.GetChild(0).gameObject.activeSelf)
        {
            Emoji.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            Emoji.transform.GetChild(0).gameObject.SetActive(false);
        }
    }




    public void ChatParentChange()
    {
        // The Image's enabled state on Chat_toHide1 decides which layout is applied, and
        // dialogshow follows it for the fade in Update.
        if (Chat_toHide1.GetComponent<Image>().enabled)
        {
            Chat_toHide1.GetComponent<Image>().enabled = false;
            Chat_toHide2.gameObject.SetActive(false);
            ChatParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(400, 606);
            Chat_toHide3.GetComponent<RectTransform>().offsetMax = new Vector2(Chat_toHide3.GetComponent<RectTransform>().offsetMax.x, -310);
            dialogshow = false;
            // The alpha of 10 lasts a single frame: Update then either holds the text opaque
            // during the countdown or drops it to alpha 0.
            Chat_Manager.CurrentChannelText.color = new Color32(0, 255, 0, 10);
        }
        else if(!Chat_toHide1.GetComponent<Image>().enabled)
        {
            Chat_toHide1.GetComponent<Image>().enabled = true;
            Chat_toHide2.gameObject.SetActive(true);
            ChatParent.GetComponent<RectTransform>().anchoredPosition = new Vector2(680, 183);
            Chat_toHide3.GetComponent<RectTransform>().offsetMax = new Vector2(Chat_toHide3.GetComponent<RectTransform>().offsetMax.x, 0);
            dialogshow = true;
            Chat_Manager.CurrentChannelText.color = new Color32(0, 255, 0, 255);
        }
        

    }
    /// <summary>
    /// 此函数控制播放情绪动画
    /// </summary>
    public  void Emoji_Select(int emoji_Select_ID)
    {
        // The picker closes, the chosen index is published as the EmojiID custom property, and an
        // analytics event is recorded.
        Emoji.transform.GetChild(0).gameObject.SetActive(false);

        //传参表情序号
        PhotonNetwork.LocalPlayer.SetCustomProperties(new ExitGames.Client.Photon.Hashtable { { "EmojiID", emoji_Select_ID } });
        maidian.GameDataAcquires("FasongBiaoqing");
        //播放角色动画
        if (FirstPlayer.Is_Actived && !FirstPlayer.Emoji_Obj.activeSelf)
        {
            FirstPlayer.Emoji_Pressed = true;
            return;
        }
        else if (SecondPlayer.Is_Actived && !SecondPlayer.Emoji_Obj.activeSelf)
        {
            SecondPlayer.Emoji_Pressed = true;
        }
    }
    /// <summary>
    /// 屏蔽玩家
    /// </summary>

    public GameObject Allplayers_UI;        //玩家列表
    public void KickPlayer()
    {
        // Rebuilds the list: all rows are hidden first, then row i is filled from PlayerList[i].
        // Allplayers_UI needs at least as many child rows as there are players in the room.
        for (int i = 0; i < Allplayers_UI.transform.childCount; i++)
        {
            Allplayers_UI.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < PhotonNetwork.PlayerList.Length; i++)
        {
            Allplayers_UI.transform.GetChild(i).gameObject.SetActive(true);
            Allplayers_UI.transform.GetChild(i).GetComponent<Text>().text = PhotonNetwork.PlayerList[i].NickName;
            // Row numbers start at 1, e.g. the third player is labelled "3:".
            Allplayers_UI.transform.GetChild(i).GetChild(0).GetComponent<Text>().text = (i + 1).ToString() + ":";

            //判断状态
            if (BlockPlayerNames.Contains(PhotonNetwork.PlayerList[i].NickName))
            {
                Allplayers_UI.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
                Allplayers_UI.transform.GetChild(i).GetChild(4).gameObject.SetActive(true);
            }
            else
            {
                if (Allplayers_UI.transform.GetChild(i).GetChild(4).gameObject.activeSelf)
                {
                    Allplayers_UI.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
                }
                if (!Allplayers_UI.transform.GetChild(i).GetChild(2).gameObject.activeSelf)
                {
                    Allplayers_UI.transform.GetChild(i).GetChild(2).gameObject.SetActive(true);
                }
            }
            // The local player's row hides both controls; matching is by nickname, so another
            // player with the same name loses them too.
            if (PhotonNetwork.PlayerList[i].NickName == PhotonNetwork.LocalPlayer.NickName)
            {
                Allplayers_UI.transform.GetChild(i).GetChild(4).gameObject.SetActive(false);
                Allplayers_UI.transform.GetChild(i).GetChild(2).gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Nicknames this client has blocked; KickPlayer reads it to pick which control each row shows.
    /// </summary>
    private List<string> BlockPlayerNames = new List<string>();  //屏蔽搞事玩家I


    /// <summary>
    /// ID is the row index from KickPlayer, and so an index into PhotonNetwork.PlayerList.
    /// </summary>
    public void HideOtherPlayer(int ID)
    {
        StartCoroutine(progress(ID));
    }
    /// <summary>
    /// Finds the character whose displayed name equals that player's nickname, flags it, sends the
    /// BlockPlayer RPC to all clients with the local nickname, records the name, and waits one
    /// frame after each match.
    /// </summary>
    IEnumerator progress(int Number)
    {
        for (int i = 0; i < AllPlayers.Count; i++)
        {
            if (AllPlayers[i] != null && AllPlayers[i].NickName.text == PhotonNetwork.PlayerList[Number].NickName)
            {
                AllPlayers[i].isblocked = true;
                AllPlayers[i].photonView.RPC("BlockPlayer", RpcTarget.All, PhotonNetwork.NickName);
                BlockPlayerNames.Add(AllPlayers[i].NickName.text);
                yield return null;
            }
        }
    }
    public void ShowOtherPlayer(int ID)
    {
        StartCoroutine(progress2(ID));
    }
    IEnumerator progress2(int Number)
    {
        for (int i = 0; i < AllPlayers.Count; i++)
        {
            // Unlike blocking, the "<挂机中>" tag is stripped from the displayed name before
            // comparing, so a tagged label still matches.
            if (AllPlayers[i] != null && AllPlayers[i].NickName.text.Replace("<挂机中>", "") == PhotonNetwork.PlayerList[Number].NickName)
            {
                AllPlayers[i].isblocked = false;
                // The Rigidbody2D is set back to Dynamic before the ShowPlayer RPC is sent to all
                // clients.
                AllPlayers[i].GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
                AllPlayers[i].photonView.RPC("ShowPlayer", RpcTarget.All, PhotonNetwork.NickName);
                if (BlockPlayerNames.Contains(PhotonNetwork.PlayerList[Number].NickName))
                {
                    BlockPlayerNames.Remove(PhotonNetwork.PlayerList[Number].NickName);
                }
                yield return null;
            }
        }
    }


    public void ShowPlayers()
    {
        // Toggles the list's parent panel and rebuilds the rows either way.
        if (Allplayers_UI.transform.parent.gameObject.activeSelf)
        {
            Allplayers_UI.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            Allplayers_UI.transform.parent.gameObject.SetActive(true);
        }
        KickPlayer();
    }

    /// <summary>
    /// Joins and leaves shift PlayerList indices, so the rows are rebuilt.
    /// </summary>
    public override void OnPlayerEnteredRoom(Player newPlayer)
    {
        KickPlayer();
    }

    public override void OnPlayerLeftRoom(Player otherPlayer)
    {
        KickPlayer();
    }

    public void ZoomOut()
    {
        // Zoom moves in steps of 0.5; starting from 5, zooming out stops at 50.5 and zooming in
        // stops at 0.5, because 0.5 is not above 0.6.
        if (Camera.main.orthographicSize <= 50f)
        {
            Camera.main.orthographicSize += 0.5f;
        }


    }

    public void ZoomIn()
    {
        if (Camera.main.orthographicSize > 0.6f)
        {
            Camera.main.orthographicSize -= 0.5f;
        }

    }




    #endregion
}
