/*
 * Runs one networked player body in a 2D Unity game built on Photon PUN. The same component serves
 * as the local owner's body, which reads touch and button input, moves the Rigidbody2D and runs
 * the hook state machine through Gouzi, Align and the Mygou methods, and as a remote copy, which
 * replays the owner's synced fields through the Kuilei_ methods. FixedUpdate is the hub: it ticks
 * timed effects (fire, electricity, water recovery, chat, hammer charge) and then branches on
 * photonView.IsMine. OnPhotonSerializeView streams a fixed-order list of fields to remote copies,
 * while status changes every client must apply at once (fire, ice, electricity, respawn, chat,
 * spikes) are broadcast as RPCs. A body with IsBenti set owns a partner in Second_player that it
 * shows, hides and hands control to, and connectedmeamount on each body counts the player hooks
 * attached to it, raised and lowered from other instances.
 */
using System;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class PlayerController : MonoBehaviourPunCallbacks, IPunObservable
{
    /// <summary>
    /// Ground layers tested by the OverlapCircle of radius 0.1 around groundCheck each FixedUpdate;
    /// the result sets isGround, which gates jumps, walking sounds and friction.
    /// </summary>
    public LayerMask ground;
    public Transform groundCheck;
    public bool isGround;
    public bool isJump;
    private bool jumpPressed;
    /// <summary>
    /// Jumps left before landing. MyJump refills it to 2 on the ground, or to 9999 once per
    /// InfiniteJump zone entry, and each jump takes one.
    /// </summary>
    public int jumpCount;
    public bool InfiniteJump;
    /// <summary>
    /// True for the main body of a pair. Only the main body records level events, drives
    /// Second_player's visibility and control handover, and loads the custom skin from disk.
    /// </summary>
    public bool IsBenti;
    /// <summary>
    /// Partner body that the main body shows or hides when FenshenDakai changes; a custom skin is
    /// applied to it as well.
    /// </summary>
    public PlayerController Second_player;
    /// <summary>
    /// Main body seen from a partner; the partner borrows its HitRespawn and its isblocked flag.
    /// </summary>
    public PlayerController First_player;
    /// <summary>
    /// True means facing left: FixedUpdate sets it from the sign of myspeedx, and the owner turns
    /// it into a negative localScale.x relative to originalx.
    /// </summary>
    private bool FaceDirection;
    /// <summary>
    /// Whether this body takes input. Most handlers return early when it is false; SwitchCharacter
    /// toggles it, and it is synced to remote copies.
    /// </summary>
    public bool Is_Actived;
    public Sprite Active_sprite;
    public Sprite NotActive_sprite;
    public Sprite Dizz_sprite;
    public Player_Status My_Character;
    /// <summary>
    /// Current respawn point, updated by Respawn triggers and used by RecoverFromDeath and when the
    /// partner is shown.
    /// </summary>
    public Transform HitRespawn;
    private Camera Mycam;
    private Rigidbody2D RB;
    public float speedx;
    /// <summary>
    /// Horizontal input velocity set by left, right and none. It is synced so remote copies can
    /// pick facing and friction from it.
    /// </summary>
    private float myspeedx;
    /// <summary>
    /// Knockback impulse the struck body reads from the hammer owner's copy; HammerOff resets it to
    /// 10 and a full one-second charge raises it to 15.
    /// </summary>
    public int Hammerpower;
    /// <summary>
    /// Set for 0.3 s after being hit by a hammer; it suspends ground friction so the knockback
    /// impulse is not cancelled, and shows the dizzy sprite.
    /// </summary>
    public bool beHammered;
    /// <summary>
    /// Hammer hit collider; it is enabled only for the 0.1 s after Hammer, and its enabled flag
    /// also blocks a new swing during that window.
    /// </summary>
    public Collider2D HammerObj;
    /// <summary>
    /// Jump velocity that MyJump scales: 1.5 times on the ground with a hook, 0.75 times in the air
    /// without one.
    /// </summary>
    public int speedy;
    /// <summary>
    /// Hook state that decides which Mygou or Kuilei_ method runs each step; it is synced, so
    /// remote copies follow the owner's transitions.
    /// </summary>
    public Gouzi_Status Mygouzi_Status;
    private int Touchaccount;
    /// <summary>
    /// Edge collider on the hook line; while the hook is shown, its points are copied from the hook
    /// LineRenderer every owner step.
    /// </summary>
    private EdgeCollider2D gouziColli;
    /// <summary>
    /// World-space point under the aiming finger, used in screen aim mode.
    /// </summary>
    private Vector3 AimlineEndPosition_Screen;
    /// <summary>
    /// Raw touch position in pixels, used in circle-button aim mode together with button_Center.
    /// </summary>
    private Vector2 AimlineEndPosition_UI;
    /// <summary>
    /// True while a finger is aiming. It switches the aim line on and off and is synced so remote
    /// copies draw the same line.
    /// </summary>
    private bool AimAlready;
    /// <summary>
    /// Ray whose origin and direction Aimline rewrites before each cast.
    /// </summary>
    private Ray2D MyRay;
    /// <summary>
    /// Result of the last aim raycast. Mygouzishechu reads it when the hook tip arrives to decide
    /// what was hooked.
    /// </summary>
    private RaycastHit2D Myhit;
    private Collider2D MyColli;
    private Vector2 Myhitpoint;
    public LayerMask Mymask;
    /// <summary>
    /// Aim preview line, drawn from the body to gouzidian.
    /// </summary>
    public LineRenderer LR;
    /// <summary>
    /// Hook rope line; point 0 follows the body and point 1 follows the tip or the attached body.
    /// </summary>
    public LineRenderer MyGouzi;
    /// <summary>
    /// Moving tip of the hook, advanced 100 units per second toward gouzidian when shooting and
    /// back to the body when retracting.
    /// </summary>
    private Vector3 gouziyidongdian;
    /// <summary>
    /// Anchor transform moved to the wall hit point; its Rigidbody2D becomes the spring joint's
    /// connected body for a wall hook.
    /// </summary>
    public Transform Archorpoint;
    /// <summary>
    /// Unflipped localScale.x captured in OnEnable; facing is applied as plus or minus this value.
    /// </summary>
    private float originalx;
    public int Move_Speed;
    public int gouziLength;
    /// <summary>
    /// Screen-pixel centre of the circle aim button, computed in OnEnable; circle aiming measures
    /// direction from here.
    /// </summary>
    private Vector2 button_Center;
    private RectTransform point;
    public GameObject Gouzi_Circle;
    public Animation HammerAnimation;
    public Animation FrontFootAnimation;
    public Animation BackFootAnimation;
    public UIManager UIManager;
    private Vector2 m_screenpoint1;
    private Vector2 v;
    public bool death;
    /// <summary>
    /// Number of player hooks currently attached to this body. Every release path that leaves
    /// Gouzi_GouzhuJuese decrements the target's value, and the spring logic treats a value above 0
    /// as being pulled.
    /// </summary>
    public int connectedmeamount;
    public AudioClip walk;
    public AudioClip jump;
    public AudioClip hammerwave;
    public AudioClip hammerattack;
    public AudioClip gouzhuqiang;
    public AudioClip gouzhustone;
    public AudioClip gouzhujuese;
    public AudioClip help;
    /// <summary>
    /// Shown for one second by Hammer while stunned; HelpPressedOff hides it.
    /// </summary>
    public GameObject helpsignal;
    private AudioSource audioplayer;
    private AudioSource audioplayer2;
    private bool iswalking;
    /// <summary>
    /// Cooldown flag for the stunned help call; it also keeps FixedUpdate from calling Hammer
    /// during that second.
    /// </summary>
    private bool helppressed;
    public bool Hammer_Pressed;
    /// <summary>
    /// Tag of the object under the aim ray, synced so remote copies can colour their aim line. An
    /// empty value means nothing is tagged.
    /// </summary>
    private string gouzhudewutitag_ForKuilei;
    public TextMesh NickName;
    /// <summary>
    /// Whether the partner should be visible. It is synced, and the main body's FixedUpdate shows
    /// or hides Second_player to match.
    /// </summary>
    public bool FenshenDakai;
    /// <summary>
    /// On a remote copy, the body its player hook is attached to, looked up by TargetID. Clearing
    /// it decrements that body's count.
    /// </summary>
    public PlayerController target;
    private bool HammAudioplayed;
    /// <summary>
    /// True inside a Frequency trigger; it switches the spring joint toward softer frequencies and
    /// is synced.
    /// </summary>
    private bool FrequencyChange;
    public Transform Shadow;
    private Transform hammershadow;
    public SpriteRenderer my_sprite;
    private SpriteRenderer my_backfootcolor;
    private SpriteRenderer my_frontfootcolor;
    private SpriteRenderer my_hammercolor;
    public SpringJoint2D my_springjoint2d;
    public GameObject Emoji_Obj;
    public bool Emoji_Pressed;
    public int PlayerIDinRoom;
    /// <summary>
    /// Seconds accumulated while charging; reset to 0 once charging stops.
    /// </summary>
    private float Hammer_Hold_Time;
    private bool Hammer_Start_Hold;
    public Image DrunkCharacter;
    public GameObject Split_WaterParent;
    private Animator[] Split_Small_Water;
    public Animation BeHit_Spliwater;
    public AudioClip split_water;
    public AudioClip Big_water;
    private Rigidbody2D watercollider;
    public GameObject Stick_Parent;
    /// <summary>
    /// Indices of Stick_Parent children not yet shown. Dead triggers draw up to four at random, and
    /// the pool is refilled when the stick animation returns.
    /// </summary>
    private List<int> ci = new List<int>();
    private Animation cianimation;
    /// <summary>
    /// True from the start of the "ci" animation until FixedUpdate sees it finish and plays the
    /// return animation.
    /// </summary>
    private bool CianimtionBofang;
    public Animation Electricity;
    /// <summary>
    /// True while electrified; ElectriOff clears it 0.4 s later through No_Elec, and Be_Elec
    /// refuses to start a new shock while it is set.
    /// </summary>
    private bool be_elected;
    /// <summary>
    /// Remaining shock time; it is copied between bodies so a shock passed along a hook or by
    /// contact keeps the source's remaining duration.
    /// </summary>
    public float elect_time;
    /// <summary>
    /// Countdown of the water recovery; the drunk bar fill is recovertime divided by
    /// OriginalRecovertime.
    /// </summary>
    private float recovertime;
    /// <summary>
    /// True after leaving a Dizz trigger while recovery counts down; the body becomes Alive again
    /// when recovertime drops below 0.
    /// </summary>
    public bool recover;
    public SpriteRenderer ice;
    private BoxCollider2D icecolli;
    /// <summary>
    /// Set while the ice RPC holds the body and cleared when it thaws.
    /// </summary>
    private bool beIced;
    public Animator Fire;
    public Animator smoke;
    /// <summary>
    /// True while burning; FixedUpdate kills the body when fire_time runs out while this is still
    /// set.
    /// </summary>
    private bool On_Fire;
    private float fire_time;
    public AudioClip smoke_audio;
    public bool usecustomcharacter;
    private bool transfer_texture_to_kuileidone;
    /// <summary>
    /// Holds skin names here; the skin itself is carried in My_CustomSkin and splitstring.
    /// </summary>
    private List<string> My_CustomSkinList = new List<string>();
    /// <summary>
    /// Base64 text of the main body's skin file, sent in chunks to others; null when no skin was
    /// loaded.
    /// </summary>
    private string My_CustomSkin;
    /// <summary>
    /// Chunks of the skin text as sent by TransferTexture.
    /// </summary>
    private string[] splitstring;
    public TextMesh My_ChatonCharacter;
    public TextMesh My_PrivateChat;
    /// <summary>
    /// Set by the OutGame trigger; for the active owner body it hides the move buttons, shows the
    /// success UI and sets gravity to 0.
    /// </summary>
    public bool Out_Game;
    private float myspeedy;
    private RectTransform Switch_Rect;
    /// <summary>
    /// True inside a wind zone; it disables ground friction so the set push speed is not zeroed.
    /// </summary>
    private bool InWind;
    /// <summary>
    /// True inside a side mushroom zone; it keeps the over-speed clamp from cutting the 30-unit
    /// launch.
    /// </summary>
    private bool MushroomEnter;
    /// <summary>
    /// Stops a side mushroom from launching more than once per entry; the exit handler clears it.
    /// </summary>
    private bool MushPushed;
    /// <summary>
    /// Owner-side flag that the skin step has finished, whether a skin was used or not. The main
    /// body only hides its partner once it is set.
    /// </summary>
    private bool Customskinloaded;
    /// <summary>
    /// Set by BlockPlayer and cleared by ShowPlayer. On remote copies it turns the body kinematic
    /// and marks it as idle.
    /// </summary>
    public bool isblocked;
    /// <summary>
    /// Makes the 9999-jump refill happen once per InfiniteJump zone entry instead of every grounded
    /// step.
    /// </summary>
    private bool OfferJump;
    /// <summary>
    /// Reused two-point buffer for the hook edge collider, so no array is allocated per step.
    /// </summary>
    private Vector2[] tempV2 = new Vector2[2];
    /// <summary>
    /// Full water recovery time in seconds; recovertime is reset to it and the drunk bar divides by
    /// it.
    /// </summary>
    private float OriginalRecovertime = 3f;
    /// <summary>
    /// Finger currently aiming, or -1 when no finger is aiming.
    /// </summary>
    private int AimTouchID = -1;
    /// <summary>
    /// End of the aim line and target of the shooting hook tip; synced to remote copies.
    /// </summary>
    private Vector3 gouzidian = Vector3.zero;
    /// <summary>
    /// Seconds left before respawn once dead. Fire deaths set 1 and RecoverFromDeath leaves 0.1 for
    /// the next death, so only the first trigger death waits 0.3 s.
    /// </summary>
    public float deathtime = 0.3f;
    /// <summary>
    /// Wall hook point, synced so each remote copy can move its own Archorpoint to it.
    /// </summary>
    private Vector3 Kuilei_Gouzidian = Vector3.zero;
    /// <summary>
    /// This body's identity for hook matching; it stays at -100 until OnEnable copies the view ID
    /// into it.
    /// </summary>
    public int RandomID = -100;
    /// <summary>
    /// RandomID of the body this owner hooked; remote copies find their target by it.
    /// </summary>
    public int TargetID = -100;
    /// <summary>
    /// Fixed steps since the last chat message. It starts at the 140 limit so no bubble shows, and
    /// Chat resets it to 0.
    /// </summary>
    private float chat_displaytime = 140f;

    /// <summary>
    /// Caches components, registers this body in UIManager.AllPlayers and sets its name label. It
    /// runs before OnEnable, which relies on these references.
    /// </summary>
    void Awake()
    {
        audioplayer = GetComponent<AudioSource>();
        // Second audio source on the hammer object, used only for the looping walk sound so
        // one-shots on audioplayer don't cut it off.
        audioplayer2 = HammerObj.GetComponent<AudioSource>();
        My_Character = Player_Status.Alive;
        Mygouzi_Status = Gouzi_Status.None;
        RB = GetComponent<Rigidbody2D>();
        HammerObj.enabled = false;
        recovertime = OriginalRecovertime;
        Mycam = Camera.main;
        UIManager = GameObject.Find("GameManager").GetComponent<UIManager>();
        icecolli = GetComponent<BoxCollider2D>();
        gouziColli = MyGouzi.GetComponent<EdgeCollider2D>();
        gouziColli.isTrigger = false;
        // Shifts the hook collider by the negated grandparent position, so the line positions
        // copied into its points each step line up when the root of the hierarchy is not at the
        // origin.
        gouziColli.offset = transform.parent.parent.position * -1;
        // The shared list is searched by RandomID in Kuilei_MygouzhuJuese and by nickname in
        // BlockPlayer and ShowPlayer.
        UIManager.AllPlayers.Add(this);
        PlayerIDinRoom = photonView.Owner.ActorNumber;
        my_springjoint2d = GetComponent<SpringJoint2D>();
        my_sprite = GetComponent<SpriteRenderer>();
        my_backfootcolor = BackFootAnimation.GetComponent<SpriteRenderer>();
        my_frontfootcolor = FrontFootAnimation.GetComponent<SpriteRenderer>();
        my_hammercolor = HammerAnimation.GetComponent<SpriteRenderer>();
        Split_Small_Water = Split_WaterParent.GetComponentsInChildren<Animator>();
        watercollider = Split_WaterParent.GetComponentInChildren<Rigidbody2D>();
        cianimation = Stick_Parent.GetComponent<Animation>();
        if (photonView.IsMine && PhotonNetwork.IsConnected)
        {
            NickName.text = PhotonNetwork.NickName;
        }
        else if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            NickName.text = photonView.Owner.NickName;
        }
        // Partner labels get a suffix appended. BlockPlayer matches bodies by exact label text, so
        // it reaches only main bodies, and partners follow through First_player.isblocked.
        if (IsBenti == false)
        {
            NickName.text = NickName.text + "<分身>";
        }
    }
    #region 判断玩家是否游戏结束，没有的话在游戏中打点
    /// <summary>
    /// Level tag joined to the maidian event names; it keeps this default when the scene name
    /// matches no case.
    /// </summary>
    string guankaname = "GuankaName";
    /// <summary>
    /// Sets up level tracking, weapon sprite, custom skin and aim geometry each time the body is
    /// enabled. The owner branch also fills the spike pool and takes the main body's UI and layers;
    /// the remote branch only reads the owner's room properties.
    /// </summary>
    public override void OnEnable()
    {
        if (IsBenti)
        {
            // Maps known scene names to short tags; any other scene leaves guankaname unchanged.
            switch (SceneManager.GetActiveScene().name)
            {
                case "新“动”培训大会一":
                    guankaname = "PeiXunOne";
                    break;
                case "新“动”培训大会二":
                    guankaname = "PeiXunTwo";
                    break;
                case "新“动”培训大会三":
                    guankaname = "PeiXunThree";
                    break;
                case "森林冬季御寒大会":
                    guankaname = "Winter";
                    break;
                case "森林反恐大会":
                    guankaname = "Terrist";
                    break;
                case "森林运动会一":
                    guankaname = "YundongOne";
                    break;
                case "森林运动会二":
                    guankaname = "YundongTwo";
                    break;
                case "森林防火大会":
                    guankaname = "Fire";
                    break;
                case "Tutourial":
                    guankaname = "Tutourial";
                    break;
            }
        }
        // Only main bodies record the level entry, so a pair produces one event.
        if (IsBenti)
        {
            maidian.GameDataAcquires("EnterLevel" + guankaname);
        }
        if (photonView.IsMine && PhotonNetwork.IsConnected)
        {
            // Fills the spike pool with every child index of Stick_Parent, 0 to childCount - 1.
            for (int i = 0; i < Stick_Parent.transform.childCount; i++)
            {
                ci.Add(i);
            }
            // WeaponID is a child index under HammerAnimation: that child's sprite is copied onto
            // the hammer renderer, and its first child becomes the hammer shadow mirrored in
            // FixedUpdate.
            if (PhotonNetwork.LocalPlayer.CustomProperties.TryGetValue("WeaponID", out object weaponid))
            {
                HammerAnimation.GetComponent<SpriteRenderer>().sprite = HammerAnimation.transform.GetChild((int)weaponid).GetComponent<SpriteRenderer>().sprite;
                hammershadow = HammerAnimation.transform.GetChild((int)weaponid).GetChild(0).transform;
                hammershadow.gameObject.SetActive(true);
            }
            if (PhotonNetwork.LocalPlayer.CustomProperties.TryGetValue("ZiDingyiID", out object ZiDingyiID))
            {
                // An empty skin ID means default sprites; Customskinloaded is set at once so the
                // partner-hiding logic is not held back.
                if (((string)ZiDingyiID).Equals(string.Empty) || (string)ZiDingyiID == "")
                {
                    usecustomcharacter = false;
                    Customskinloaded = true;
                }
                else
                {
                    usecustomcharacter = true;
                    if (IsBenti)
                    {
                        // Only the main body reads the skin file; loading writes the sprites of
                        // both itself and Second_player.
                        loadcustomcharacterfromsaving((string)ZiDingyiID);
                        if (My_CustomSkin != null)
                        {
                            splitstring = UIManager.GetComponent<LoadAllPic>().SplitString(My_CustomSkin);
                            // Buffered to others, so players who join later also receive the skin
                            // through TransferTexture.
                            photonView.RPC("TransferTexture", RpcTarget.OthersBuffered, splitstring);
                        }
                    }
                }
            }
            Gouzi_Circle = UIManager.Circle_Button; //圆按钮
            MyRay = new Ray2D(transform.position, Vector2.up);
            originalx = transform.localScale.x;
            RectTransform circleRect = Gouzi_Circle.GetComponent<RectTransform>(); //圆按钮的位置
            Vector2 currentPos = circleRect.anchoredPosition;
            // Scales the button's anchored position from a 1080-pixel-high layout to the real
            // screen height. The x offset is scaled by the same ratio and taken from the right
            // edge: anchored (-200, 250) on 1920x1080 gives centreY 250 and x = 1920 + 250 * -200
            // / 250 = 1720.
            float centerY = Screen.height * currentPos.y / 1080;
            button_Center = new Vector2(Screen.width + centerY * currentPos.x / currentPos.y, centerY);//圆心的坐标
            // View IDs differ between network objects, so this value tells remote copies which
            // body a TargetID refers to.
            RandomID = photonView.ViewID; //判断这个身体是谁的，从而判断哪个钩子是他的钩子。
            if (IsBenti)
            {
                // The main body starts as the one under control: it keeps the screen awake,
                // registers the pair with UIManager and uses layers 10 and 12, which
                // SwitchCharacter gives to the active body.
                Screen.sleepTimeout = SleepTimeout.NeverSleep;
                UIManager.FirstPlayer = this;
                UIManager.SecondPlayer = Second_player;
                transform.gameObject.layer = 10;
                HammerObj.gameObject.layer = 12;
            }
        }
        else if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            // 其他玩家远程更新的逻辑已经在OnPhotonSerializeView方法中处理，不需要额外的操作
            if (photonView.Owner.CustomProperties.TryGetValue("WeaponID", out object weaponidOthers))
            {
                HammerAnimation.GetComponent<SpriteRenderer>().sprite = HammerAnimation.transform.GetChild((int)weaponidOthers).GetComponent<SpriteRenderer>().sprite;
                hammershadow = HammerAnimation.transform.GetChild((int)weaponidOthers).GetChild(0).transform;
                hammershadow.gameObject.SetActive(true);
            }
            // Remote copies only note whether a skin is used; the texture itself arrives through
            // the buffered TransferTexture RPC.
            if (photonView.Owner.CustomProperties.TryGetValue("ZiDingyiID", out object ZiDingyiIDOthers))
            {
                if (((string)ZiDingyiIDOthers).Equals(string.Empty) || (string)ZiDingyiIDOthers == "")
                {
                    usecustomcharacter = false;
                }
                else
                {
                    usecustomcharacter = true;
                }
            }
        }
    }
    #endregion
    /// <summary>
    /// Per-step driver run on every client. The shared parts first (spike reset, ping, chat timer,
    /// hammer charge, facing, fire and shock timers, friction, name flip, emoji, hammer trigger,
    /// aim line, ground check, sprite, partner visibility) run on all copies, then the remote
    /// branch replays synced state, then the owner branch handles hooks, UI, recovery and input,
    /// and spring frequency tuning runs last for every copy.
    /// </summary>
    void FixedUpdate()
    {
        #region 刺射完毕之后换回原样的动画处理代码
        // After a hammer hit starts the spike animation and it has finished, hides every spike,
        // plays the return animation and refills the index pool so later deaths can draw all
        // spikes again.
        if (!cianimation.isPlaying && CianimtionBofang)
        {
            foreach (Transform child in Stick_Parent.transform)
            {
                child.gameObject.SetActive(false);
            }
            CianimtionBofang = false;
            cianimation.Play("ci backtonormal");
            ci.Clear();
            for (int i = 0; i < Stick_Parent.transform.childCount; i++)
            {
                ci.Add(i);
            }
        }
        #endregion
        #region 网速延迟代码
        if (Is_Actived)
        {
            UIManager.ping.text = "网络延迟速度：" + PhotonNetwork.GetPing() + "毫秒";
        }
        #endregion
        #region 连续聊天时候的代码
        // Counts fixed steps, so the bubble hides 140 steps after the last message.
        if (chat_displaytime < 140)
        {
            chat_displaytime++;
        }
        else
        {
            if (My_ChatonCharacter.gameObject.activeSelf)
            {
                My_ChatonCharacter.gameObject.SetActive(false);
            }
        }
        #endregion
        #region 锤子蓄力的代码
        // HoldMyHammer runs on every client, so each copy charges on its own. Time.deltaTime
        // inside FixedUpdate is the fixed step, so the charge caps after about one second of
        // steps, setting power 15 and a 1.8 visual scale until HammerOff restores 10 and 1.4.
        if (Hammer_Start_Hold)
        {
            Hammer_Hold_Time += Time.deltaTime;
            if (Hammer_Hold_Time >= 1)
            {
                Hammer_Start_Hold = false;
                Hammerpower = 15;
                HammerAnimation.transform.localScale = new Vector3(1.8f, 1.8f, 1.8f);
            }
        }
        else
        {
            if (Hammer_Hold_Time != 0)
            {
                Hammer_Hold_Time = 0;
            }
        }
        #endregion

        // A zero speed leaves the facing unchanged, and an electrified body cannot turn.
        if (myspeedx > 0 && FaceDirection && My_Character != Player_Status.Elec)
        {
            FaceDirection = false;
        }
        else if (myspeedx < 0 && !FaceDirection && My_Character != Player_Status.Elec)
        {
            FaceDirection = true;
        }
        #region 火的逻辑
        // Fire lasts the 4 s set by FireforallRPC, with the flame following the body. If it burns
        // out while still lit, the body dies grey and static with deathtime 1, so LateUpdate
        // respawns it one second later.
        if (On_Fire && fire_time > 0)
        {
            fire_time -= Time.deltaTime;
            Fire.transform.parent.position = transform.position;
        }
        else if (On_Fire && fire_time <= 0)
        {
            On_Fire = false;
            Fire.gameObject.SetActive(false);
            Fire.transform.parent.GetComponent<AudioSource>().Stop();
            smoke.gameObject.SetActive(true);
            smoke.transform.parent.GetComponent<AudioSource>().PlayOneShot(smoke_audio);
            smoke.Play("smoke", 0, 0);
            My_Character = Player_Status.Dead;
            deathtime = 1;
            death = true;
            // Releasing a player hook decrements the hooked body's count before the state is
            // cleared; the other hook states just drop to None.
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                Mygouzi_Status = Gouzi_Status.None;
            }
            else if (Mygouzi_Status != Gouzi_Status.None) { Mygouzi_Status = Gouzi_Status.None; }
            my_sprite.color = new Color32(50, 50, 50, 255);
            print("被火烧死后颜色改变");
            my_frontfootcolor.color = my_sprite.color;
            my_backfootcolor.color = my_sprite.color;
            my_hammercolor.color = my_sprite.color;
            FrontFootAnimation.Stop();
            BackFootAnimation.Stop();
            HammerAnimation.Stop();
            RB.bodyType = RigidbodyType2D.Static;
        }

        #endregion
        #region 电击的逻辑
        // The shock timer only counts down while electrified; the Elec coroutine, not this timer,
        // ends the shock.
        if (be_elected && elect_time >= 0)
        {
            elect_time -= Time.deltaTime;
        }
        else if (!be_elected && elect_time != 0)
        {
            elect_time = 0;
        }
        #endregion
        #region 因为浸水停止跳跃的代码
        // Ground friction for the living: with no input the horizontal speed is zeroed at once;
        // with input and a speed above 6 it is clamped back to myspeedx. Hammer knockback, wind
        // and mushroom launches are exempt. For example, myspeedx 5 with velocity.x 12 on the
        // ground becomes 5.
        if (My_Character == Player_Status.Alive)
        {
            if (myspeedx == 0 && isGround && !beHammered && RB.velocity.x != 0 && !InWind)
            {
                RB.velocity = new Vector2(0, RB.velocity.y);
            }
            else if (myspeedx != 0 && isGround && !beHammered && Mathf.Abs(RB.velocity.x) > 6 && !InWind && !MushroomEnter)
            {
                RB.velocity = new Vector2(myspeedx, RB.velocity.y);
            }
        }
        else if (My_Character == Player_Status.Dizz || My_Character == Player_Status.Ice)
        {
            if (!InWind && isGround && !beHammered && RB.velocity.x != 0)
            {
                RB.velocity = new Vector2(0, RB.velocity.y);
            }
        }
        #endregion

        // Keeps the name label's scale sign equal to the body's, so their product is always
        // positive and the text never reads mirrored. The body shadow and hammer shadow offsets
        // are mirrored along with it.
        if ((transform.localScale.x > 0 && NickName.transform.localScale.x < 0) ||
            (transform.localScale.x < 0 && NickName.transform.localScale.x > 0))
        {

            print("nnnnnnnnnnnickname");
            NickName.transform.localScale = new Vector3(NickName.transform.localScale.x * -1, NickName.transform.localScale.y, NickName.transform.localScale.z);
            Shadow.transform.localPosition = new Vector3(Shadow.transform.localPosition.x * -1, Shadow.transform.localPosition.y, Shadow.transform.localPosition.z);
            // Requires hammershadow, which is set in OnEnable only when a WeaponID property
            // exists.
            hammershadow.localPosition = new Vector3(hammershadow.localPosition.x * -1, hammershadow.localPosition.y, hammershadow.localPosition.z);
        }
        #region 播放表情的逻辑
        // The owner shows the chosen emoji and starts the one-second Emoji coroutine, which clears
        // Emoji_Pressed. Remote copies show it while the synced flag is true and hide it when it
        // turns false.
        if (Emoji_Pressed && Is_Actived)
        {
            if (photonView.IsMine && PhotonNetwork.IsConnected)
            {
                if (PhotonNetwork.LocalPlayer.CustomProperties.TryGetValue("EmojiID", out object emojiID))
                {
                    Emoji_Obj.GetComponent<SpriteRenderer>().sprite = Emoji_Obj.transform.GetChild((int)emojiID).GetComponent<SpriteRenderer>().sprite;
                    if (Emoji_Obj.activeSelf == false)
                    {
                        Emoji_Obj.SetActive(true);
                        StartCoroutine(Emoji());
                    }
                }
            }
            else if (!photonView.IsMine && PhotonNetwork.IsConnected)
            {
                if (photonView.Owner.CustomProperties.TryGetValue("EmojiID", out object Otheremoji))
                {
                    if (Emoji_Obj.GetComponent<SpriteRenderer>().sprite != Emoji_Obj.transform.GetChild((int)Otheremoji).GetComponent<SpriteRenderer>().sprite)
                    {
                        Emoji_Obj.GetComponent<SpriteRenderer>().sprite = Emoji_Obj.transform.GetChild((int)Otheremoji).GetComponent<SpriteRenderer>().sprite;
                    }
                    if (Emoji_Obj.activeSelf == false)
                    {
                        Emoji_Obj.SetActive(true);
                    }
                }
            }
        }
        else if (!Emoji_Pressed && !photonView.IsMine && PhotonNetwork.IsConnected)
        {
            if (Emoji_Obj.activeSelf == true)
            {
                Emoji_Obj.SetActive(false);
            }
        }
        #endregion
        #region 直接前置状态判定锤子是否该响应的代码
        // Hammer_Pressed is set by the hammer button and synced, so remote copies also play the
        // swing. The enabled hammer collider blocks repeats during the 0.1 s swing, and
        // helppressed blocks them during the help cooldown.
        if (Hammer_Pressed && !HammerObj.enabled && !helppressed)
        {
            print(transform.parent.parent.name + "执行锤子！！！！！！！！！！");
            Hammer();
        }
        #endregion
        #region 关闭或者显示瞄准线以及它是是否打到钩子的变色代码
        // Shows the aim line only while aiming; remote copies follow the synced AimAlready.
        if (AimAlready && !LR.enabled)
        {
            LR.enabled = true;
        }
        else if (!AimAlready && LR.enabled)
        {
            LR.enabled = false;
        }
        #endregion

        isGround = Physics2D.OverlapCircle(groundCheck.position, 0.1f, ground);

        #region 恐龙头钩子和头钩子改变玩家贴图的代码
        // Living bodies show the dizzy sprite while knocked back, and otherwise the active or
        // inactive sprite according to Is_Actived.
        if (beHammered && My_Character == Player_Status.Alive)
        {
            if (my_sprite.sprite != Dizz_sprite)
            {
                my_sprite.sprite = Dizz_sprite;
            }
        }
        else if (!beHammered && My_Character == Player_Status.Alive)
        {
            if (my_sprite.sprite != Active_sprite && Is_Actived)
            {
                my_sprite.sprite = Active_sprite;
            }
            else if (my_sprite.sprite != NotActive_sprite && !Is_Actived)
            {
                my_sprite.sprite = NotActive_sprite;
            }
        }
        #endregion

        #region 本体分身关闭分身的逻辑
        // Showing the partner: re-enables its sprite facing right, activates it at HitRespawn
        // (placed by the owner), revives it, turns its sync back on, swaps control between the
        // pair, and clears any leftover shock, ice or tint from its last life.
        if (FenshenDakai && IsBenti)
        {
            if (Second_player.my_sprite.enabled == false)
            {
                Second_player.my_sprite.enabled = true;
                if (Second_player.transform.localScale.x < 0)
                {
                    Second_player.transform.localScale = new Vector2(Second_player.transform.localScale.x * -1, Second_player.transform.localScale.y);
                }

            }
            if (Second_player.gameObject.activeSelf == false)
            {
                Second_player.gameObject.SetActive(true);
                if (photonView.IsMine && PhotonNetwork.IsConnected)
                {
                    Second_player.HitRespawn = HitRespawn;
                    Second_player.transform.position = HitRespawn.position;
                    // Sent to all clients so every copy of the partner clears its death flag.
                    photonView.RPC("dakaifenshennotdeath", RpcTarget.All);
                }
                Second_player.connectedmeamount = 0;
                if (Second_player.My_Character != Player_Status.Alive)
                {
                    Second_player.My_Character = Player_Status.Alive;
                }
                // Sync was turned off while the partner was hidden, so it is turned back on before
                // the partner moves.
                Second_player.photonView.Synchronization = ViewSynchronization.UnreliableOnChange;
                // Toggling both bodies swaps which one has Is_Actived, handing input over.
                SwitchCharacter();
                Second_player.SwitchCharacter();
                //生命周期的逻辑还原
                if (Second_player.Electricity.gameObject.activeSelf)
                {
                    Second_player.StopAllCoroutines();
                    Second_player.Electricity.gameObject.SetActive(false);
                    // ElectriOff runs only when the shock left the partner frozen; stopping its
                    // coroutines first keeps a pending Elec timer from firing later.
                    if (Second_player.RB.bodyType == RigidbodyType2D.Static)
                    {
                        Second_player.ElectriOff();
                    }
                }
                if (Second_player.ice.gameObject.activeSelf)
                {
                    Second_player.ice.gameObject.SetActive(false);
                    Second_player.photonView.RPC("IceOffforallRPC", RpcTarget.All);
                }
                if (Second_player.my_sprite != null
                    && (Second_player.my_frontfootcolor.color != new Color32(255, 255, 255, 255) ||
                    Second_player.my_sprite.color != new Color32(255, 255, 255, 255)))
                {
                    print("分身溺水后重生颜色改变");
                    Second_player.my_sprite.color = new Color32(255, 255, 255, 255);
                    Second_player.my_frontfootcolor.color = Second_player.my_sprite.color;
                    Second_player.my_backfootcolor.color = Second_player.my_sprite.color;
                    Second_player.my_hammercolor.color = Second_player.my_sprite.color;
                    Second_player.DrunkCharacter.gameObject.SetActive(false);
                }
            }
        }
        else if (FenshenDakai == false && IsBenti)
        {
            if (!photonView.IsMine || (photonView.IsMine && Customskinloaded))
            {
                if (Second_player.gameObject.activeSelf)
                {
                    Second_player.my_sprite.enabled = false;
                    print("隐藏分身1111111111111111111111111111");
                    // Inside this branch IsBenti is true, so the check reduces to the main body
                    // being inactive, which means the partner held control.
                    if (IsBenti == false || (IsBenti && Is_Actived == false))
                    {
                        if (IsBenti && Is_Actived == false)
                        {
                            SwitchCharacter();
                            Second_player.SwitchCharacter();
                        }
                    }
                    if (Second_player.Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese && photonView.IsMine)
                    {
                        Second_player.my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                        print("删除点11111111111");
                    }
                    Second_player.My_Character = Player_Status.Dead;
                    Second_player.Mygouzi_Status = Gouzi_Status.None;
                    Second_player.death = true;
                    Second_player.deathtime = 0.01f;
                    Second_player.photonView.Synchronization = ViewSynchronization.Off;
                    if (Second_player.target == null)
                    {
                        Second_player.gameObject.SetActive(false);
                    }
                    if (Second_player.MyGouzi.enabled)
                    {
                        Second_player.MyGouzi.enabled = false;
                    }
                    Second_player.gameObject.SetActive(false);
                }
            }
        }
        #endregion
        #region 远距离操纵他人角色的逻辑
        // Remote copy: follows the owner through synced fields. It handles the idle marking for
        // blocked players, the aim line, hit effects, hook drawing through the Kuilei_ methods,
        // and status visuals.
        if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            // A blocked player (its own isblocked, or the main body's for a partner) becomes
            // kinematic on layer 14 with a translucent black tint and a label suffix. The layer
            // check makes this run once, and once the body is kinematic this branch keeps being
            // taken.
            if (RB.bodyType == RigidbodyType2D.Kinematic || (!IsBenti && First_player.isblocked) || (IsBenti && isblocked))
            {
                if (RB.bodyType != RigidbodyType2D.Kinematic)
                {
                    RB.bodyType = RigidbodyType2D.Kinematic;
                }
                if (transform.gameObject.layer != 14)
                {
                    transform.gameObject.layer = 14;
                    HammerObj.gameObject.layer = 14;
                    NickName.text = NickName.text + "<挂机中>";
                    Color32 AfkColor = new Color32(0, 0, 0, 100);
                    my_sprite.color = AfkColor;
                    print("挂机颜色改变");
                    FrontFootAnimation.GetComponent<SpriteRenderer>().color = AfkColor;
                    BackFootAnimation.GetComponent<SpriteRenderer>().color = AfkColor;
                    HammerAnimation.GetComponent<SpriteRenderer>().color = AfkColor;
                    if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                    {
                        Mygouzi_Status = Gouzi_Status.None;
                    }
                }
            }
            else if (RB.bodyType != RigidbodyType2D.Kinematic)
            {
                // Runs only while the body is not kinematic and not blocked: restores the dynamic
                // body, layers 8 and 13, white tint and the label.
                if ((!IsBenti && !First_player.isblocked) || (IsBenti && !isblocked))
                {
                    if (RB.bodyType != RigidbodyType2D.Dynamic)
                    {
                        RB.bodyType = RigidbodyType2D.Dynamic;
                    }
                    if (transform.gameObject.layer != 8)
                    {
                        transform.gameObject.layer = 8;
                        HammerObj.gameObject.layer = 13;
                        // Cuts the last five characters, which is the length of the suffix added
                        // when blocking.
                        if (NickName.text.Length >= 5)
                        {
                            NickName.text = NickName.text.Remove(NickName.text.Length - 5);
                        }
                        Color32 NormalColor = new Color32(255, 255, 255, 255);
                        my_sprite.color = NormalColor;
                        print("解除挂机颜色改变");
                        FrontFootAnimation.GetComponent<SpriteRenderer>().color = NormalColor;
                        BackFootAnimation.GetComponent<SpriteRenderer>().color = NormalColor;
                        HammerAnimation.GetComponent<SpriteRenderer>().color = NormalColor;
                    }
                }
            }
            // Draws the remote aim line from the body to the synced gouzidian.
            if (AimAlready)
            {
                LR.SetPosition(0, transform.position);
                LR.SetPosition(1, gouzidian);
            }
            // Plays the hit sound and effects once on each rise of the synced beHammered;
            // HammAudioplayed re-arms when it falls back to false.
            if (beHammered && !HammAudioplayed)
            {
                audioplayer.PlayOneShot(hammerattack);
                HammAudioplayed = true;
                if (Split_WaterParent.activeSelf)
                {
                    audioplayer.PlayOneShot(Big_water);
                    BeHit_Spliwater.Play("water_be_Hit");
                }
                if (!CianimtionBofang)
                {
                    cianimation.Play("ci");
                    CianimtionBofang = true;
                }
            }
            else if (!beHammered && HammAudioplayed)
            {
                HammAudioplayed = false;
            }
            // Colours the remote aim line from the synced tag of what the owner's ray hit; an
            // empty tag means white.
            if (!string.IsNullOrEmpty(gouzhudewutitag_ForKuilei))
            {
                if (gouzhudewutitag_ForKuilei == "Gou" && LR.material.color != Color.green)
                {
                    LR.material.color = Color.green;
                }
                else if (gouzhudewutitag_ForKuilei == "Player" && LR.material.color != Color.green)
                {
                    LR.material.color = Color.green;
                }
                else if (LR.material.color != Color.white)
                {
                    LR.material.color = Color.white;
                }
            }
            else if (string.IsNullOrEmpty(gouzhudewutitag_ForKuilei) && LR.material.color != Color.white)
            {
                LR.material.color = Color.white;
            }
            // Draws the remote hook according to the synced state; each Kuilei_ method also keeps
            // this copy's spring joint and target count in step.
            switch (Mygouzi_Status)
            {
                case Gouzi_Status.Gouzi_Shenchu:
                    Kuilei_Mygouzishechu();
                    break;
                case Gouzi_Status.Gouzi_Suohui:
                    Kuilei_mygouzisuohui();
                    break;
                case Gouzi_Status.Gouzi_GouzhuQiang:
                    Kuilei_MygouzhuQiang();
                    break;
                case Gouzi_Status.Gouzi_GouzhuJuese:
                    Kuilei_MygouzhuJuese();
                    break;
                case Gouzi_Status.None:
                    Kuilei_MygouNone();
                    break;
            }
            // Remote status visuals: Alive restores a static body to dynamic, the white tint and
            // the walk or air animations; Dead loops the help sound and freezes; Dizz shows the
            // splash and a drunk bar filled as recovertime / 3, so 1.5 s left shows half.
            switch (My_Character)
            {
                case Player_Status.Alive:
                    if (RB.bodyType == RigidbodyType2D.Static && !isblocked)
                    {
                        RB.bodyType = RigidbodyType2D.Dynamic;
                    }
                    if (my_sprite.enabled == false)
                    {
                        my_sprite.enabled = true;
                    }
                    // The white tint is only restored when no other effect (fire, death, shock,
                    // block, kinematic) is meant to keep the colour.
                    if (my_frontfootcolor.color != new Color32(255, 255, 255, 255) && RB.bodyType != RigidbodyType2D.Kinematic && !On_Fire && !death && !be_elected && !isblocked)
                    {
                        print("傀儡监测在活着的时候如果不是白色后颜色改变");
                        my_sprite.color = new Color32(255, 255, 255, 255);
                        my_frontfootcolor.color = my_sprite.color;
                        my_backfootcolor.color = my_sprite.color;
                        my_hammercolor.color = my_sprite.color;
                    }
                    if (RB.velocity.x != 0 || myspeedy != 0)
                    {
                        if (isGround)
                        {
                            if (FrontFootAnimation.isPlaying == false)
                            {
                                FrontFootAnimation.Play("Foot");
                            }
                            if (BackFootAnimation.isPlaying == false)
                            {
                                BackFootAnimation.Play("Foot Back");
                            }
                            if (!HammerAnimation.IsPlaying("chuizi"))
                            {
                                HammerAnimation.Play("chuizihuang");
                            }
                        }
                        else
                        {
                            if (FrontFootAnimation.isPlaying == true)
                            {
                                FrontFootAnimation.Stop();
                            }
                            if (BackFootAnimation.isPlaying == true)
                            {
                                BackFootAnimation.Stop();
                            }
                            if (!HammerAnimation.IsPlaying("chuizi"))
                            {
                                HammerAnimation.Stop();
                            }
                            if (FrontFootAnimation.isPlaying == false)
                            {
                                FrontFootAnimation.Play("jiojio-1");
                            }
                            if (BackFootAnimation.isPlaying == false)
                            {
                                BackFootAnimation.Play("jiojio-2");
                            }
                        }
                    }
                    else if (RB.velocity.x == 0 && myspeedy == 0)
                    {
                        if (FrontFootAnimation.isPlaying == true)
                        {
                            FrontFootAnimation.Stop();
                        }
                        if (BackFootAnimation.isPlaying == true)
                        {
                            BackFootAnimation.Stop();
                        }
                        if (!HammerAnimation.IsPlaying("chuizi"))
                        {
                            HammerAnimation.Stop();
                        }
                        if (!isGround)
                        {
                            if (FrontFootAnimation.isPlaying == false)
                            {
                                FrontFootAnimation.Play("jiojio-1");
                            }
                            if (BackFootAnimation.isPlaying == false)
                            {
                                BackFootAnimation.Play("jiojio-2");
                            }
                        }
                    }
                    if (Split_WaterParent.activeSelf)
                    {
                        Split_WaterParent.SetActive(false);
                    }
                    if (DrunkCharacter.gameObject.activeSelf)
                    {
                        DrunkCharacter.gameObject.SetActive(false);
                        Split_WaterParent.GetComponent<AudioSource>().Stop();
                    }
                    break;
                case Player_Status.Dead:
                    if (audioplayer.isPlaying == false)
                    {
                        audioplayer.PlayOneShot(help);
                    }
                    if (RB.bodyType != RigidbodyType2D.Static)
                    {
                        RB.bodyType = RigidbodyType2D.Static;
                    }
                    if (Split_WaterParent.activeSelf)
                    {
                        Split_WaterParent.SetActive(false);
                    }
                    break;
                case Player_Status.Dizz:
                    if (recover)
                    {
                        if (my_sprite.color != new Color32(255, 255, 255, 255) && RB.bodyType != RigidbodyType2D.Kinematic && !isblocked)
                        {
                            print("傀儡溺水恢复后颜色改变");
                            my_sprite.color = new Color32(255, 255, 255, 255);
                        }
                        if (!Split_WaterParent.activeSelf)
                        {
                            Split_WaterParent.SetActive(true);
                            Split_Small_Water[0].Play("water_split_small");
                            Split_Small_Water[1].Play("water_split_small 1");
                            Split_Small_Water[2].Play("water_split_small 1");
                            Split_Small_Water[3].Play("water_split_background");
                            Split_WaterParent.GetComponent<AudioSource>().PlayOneShot(split_water);
                        }
                        watercollider.position = RB.position;
                        if (!DrunkCharacter.gameObject.activeSelf)
                        {
                            DrunkCharacter.gameObject.SetActive(true);
                        }
                        DrunkCharacter.fillAmount = recovertime / OriginalRecovertime;
                    }
                    else
                    {
                        if (Split_WaterParent.activeSelf)
                        {
                            Split_WaterParent.SetActive(false);
                        }
                    }
                    // Water tint while still in the water, that is, Dizz without recovery; the
                    // recovery branch restores white.
                    if (my_sprite.color != new Color32(100, 200, 230, 255) && !recover && RB.bodyType != RigidbodyType2D.Kinematic && !isblocked)
                    {
                        print("溺水后颜色改变");
                        my_sprite.sprite = Dizz_sprite;
                        my_sprite.color = new Color32(100, 200, 230, 255);
                        my_frontfootcolor.color = my_sprite.color;
                        my_backfootcolor.color = my_sprite.color;
                        my_hammercolor.color = my_sprite.color;
                        FrontFootAnimation.Stop();
                        BackFootAnimation.Stop();
                        HammerAnimation.Stop();
                    }
                    else if (my_sprite.color != new Color32(255, 255, 255, 255) && recover && RB.bodyType != RigidbodyType2D.Kinematic && !isblocked)
                    {
                        print("溺水后开始恢复颜色改变");
                        my_sprite.color = new Color32(255, 255, 255, 255);
                    }
                    break;
            }
        }
        #endregion
        #region 本地客户端绘制钩子、运动轨迹以及所有基本函数的代码
        // Owner-only work: hook bookkeeping and collider, shock spreading over hooks, end-game UI,
        // the hook state machine, water recovery, chat sending, camera, aiming, facing, sounds,
        // jumping and movement.
        if (photonView.IsMine && PhotonNetwork.IsConnected)
        {
            #region 钩子连接玩家多少个
            // A player hook lets go when the hooked body swings its hammer, and drops to None if
            // the connected body is gone.
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                if (my_springjoint2d.connectedBody != null)
                {
                    if (my_springjoint2d.connectedBody.GetComponent<PlayerController>().HammerObj.enabled)
                    {
                        my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                        Mygouzi_Status = Gouzi_Status.None;
                    }
                }
                else
                {
                    Mygouzi_Status = Gouzi_Status.None;
                }

            }
            #endregion
            #region 钩子刺控制组件
            // While the rope is visible its edge collider and tail_Test follow it, and both switch
            // off with the rope.
            if (MyGouzi.enabled == true)
            {
                #region 开启钩子组件碰撞
                if (gouziColli.enabled == false)
                {
                    gouziColli.enabled = true;
                }
                gouziColli.GetComponent<tail_Test>().enabled = true;
                tempV2[0] = MyGouzi.GetPosition(0);
                tempV2[1] = MyGouzi.GetPosition(1);
                gouziColli.points = tempV2;
                #endregion
            }
            else if (gouziColli.enabled == true)
            {
                gouziColli.enabled = false;
                gouziColli.GetComponent<tail_Test>().enabled = false;
            }
            #endregion
            #region 电控制组件
            // Shock spreads along a player hook: when the hooked body is electrified, this body
            // copies its remaining time and is shocked too.
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                if (my_springjoint2d.connectedBody.GetComponent<PlayerController>().be_elected)
                {
                    elect_time = my_springjoint2d.connectedBody.GetComponent<PlayerController>().elect_time;
                    Be_Elec(elect_time);
                }
            }
            #endregion
            #region 主要管理左右跳按钮他们的启用器，还有主要刚体的启用器
            // Switches the end-game UI only when it disagrees with Out_Game; the chat block below
            // sets the same state every step while active.
            if (!Out_Game && UIManager.UI_For_Scuccess.activeSelf && Is_Actived)
            {
                if (!UIManager.Left_Button.activeSelf)
                {
                    UIManager.Left_Button.SetActive(true);
                }
                if (!UIManager.Right_Button.activeSelf)
                {
                    UIManager.Right_Button.SetActive(true);
                }
                if (UIManager.UI_For_Scuccess.activeSelf)
                {
                    UIManager.UI_For_Scuccess.SetActive(false);
                }
                if (RB.gravityScale != 4)
                {
                    RB.gravityScale = 4;
                }
            }
            else if (Out_Game && !UIManager.UI_For_Scuccess.activeSelf && Is_Actived)
            {
                if (UIManager.Left_Button.activeSelf)
                {
                    UIManager.Left_Button.SetActive(false);
                }
                if (UIManager.Right_Button.activeSelf)
                {
                    UIManager.Right_Button.SetActive(false);
                }
                if (!UIManager.UI_For_Scuccess.activeSelf)
                {
                    UIManager.UI_For_Scuccess.SetActive(true);
                }
                if (RB.gravityScale == 4)
                {
                    RB.gravityScale = 0;
                }
            }
            #endregion
            #region 所有类型钩子以及彻底无钩的衔接状态机
            switch (Mygouzi_Status)
            {
                case Gouzi_Status.Gouzi_Shenchu:
                    Mygouzishechu();
                    break;
                case Gouzi_Status.Gouzi_Suohui:
                    mygouzisuohui();
                    break;
                case Gouzi_Status.Gouzi_GouzhuQiang:
                    MygouzhuQiang();
                    break;
                case Gouzi_Status.Gouzi_GouzhuJuese:
                    MygouzhuJuese();
                    break;
                case Gouzi_Status.None:
                    MygouNone();
                    break;
            }
            #endregion
            #region 主要的状态机，活着溺水和无模状态的切换================================================
            // Water recovery: after leaving the water, recovertime counts down from 3 with splash
            // and drunk-bar effects, about 150 steps at a 0.02 s fixed step. Below 0 the body is
            // Alive and white again. Health, Ice, Fire and Hammer triggers set recovertime to 0 to
            // end it on the next step.
            if (recover)
            {
                recovertime -= Time.deltaTime;
                if (!Split_WaterParent.activeSelf)
                {
                    if (my_sprite.color != new Color32(255, 255, 255, 255))
                    {
                        print("出水后吐水的时候颜色改变");
                        my_sprite.color = new Color32(255, 255, 255, 255);
                    }
                    Split_WaterParent.SetActive(true);
                    Split_Small_Water[0].Play("water_split_small");
                    Split_Small_Water[1].Play("water_split_small 1");
                    Split_Small_Water[2].Play("water_split_small 1");
                    Split_Small_Water[3].Play("water_split_background");
                    Split_WaterParent.GetComponent<AudioSource>().PlayOneShot(split_water);
                }
                watercollider.position = RB.position;
                if (DrunkCharacter.gameObject.activeSelf == false)
                {
                    DrunkCharacter.gameObject.SetActive(true);
                }
                DrunkCharacter.fillAmount = recovertime / OriginalRecovertime;
                if (recovertime < 0)
                {
                    if (Split_WaterParent.activeSelf)
                    {
                        Split_WaterParent.SetActive(false);
                    }
                    if (DrunkCharacter.gameObject.activeSelf)
                    {
                        DrunkCharacter.gameObject.SetActive(false);
                        Split_WaterParent.GetComponent<AudioSource>().Stop();
                    }
                    recover = false;
                    recovertime = OriginalRecovertime;
                    My_Character = Player_Status.Alive;
                    if (my_frontfootcolor.color != new Color32(255, 255, 255, 255))
                    {
                        print("溺水后吐完水后颜色改变");
                        my_sprite.color = new Color32(255, 255, 255, 255);
                        my_frontfootcolor.color = my_sprite.color;
                        my_backfootcolor.color = my_sprite.color;
                        my_hammercolor.color = my_sprite.color;
                    }
                }
            }
            else
            {
                if (Split_WaterParent.activeSelf)
                {
                    Split_WaterParent.SetActive(false);
                }
            }
            #endregion
            #region 发言框里的代码
            // UIManager.Isaid marks a typed message; it is sent to all clients, including this
            // one, then cleared so it is sent once.
            if (Is_Actived)
            {
                if (UIManager.Isaid)
                {
                    photonView.RPC("Chat", RpcTarget.All, UIManager.My_Chat);
                    UIManager.My_Chat = "";
                    UIManager.Isaid = false;
                }
                if (Out_Game)
                {
                    if (UIManager.Left_Button.activeSelf)
                    {
                        UIManager.Left_Button.SetActive(false);
                    }
                    if (UIManager.Right_Button.activeSelf)
                    {
                        UIManager.Right_Button.SetActive(false);
                    }
                    if (!UIManager.UI_For_Scuccess.activeSelf)
                    {
                        UIManager.UI_For_Scuccess.SetActive(true);
                    }
                    if (RB.gravityScale != 0)
                    {
                        RB.gravityScale = 0;
                    }
                }
                else
                {
                    if (!UIManager.Left_Button.activeSelf)
                    {
                        UIManager.Left_Button.SetActive(true);
                    }
                    if (!UIManager.Right_Button.activeSelf)
                    {
                        UIManager.Right_Button.SetActive(true);
                    }
                    if (UIManager.UI_For_Scuccess.activeSelf)
                    {
                        UIManager.UI_For_Scuccess.SetActive(false);
                    }
                    if (RB.gravityScale != 4)
                    {
                        RB.gravityScale = 4;
                    }
                }

            }
            #endregion
            #region 激活状态的事件，这里包括摄像机跟随和点击操作了子物体状态机输入，还有移动输入
            // An inactive body drops its stored input, so it stands still when control moves to
            // its partner.
            if (!Is_Actived)
            {
                if (myspeedx != 0 || myspeedy != 0)
                {
                    myspeedx = 0;
                    myspeedy = 0;
                }
            }
            else
            {
                if (UIManager.Camera_Follow)
                {
                    Mycam.transform.position = new Vector3(transform.position.x, transform.position.y, Mycam.transform.position.z);
                }
                else
                {
                    // Single-finger drag pans the camera against the finger's motion, scaled by
                    // the step time: a 100-pixel move with a 0.02 s step moves the camera 2 units
                    // the other way.
                    if (Input.touchCount > 0 && Input.touchCount == 1)
                    {
                        if (Input.GetTouch(0).phase == TouchPhase.Began)
                        {
                            m_screenpoint1 = Input.GetTouch(0).position;
                        }
                        if (Input.GetTouch(0).phase == TouchPhase.Moved)
                        {
                            v.x = Input.GetTouch(0).deltaPosition.x * Time.deltaTime;
                            v.y = Input.GetTouch(0).deltaPosition.y * Time.deltaTime;
                            Mycam.transform.position += new Vector3(v.x, v.y, 0) * -1;
                        }
                    }
                }
                // In circle-button mode aiming is read only while the button exists and is shown.
                if (UIManager.CircleGou)
                {
                    if (Gouzi_Circle == null)
                    {
                        Gouzi_Circle = UIManager.Circle_Button;
                    }
                    if (Gouzi_Circle != null && Gouzi_Circle.activeSelf)
                    {
                        Gouzi(); //钩子类型状态机输入管理函数
                    }
                }
                else
                {
                    Gouzi(); //钩子类型状态机输入管理函数
                }
                // Applies the facing as a sign on originalx, writing the scale only when it
                // differs.
                if (FaceDirection)
                {
                    if (transform.localScale.x != originalx * -1)
                    {
                        transform.localScale = new Vector3(originalx * -1, transform.localScale.y, transform.localScale.z);
                    }
                }
                else
                {
                    if (transform.localScale.x != originalx * 1)
                    {
                        transform.localScale = new Vector3(originalx * 1, transform.localScale.y, transform.localScale.z);
                    }
                }
                //如果是活着的输入管理函数
                if (My_Character == Player_Status.Alive)
                {
                    #region 走和跳的音效
                    // Walk sound rules: start looping when moving on the ground, stop on standing
                    // still, and swap to the jump sound when leaving the ground because of a jump.
                    if (RB.velocity.x != 0 && !iswalking && isGround)
                    {
                        iswalking = true;
                        audioplayer2.clip = walk;
                        audioplayer2.Play();
                        audioplayer2.loop = true;
                    }
                    else if (RB.velocity.x == 0 && iswalking && isGround && myspeedy == 0)
                    {
                        iswalking = false;
                        audioplayer2.Stop();
                    }
                    else if (RB.velocity.x != 0 && iswalking && !isGround)
                    {
                        iswalking = false;
                        if (jumpPressed)
                        {
                            audioplayer2.Stop();
                            audioplayer.PlayOneShot(jump);
                        }
                        else
                        {
                            audioplayer2.Stop();
                        }
                    }
                    else if (RB.velocity.x == 0 && !isGround)
                    {
                        if (audioplayer2.isPlaying)
                        {
                            audioplayer2.Stop();
                        }
                    }
                    #endregion
                    // Jump handling runs before the move velocity is applied.
                    MyJump();
                    if (myspeedx != 0 || myspeedy != 0)
                    {
                        if (My_Character == Player_Status.Alive && !InWind)
                        {
                            // Input velocity is written only while the speed is at most 6, so
                            // faster hammer or mushroom motion is not overwritten here. Vertical
                            // input is used only with no horizontal input and replaces the whole
                            // velocity with (0, myspeedy).
                            if (myspeedy == 0 && myspeedx != 0 && Mathf.Abs(RB.velocity.x) <= 6)
                            {
                                RB.velocity = new Vector2(myspeedx, RB.velocity.y);
                            }
                            else if (myspeedx == 0 && myspeedy != 0 && Mathf.Abs(RB.velocity.y) <= 6)
                            {
                                RB.velocity = new Vector2(0, myspeedy);
                            }
                            if (isGround)
                            {
                                FrontFootAnimation.Play("Foot");
                                BackFootAnimation.Play("Foot Back");
                                if (!HammerAnimation.IsPlaying("chuizi"))
                                {
                                    HammerAnimation.Play("chuizihuang");
                                }
                            }
                            else
                            {
                                if (FrontFootAnimation.isPlaying == true)
                                {
                                    FrontFootAnimation.Stop();
                                }
                                if (BackFootAnimation.isPlaying == true)
                                {
                                    BackFootAnimation.Stop();
                                }
                                if (!HammerAnimation.IsPlaying("chuizi"))
                                {
                                    HammerAnimation.Stop();
                                }
                                if (FrontFootAnimation.isPlaying == false)
                                {
                                    FrontFootAnimation.Play("jiojio-1");
                                }
                                if (BackFootAnimation.isPlaying == false)
                                {
                                    BackFootAnimation.Play("jiojio-2");
                                }
                            }
                        }
                    }
                    // With no horizontal or vertical speed the walk animations stop, and in the
                    // air the foot poses play.
                    if (RB.velocity.x == 0 && myspeedy == 0)
                    {
                        if (FrontFootAnimation.isPlaying == true)
                        {
                            FrontFootAnimation.Stop();
                        }
                        if (BackFootAnimation.isPlaying == true)
                        {
                            BackFootAnimation.Stop();
                        }
                        if (!HammerAnimation.IsPlaying("chuizi"))
                        {
                            HammerAnimation.Stop();
                        }
                        if (!isGround)
                        {
                            if (FrontFootAnimation.isPlaying == false)
                            {
                                FrontFootAnimation.Play("jiojio-1");
                            }
                            if (BackFootAnimation.isPlaying == false)
                            {
                                BackFootAnimation.Play("jiojio-2");
                            }
                        }
                    }
                }
                else if (iswalking)
                {
                    iswalking = false;
                    audioplayer2.Stop();
                }
            }
            #endregion
        }
        #endregion
        #region 非主本体客户端绘制钩子的弹力代码
        // Spring frequency for a body hooked to a wall while others hang on it: it eases toward 1,
        // or toward 0.3 inside a Frequency zone, by 0.02 per step with a floor of 0.25.
        if (connectedmeamount > 0 && Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
        {
            if (my_springjoint2d.frequency != 1 && !FrequencyChange)
            {
                my_springjoint2d.frequency = Mathf.MoveTowards(my_springjoint2d.frequency, 1, 0.02f);
            }
            else if (FrequencyChange)
            {
                if (my_springjoint2d.frequency != 0.3f)
                {
                    my_springjoint2d.frequency = Mathf.MoveTowards(my_springjoint2d.frequency, 0.3f, 0.02f);
                }
                if (my_springjoint2d.frequency < 0.25f)
                {
                    my_springjoint2d.frequency = 0.25f;
                }
            }
        }
        else if (connectedmeamount == 0 && Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
        {
            // A wall hook with nothing attached: inside a Frequency zone beyond gouziLength the
            // frequency is 1 - distance / 25, so a distance of 10 gives 0.6 and 20 gives 0.2,
            // clamped to 0.25. Within the length it is 2, and outside the zone it creeps to 2 at
            // 0.002 per step, 500 steps from 1.
            if (FrequencyChange && Vector2.Distance(transform.position, Archorpoint.position) > gouziLength)
            {
                my_springjoint2d.frequency = 1 - (Vector2.Distance(transform.position, Archorpoint.position) / 25);
                if (my_springjoint2d.frequency < 0.25f)
                {
                    my_springjoint2d.frequency = 0.25f;
                }
            }
            else if (FrequencyChange && Vector2.Distance(transform.position, Archorpoint.position) <= gouziLength)
            {
                if (my_springjoint2d.frequency != 2)
                {
                    my_springjoint2d.frequency = 2;
                }
            }
            else if (my_springjoint2d.frequency != 2 && !FrequencyChange)
            {
                my_springjoint2d.frequency = Mathf.MoveTowards(my_springjoint2d.frequency, 2, 0.002f);
            }
        }

        // For a player hook, on every copy: a missing connected body drops the hook and ends this
        // step. If the hooked body is on a wall, the spring eases toward 2 when neither body is in
        // a Frequency zone and toward 1 when both are; otherwise it eases toward 1. A dead target
        // releases the hook.
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
        {
            if (my_springjoint2d.connectedBody == null && Mygouzi_Status != Gouzi_Status.None)
            {
                Mygouzi_Status = Gouzi_Status.None;
                return;
            }
            if (my_springjoint2d.connectedBody.GetComponent<PlayerController>().Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
            {
                #region 绳索频率变化代码
                if (my_springjoint2d.frequency != 2 && !FrequencyChange && !my_springjoint2d.connectedBody.GetComponent<PlayerController>().FrequencyChange)
                {
                    my_springjoint2d.frequency = Mathf.MoveTowards(my_springjoint2d.frequency, 2, 0.02f);
                }
                else if (my_springjoint2d.frequency != 1 && FrequencyChange && my_springjoint2d.connectedBody.GetComponent<PlayerController>().FrequencyChange)
                {
                    my_springjoint2d.frequency = Mathf.MoveTowards(my_springjoint2d.frequency, 1, 0.02f);
                }
                #endregion
            }
            else
            {
                if (my_springjoint2d.frequency != 1)
                {
                    my_springjoint2d.frequency = Mathf.MoveTowards(my_springjoint2d.frequency, 1, 0.02f);
                }
            }
            if (my_springjoint2d.connectedBody.GetComponent<PlayerController>().My_Character == Player_Status.Dead && Mygouzi_Status != Gouzi_Status.None)
            {
                Mygouzi_Status = Gouzi_Status.None;
            }

        }
        #endregion
    }
    #region 长期无法修改状态的代码
    /// <summary>
    /// Owner-only death timer: a living body keeps recovertime at 0. A dead body counts deathtime
    /// down and, once below 0, asks every client to run RecoverFromDeath; that RPC clears death,
    /// which stops the repeats.
    /// </summary>
    private void LateUpdate()
    {
        if (photonView.IsMine && PhotonNetwork.IsConnected)
        {
            #region 长期处于活的的情况下，回血时间条重置
            if (My_Character == Player_Status.Alive && recovertime != 0)
            {
                recovertime = 0;
            }
            #endregion
            if (death && My_Character == Player_Status.Dead)
            {
                // A partner without its own respawn point borrows the main body's; a main body
                // without one stays dead.
                if (HitRespawn == null && IsBenti == false)
                {
                    HitRespawn = First_player.HitRespawn;
                }
                else if (HitRespawn == null && IsBenti)
                {
                    return;
                }
                deathtime -= Time.deltaTime;
                if (deathtime < 0)
                {
                    photonView.RPC("RecoverFromDeath", RpcTarget.All);
                }
            }
        }
    }
    #endregion
    #region 自动伸缩钩子的瞄准线功能
    /// <summary>
    /// Casts the aim ray up to gouziLength against Mymask, ends the aim line at the hit point or at
    /// full length, and stores the end in gouzidian for the hook. With no hit, from (0,0) with
    /// direction (0.6,0.8) and length 10, the line ends at (6,8,0).
    /// </summary>
    private void Aimline()
    {
        LR.SetPosition(0, transform.position);
        MyRay.origin = transform.position;
        if (!UIManager.CircleGou)
        {
            // Screen mode aims from the body toward the touched world point; circle mode aims from
            // the button centre toward the finger, so the button works like a joystick.
            MyRay.direction = (AimlineEndPosition_Screen - transform.position).normalized;
        }
        else
        {
            MyRay.direction = (AimlineEndPosition_UI - button_Center).normalized;
        }
        Myhit = Physics2D.Raycast(MyRay.origin, MyRay.direction, gouziLength, Mymask);
        if (Myhit)
        {
            if (Myhit.collider != null)
            {
                // The hit tag is kept for sync; Gou and Player targets turn the line green,
                // anything else light grey.
                gouzhudewutitag_ForKuilei = Myhit.transform.tag;
                LR.SetPosition(1, Myhit.point);
                if (Myhit.collider.CompareTag("Gou"))
                {
                    LR.material.color = new Color32(0, 255, 0, 255);
                }
                else if (Myhit.collider.CompareTag("Player"))
                {
                    LR.material.color = new Color32(0, 255, 0, 255);
                }
                else
                {
                    LR.material.color = new Color32(222, 222, 222, 255);
                }
            }
            else
            {
                gouzhudewutitag_ForKuilei = string.Empty;
            }
        }
        else
        {
            Vector3 vec = new Vector3(MyRay.direction.x * gouziLength, MyRay.direction.y * gouziLength, 0) + transform.position;
            LR.SetPosition(1, vec);
            LR.material.color = new Color32(222, 222, 222, 255);
        }
        gouzidian = LR.GetPosition(1);
    }
    #endregion
    #region 无模钩子的函数
    /// <summary>
    /// Shooting hook: the tip moves 100 units per second, 2 units per 0.02 s step, toward
    /// gouzidian. On arrival the last aim hit decides: Gou or ElecGou makes a wall hook on the
    /// moved anchor, Player makes a player hook that raises that body's count, and anything else,
    /// or no hit, retracts.
    /// </summary>
    void Mygouzishechu()
    {
        gouziyidongdian = Vector3.MoveTowards(gouziyidongdian, gouzidian, Time.deltaTime * 100);
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, gouziyidongdian);
        if (gouziyidongdian == gouzidian)
        {
            if (Myhit)
            {
                if (Myhit.collider.CompareTag("Gou") || Myhit.collider.CompareTag("ElecGou"))
                {
                    #region 区分钩子到底有没有钩住钩子
                    Archorpoint.position = gouzidian;
                    // The wall point is synced so remote copies can move their own anchor.
                    Kuilei_Gouzidian = gouzidian;
                    Mygouzi_Status = Gouzi_Status.Gouzi_GouzhuQiang;
                    my_springjoint2d.enabled = true;
                    my_springjoint2d.connectedBody = Archorpoint.GetComponent<Rigidbody2D>();
                    audioplayer.PlayOneShot(gouzhuqiang);
                    #endregion
                }
                else if (Myhit.collider.CompareTag("Player"))
                {
                    // The target's RandomID is synced so remote copies can find the same body in
                    // AllPlayers.
                    TargetID = Myhit.transform.GetComponent<PlayerController>().RandomID;
                    my_springjoint2d.enabled = true;
                    my_springjoint2d.connectedBody = Myhit.collider.GetComponent<Rigidbody2D>();
                    Mygouzi_Status = Gouzi_Status.Gouzi_GouzhuJuese;
                    Myhit.collider.GetComponent<PlayerController>().connectedmeamount++;
                    audioplayer.PlayOneShot(gouzhujuese);
                }
                else
                {
                    #region 玩家本体勾上了其他碰撞，但不是属于钩子、钩住的头和勾住的玩家其中任何一种
                    my_springjoint2d.enabled = false;
                    Mygouzi_Status = Gouzi_Status.Gouzi_Suohui;
                    audioplayer.PlayOneShot(gouzhustone);
                    #endregion
                }
            }
            else
            {
                #region 玩家的钩子没有钩住任何东西
                Mygouzi_Status = Gouzi_Status.Gouzi_Suohui;
                my_springjoint2d.enabled = false;
                #endregion
            }
        }
    }
    /// <summary>
    /// Keeps the rope drawn between the body and the wall anchor.
    /// </summary>
    void MygouzhuQiang()
    {
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, Archorpoint.transform.position);
    }
    /// <summary>
    /// Keeps the rope drawn to the hooked body while the joint still has one.
    /// </summary>
    void MygouzhuJuese()
    {
        if (my_springjoint2d.connectedBody != null)
        {
            MyGouzi.SetPosition(0, transform.position);
            MyGouzi.SetPosition(1, my_springjoint2d.connectedBody.transform.position);
        }
    }
    /// <summary>
    /// No hook: the joint is off and the hidden rope is parked at (0,500), so its stale points are
    /// not left where the last hook was.
    /// </summary>
    void MygouNone()
    {
        if (my_springjoint2d.enabled == true)
        {
            my_springjoint2d.enabled = false;
        }
        if (MyGouzi.enabled == true)
        {
            MyGouzi.enabled = false;
            MyGouzi.SetPosition(0, new Vector3(0, 500, 0));
            MyGouzi.SetPosition(1, new Vector3(0, 500, 0));
        }
    }
    /// <summary>
    /// Retracting: the tip returns at 100 units per second. MoveTowards lands exactly on the
    /// target, so the equality check ends the hook in None.
    /// </summary>
    void mygouzisuohui()
    {
        gouziyidongdian = Vector3.MoveTowards(gouziyidongdian, transform.position, Time.deltaTime * 100);
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, gouziyidongdian);
        if (MyGouzi.GetPosition(1) == transform.position)
        {
            #region 玩家钩子收回结束告知我的钩子状态没有做任何事情
            Mygouzi_Status = Gouzi_Status.None;
            #endregion
        }
    }
    #endregion
    #region 输入相关的状态机
    /// <summary>
    /// Handles touch i for aiming. In screen mode, touches in the button areas (bottom-left under
    /// 33% width, bottom-right over 72% width, both under 26% height, and the left strip under 7.5%
    /// width and 40% height) cancel the aim without firing. On 1920x1080, a touch at (300,200) is
    /// inside the bottom-left area.
    /// </summary>
    private void Align(int i) //钩子状态机制和输入管理函数
    {
        if (!UIManager.CircleGou)
        {
            if ((Input.touches[i].position.x < 0.33 * Screen.width && Input.touches[i].position.y < 0.26 * Screen.height) || (Input.touches[i].position.x > 0.72 * Screen.width && Input.touches[i].position.y < 0.26 * Screen.height) || (Input.touches[i].position.x < 0.075 * Screen.width && Input.touches[i].position.y < 0.4 * Screen.height))
            {
                if (AimTouchID == Input.touches[i].fingerId)
                {
                    AimTouchID = -1;
                    AimAlready = false;
                }
            }
            else
            {
                // A new aim starts only when no finger is aiming and the hook is idle or attached,
                // not while it is shooting or retracting. The finger already aiming keeps
                // updating.
                if ((!AimAlready && (Mygouzi_Status == Gouzi_Status.None || Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese || Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)) || AimTouchID == Input.touches[i].fingerId)
                {
                    Vector3 RayfromScreenPoint = new Vector3(Camera.main.ScreenToWorldPoint(Input.touches[i].position).x, Camera.main.ScreenToWorldPoint(Input.touches[i].position).y, 0);
                    AimlineEndPosition_Screen = RayfromScreenPoint; //屏幕上鼠标点击位置的世界向量坐标v3
                    Aimline();
                    AimTouchID = Input.touches[i].fingerId;
                    AimAlready = true;
                    // Releasing the aiming finger fires: a player hook is released with a count
                    // decrement, and the tip restarts from the body in the shooting state. A
                    // non-living body clears the aim without firing.
                    if (Input.touches[i].phase == TouchPhase.Ended)
                    {
                        AimTouchID = -1;
                        AimAlready = false;
                        if (My_Character != Player_Status.Alive)
                        {
                            return;
                        }
                        else
                        {
                            gouziyidongdian = transform.position;
                            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                            {
                                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1; //钩住的玩家应当减去1次数
                            }
                            Mygouzi_Status = Gouzi_Status.Gouzi_Shenchu;
                            MyGouzi.enabled = true;
                        }
                    }
                }
            }
        }
        else
        {
            // Circle mode listens only to the right 34% of the screen above 30% height; releasing
            // there fires, and leaving the area cancels the aim.
            if (Input.touches[i].position.x > 0.66 * Screen.width && Input.touches[i].position.y > 0.3 * Screen.height && Input.touches[i].position.y < Screen.height)
            {
                if ((!AimAlready && (Mygouzi_Status == Gouzi_Status.None || Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese || Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)) || AimTouchID == Input.touches[i].fingerId)
                {
                    AimlineEndPosition_UI = Input.touches[i].position; //圆盘瞄准线的向量坐标v2
                    AimTouchID = Input.touches[i].fingerId;
                    AimAlready = true;
                    Aimline();
                }
                if (AimTouchID == Input.touches[i].fingerId)
                {
                    if (Input.touches[i].phase == TouchPhase.Ended)
                    {
                        AimTouchID = -1;
                        AimAlready = false;
                        if (My_Character != Player_Status.Alive)
                        {
                            return;
                        }
                        gouziyidongdian = transform.position;
                        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                        {
                            my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1; //钩住的玩家应当减去1次数
                        }
                        Mygouzi_Status = Gouzi_Status.Gouzi_Shenchu;
                        MyGouzi.enabled = true;
                    }
                }
            }
            else
            {
                if (AimTouchID == Input.touches[i].fingerId)
                {
                    AimTouchID = -1;
                    AimAlready = false;
                }
            }
        }
    }
    /// <summary>
    /// Reads aiming each owner step. Touches go through Align only while the camera follows, so
    /// free-camera drags don't aim. If aiming continues but the aiming finger is no longer among
    /// the touches, the hook fires as if it had been released.
    /// </summary>
    void Gouzi()
    {
        if (Input.touchCount > 0 && UIManager.Camera_Follow)
        {
            Touchaccount = Input.touchCount;
            for (int a = 0; a < Touchaccount; a++)
            {
                Align(a);
            }
        }
        if (AimAlready)
        {
            if (Input.touchCount == 0)
            {
                AimTouchID = -1;
                AimAlready = false;
                if (My_Character != Player_Status.Alive)
                {
                    return;
                }
                gouziyidongdian = transform.position;
                if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                {
                    my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                }
                Mygouzi_Status = Gouzi_Status.Gouzi_Shenchu;
                MyGouzi.enabled = true;
            }
            else if (Input.touchCount > 0)
            {
                foreach (Touch tempTouch in Input.touches)
                {
                    if (tempTouch.fingerId == AimTouchID)
                    {
                        return;
                    }
                }
                AimTouchID = -1;
                AimAlready = false;
                if (My_Character != Player_Status.Alive)
                {
                    return;
                }
                gouziyidongdian = transform.position;
                if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                {
                    my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount -= 1;
                }
                Mygouzi_Status = Gouzi_Status.Gouzi_Shenchu;
                MyGouzi.enabled = true;
            }
        }
        else
        {
            return;
        }
    }
    /// <summary>
    /// Move-button handler; it only takes effect on the body under control.
    /// </summary>
    public void left()
    {
        if (!Is_Actived)
        {
            return;
        }
        myspeedx = -speedx;
    }
    public void right()
    {
        if (!Is_Actived)
        {
            return;
        }
        myspeedx = speedx;
    }
    /// <summary>
    /// Vertical input, used while hooked to climb; blocked while dizzy.
    /// </summary>
    public void up()
    {
        if (!Is_Actived)
        {
            return;
        }
        if (My_Character == Player_Status.Dizz)
        {
            return;
        }
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
        {
            myspeedy = speedx * 1;
        }
        else if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
        {
            myspeedy = speedx * 1;
        }
        else
        {
            myspeedy = speedx;
        }
    }
    public void down()
    {
        if (!Is_Actived)
        {
            return;
        }
        if (My_Character == Player_Status.Dizz)
        {
            return;
        }
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
        {
            myspeedy = -speedx * 1;
        }
        else if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
        {
            myspeedy = -speedx * 1;
        }
        else
        {
            myspeedy = -speedx;
        }
    }
    /// <summary>
    /// Release handler that clears both input speeds so the friction code can stop the body.
    /// </summary>
    public void none()
    {
        if (!Is_Actived)
        {
            return;
        }
        myspeedx = 0;
        print("这里嘛");
        myspeedy = 0;
    }
    /// <summary>
    /// Starts the charge on every client so each copy's Hammerpower grows. The hit body reads power
    /// from its own client's copy of the swinger.
    /// </summary>
    public void HammerHold()
    {
        if (!Is_Actived)
        {
            return;
        }
        if (My_Character == Player_Status.Dizz || My_Character == Player_Status.Ice || My_Character == Player_Status.Elec)
        {
            return;
        }
        else
        {
            photonView.RPC("HoldMyHammer", RpcTarget.All);

        }
    }
    /// <summary>
    /// Swings the hammer: stunned bodies call for help instead, with a one-second cooldown. A
    /// normal swing drops any hook, enables a wider hit collider for 0.1 s and restarts the swing
    /// animation from its first frame. Stopping the charge keeps whatever power has built up.
    /// </summary>
    public void Hammer()
    {
        if (!Is_Actived)
        {
            return;
        }
        if (be_elected)
        {
            return;
        }
        if (My_Character == Player_Status.Dizz || My_Character == Player_Status.Ice)
        {
            if (!helppressed)
            {
                audioplayer.PlayOneShot(help);
                helpsignal.SetActive(true);
                helppressed = true;
                StartCoroutine(HelpPressedOff());
            }
            return;
        }
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese && photonView.IsMine && PhotonNetwork.IsConnected)
        {
            my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
            print("删除点33333");
            my_springjoint2d.connectedBody = null;
        }
        Mygouzi_Status = Gouzi_Status.None;
        HammerObj.enabled = true;
        HammerObj.transform.localScale = new Vector3(4.4f, 2.4f, 2f);
        HammerAnimation.Stop();
        HammerAnimation["chuizi"].time = 0; //确保关键帧能一直从最开始开始
        HammerAnimation.Play("chuizi"); //播放锤子动画
        StartCoroutine(HammerOff());
        audioplayer.PlayOneShot(hammerwave);
        if (Hammer_Start_Hold)
        {
            Hammer_Start_Hold = false;
        }
    }
    /// <summary>
    /// Queues a jump for MyJump when jumps remain; dizzy bodies can't jump.
    /// </summary>
    public void Jump()
    {
        if (!Is_Actived)
        {
            return;
        }
        if (My_Character == Player_Status.Dizz)
        {
            return;
        }
        if (jumpCount > 0)
        {
            jumpPressed = true;
        }
    }
    #endregion
    #region 碰撞体和触发器函数
    /// <summary>
    /// Owner-only trigger entry: applies the effects of checkpoints, water, spikes, healing, wind,
    /// mushrooms, ice, electricity, fire, hammer hits, frequency zones, infinite jump, level end
    /// and tutorial reveals, each chosen by the collider's tag.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            return;
        }
        else
        {
            if (collision.CompareTag("Respawn"))
            {
                HitRespawn = collision.transform;
                print("存储复活点!");
            }
            else if (collision.CompareTag("PlayerWater"))
            {
                if (On_Fire)
                {
                    Be_Off_Fire();
                }
            }
            else if (collision.CompareTag("Dizz"))
            {
                if (On_Fire)
                {
                    Be_Off_Fire();
                }
                // Bodies that are shocked, frozen or dead ignore water; others become dizzy, stop
                // any recovery and drop their hook.
                if (My_Character == Player_Status.Elec || My_Character == Player_Status.Ice || My_Character == Player_Status.Dead)
                {
                    return;
                }
                if (My_Character != Player_Status.Dizz)
                {
                    My_Character = Player_Status.Dizz;
                }
                recover = false;
                recovertime = OriginalRecovertime;
                if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                {
                    my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                    print("删除点4444");
                    #region 钩子停止工作
                    Mygouzi_Status = Gouzi_Status.None;
                    #endregion
                }
                else if (Mygouzi_Status != Gouzi_Status.None)
                {
                    #region  钩子停止工作
                    Mygouzi_Status = Gouzi_Status.None;
                    #endregion
                }
                my_sprite.sprite = Dizz_sprite;
                my_sprite.color = new Color32(100, 200, 230, 255);
                print("本体溺水后颜色改变");
                my_frontfootcolor.color = my_sprite.color;
                my_backfootcolor.color = my_sprite.color;
                my_hammercolor.color = my_sprite.color;
                FrontFootAnimation.Stop();
                BackFootAnimation.Stop();
                HammerAnimation.Stop();
                return;
            }
            else if (collision.CompareTag("Dead"))
            {
                if (My_Character == Player_Status.Ice)
                {
                    return;
                }
                // Spikes kill unless frozen: the body freezes static, draws up to four spike
                // indices without replacement and sends them in one RPC. With two indices left,
                // the array becomes {a, b, -1, -1} and is sent after the second draw; an empty
                // pool sends nothing.
                if (RB.bodyType != RigidbodyType2D.Static)
                {
                    RB.bodyType = RigidbodyType2D.Static;
                }
                int index;
                int[] Ci_ID = { -1, -1, -1, -1 }; //碰到死亡的时候产生随机取刺的代码，一次性取出4根，取完或者取到4根就一次性发送给所有人
                for (int i = 0; i < 4; i++)
                {
                    if (ci.Count == 0)
                    {
                        break;
                    }
                    index = UnityEngine.Random.Range(0, ci.Count);
                    Ci_ID[i] = ci[index];
                    ci.Remove(ci[index]);
                    print("库里还剩余" + ci.Count + "根刺");
                    if (i == 3 || ci.Count == 0)
                    {
                        photonView.RPC("QuCi", RpcTarget.All, Ci_ID);
                    }
                }
                if (On_Fire)
                {
                    Be_Off_Fire();
                }
                audioplayer.PlayOneShot(help);
                print("播放死亡音效");
                #region 所有死亡判定下的操作
                if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
                {
                    my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                    print("删除点5555555");
                    Mygouzi_Status = Gouzi_Status.None;
                }
                else if (Mygouzi_Status != Gouzi_Status.None)
                {
                    Mygouzi_Status = Gouzi_Status.None;
                }
                #endregion
                My_Character = Player_Status.Dead;
                death = true;
            }
            else if (collision.CompareTag("Health"))
            {
                // Healing ends an ongoing water recovery at once.
                if (recover)
                {
                    recovertime = 0;
                }
            }
            else if (collision.CompareTag("Fengche"))
            {
                // Wind sets a fixed push of 3 units per second, or -3 in reverse zones, while
                // InWind suspends friction.
                InWind = true;
                RB.velocity = new Vector2(3, RB.velocity.y);
            }
            else if (collision.CompareTag("Mushroom_Up"))
            {
                RB.velocity = new Vector2(RB.velocity.x, 30);
            }
            else if (collision.CompareTag("Mushroom_Right"))
            {
                if (!MushPushed)
                {
                    // Side mushrooms launch 30 units sideways and 10 up, once per entry.
                    MushroomEnter = true;
                    RB.velocity = new Vector2(30, RB.velocity.y + 10);
                    MushPushed = true;
                }
            }
            else if (collision.CompareTag("Mushroom_Left"))
            {
                if (!MushPushed)
                {
                    MushroomEnter = true;
                    RB.velocity = new Vector2(-30, RB.velocity.y + 10);
                    MushPushed = true;
                }
            }
            else if (collision.CompareTag("FengcheReverse"))
            {
                InWind = true;
                RB.velocity = new Vector2(-3, RB.velocity.y);
            }
            else if (collision.CompareTag("Ice"))
            {
                if (recover)
                {
                    recovertime = 0;
                    if (DrunkCharacter.gameObject.activeSelf)
                    {
                        DrunkCharacter.gameObject.SetActive(false);
                    }
                }
                if (On_Fire)
                {
                    Be_Off_Fire();
                }
                if (!ice.gameObject.activeSelf)
                {
                    ice.gameObject.SetActive(true);
                    photonView.RPC("IceOnforallRPC", RpcTarget.All);
                }
            }
            else if (collision.CompareTag("Elec"))
            {
                // Only living or dizzy bodies are shocked. Layer 9 sources pass on the shock time
                // of their owner's body (under a layer-15 parent it is found among the
                // grandparent's children), layer 11 sources give 3 s, and other layers keep the
                // current elect_time.
                if (My_Character == Player_Status.Alive || My_Character == Player_Status.Dizz)
                {
                    if (collision.gameObject.layer == 9)
                    {
                        if (collision.transform.parent.gameObject.layer == 15)
                        {
                            elect_time = collision.transform.parent.parent.GetComponentInChildren<PlayerController>().elect_time;
                        }
                        else
                        {
                            if (collision.GetComponentInParent<PlayerController>().elect_time >= 0)
                            {
                                elect_time = collision.GetComponentInParent<PlayerController>().elect_time;
                            }
                        }
                    }
                    else if (collision.gameObject.layer == 11)
                    {
                        elect_time = 3;
                    }
                    Be_Elec(elect_time);
                }
            }
            else if (collision.CompareTag("Fire"))
            {
                if (On_Fire)
                {
                    return;
                }
                // Fire dries a recovering dizzy body with smoke, but Be_On_Fire only ignites Alive
                // or electrified bodies, so it is not lit here. A frozen body thaws through the
                // ice RPC first.
                if (My_Character == Player_Status.Dizz)
                {
                    if (recover && recovertime != 0)
                    {
                        recovertime = 0;
                        #region 动画的烟雾
                        smoke.gameObject.SetActive(true);
                        smoke.transform.parent.GetComponent<AudioSource>().PlayOneShot(smoke_audio);
                        smoke.Play("smoke", 0, 0);
                        #endregion
                    }
                }
                else if (My_Character == Player_Status.Ice)
                {
                    if (ice.gameObject.activeSelf)
                    {
                        photonView.RPC("IceOffforallRPC", RpcTarget.All);
                        #region 动画的烟雾
                        smoke.gameObject.SetActive(true);
                        smoke.transform.parent.GetComponent<AudioSource>().PlayOneShot(smoke_audio);
                        smoke.Play("smoke", 0, 0);
                        #endregion
                    }
                }
                Be_On_Fire();
            }
            else if (collision.CompareTag("Hammer"))
            {
                if (!beHammered)
                {
                    if (be_elected)
                    {
                        ElectriOff();
                    }
                    // Knockback from the hammer holder: at power 10, toward a point 6 units above
                    // the body; otherwise straight away plus 15 up. Hammer at (0,0) and body at
                    // (2,0) give about (3.16, 9.49) at power 10, and (15, 15) at power 15.
                    Vector2 hammerpos = collision.transform.parent.transform.position;
                    int hammercurrentpower = collision.transform.parent.GetComponent<PlayerController>().Hammerpower;
                    if (hammercurrentpower == 10)
                    {
                        RB.AddForce((RB.position + Vector2.up * 6 - hammerpos).normalized * hammercurrentpower, ForceMode2D.Impulse);
                    }
                    else
                    {
                        RB.AddForce((RB.position - hammerpos).normalized * hammercurrentpower + Vector2.up * 15, ForceMode2D.Impulse);
                    }
                    // The 0.3 s beHammered window stops double hits and keeps friction off.
                    beHammered = true;
                    if (recover)
                    {
                        recovertime = 0;
                        BeHit_Spliwater.Play("water_be_Hit");
                        audioplayer.PlayOneShot(Big_water);
                    }
                    if (!CianimtionBofang)
                    {
                        cianimation.Play("ci");
                        CianimtionBofang = true;
                    }
                    audioplayer.PlayOneShot(hammerattack);
                    StartCoroutine(BeHammerOff());
                }
            }
            else if (collision.CompareTag("Frequency"))
            {
                FrequencyChange = true;
            }
            else if (collision.CompareTag("InfiniteJump"))
            {
                InfiniteJump = true;
            }
            else if (collision.CompareTag("OutGame"))
            {
                Out_Game = true;
            }
            else if (collision.CompareTag("Arrived"))
            {
                // Only the first arrival per UIManager is recorded: the main body logs its time,
                // and the best time per scene is kept in PlayerPrefs, where a lower Score replaces
                // the stored one.
                Time_Caculate Timecaculater = UIManager.GetComponent<Time_Caculate>();
                if (Timecaculater.hasarrived == false)
                {
                    Timecaculater.hasarrived = true;
                }
                else
                {
                    return;
                }
                if (IsBenti)
                {
                    switch (SceneManager.GetActiveScene().name) //数据统计用的匹配
                    {
                        case "新“动”培训大会一":
                            guankaname = "PeiXunOne";
                            break;
                        case "新“动”培训大会二":
                            guankaname = "PeiXunTwo";
                            break;
                        case "新“动”培训大会三":
                            guankaname = "PeiXunThree";
                            break;
                        case "森林冬季御寒大会":
                            guankaname = "Winter";
                            break;
                        case "森林反恐大会":
                            guankaname = "Terrist";
                            break;
                        case "森林运动会一":
                            guankaname = "YundongOne";
                            break;
                        case "森林运动会二":
                            guankaname = "YundongTwo";
                            break;
                        case "森林防火大会":
                            guankaname = "Fire";
                            break;
                        case "Tutourial":
                            guankaname = "Tutourial";
                            break;
                    }
                }
                if (IsBenti == true) //统计游戏数据要求是本体过关的用时
                {
                    maidian.GameDataAcquires("FinishTime" + guankaname, Timecaculater.Score);
                }
                if (PlayerPrefs.HasKey(SceneManager.GetActiveScene().name))
                {
                    if (PlayerPrefs.GetInt(SceneManager.GetActiveScene().name) > Timecaculater.Score)
                    {
                        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, Timecaculater.Score);
                        Timecaculater.BestHour.text = Timecaculater.Hour.text + ":";
                        Timecaculater.BestMinute.text = Timecaculater.Minute.text + ":";
                        Timecaculater.BestSecond.text = Timecaculater.Second.text;
                        if (Timecaculater.BestHour.GetComponent<RectTransform>().anchoredPosition != new Vector2(56, 0))
                        {
                            Timecaculater.BestHour.GetComponent<RectTransform>().anchoredPosition = new Vector2(56, 0);
                        }
                    }
                }
                else
                {
                    PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, Timecaculater.Score);
                    Timecaculater.BestHour.text = Timecaculater.Hour.text + ":";
                    Timecaculater.BestMinute.text = Timecaculater.Minute.text + ":";
                    Timecaculater.BestSecond.text = Timecaculater.Second.text;
                    if (Timecaculater.BestHour.GetComponent<RectTransform>().anchoredPosition != new Vector2(56, 0))
                    {
                        Timecaculater.BestHour.GetComponent<RectTransform>().anchoredPosition = new Vector2(56, 0);
                    }
                }

                // Announces the finish on the chat channel named after the room.
                UIManager.Chat_Manager.chatClient.PublishMessage(PhotonNetwork.CurrentRoom.Name, "完成了本关卡，用时" + Timecaculater.Hour.text + "小时" + Timecaculater.Minute.text + "分钟" + Timecaculater.Second.text + "秒");
            }
            else if (collision.CompareTag("Tuturial1"))
            {
                // Tutorial triggers reveal one UI control each for the owner.
                if (!photonView.IsMine && PhotonNetwork.IsConnected)
                {
                    return;
                }
                UIManager.Left_Button.SetActive(true);
                UIManager.Right_Button.SetActive(true);
            }
            else if (collision.CompareTag("Tuturial2"))
            {
                if (!photonView.IsMine && PhotonNetwork.IsConnected)
                {
                    return;
                }
                UIManager.Jump_Button.SetActive(true);
            }
            else if (collision.CompareTag("Tuturial3"))
            {
                if (!photonView.IsMine && PhotonNetwork.IsConnected)
                {
                    return;
                }
                UIManager.Circle_Button.SetActive(true);
            }
            else if (collision.CompareTag("Tuturial4"))
            {
                if (!photonView.IsMine && PhotonNetwork.IsConnected)
                {
                    return;
                }
                UIManager.Hammer_Button.SetActive(true);
            }
            else if (collision.CompareTag("Tuturial5"))
            {
                if (!photonView.IsMine && PhotonNetwork.IsConnected)
                {
                    return;
                }
                UIManager.Blackboard.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Owner-only overlap: re-applies checkpoint, water, shock, ice, fire, spikes, healing and wind
    /// while inside, so effects return after being cleared, for example dizziness once a shock
    /// wears off while still in water.
    /// </summary>
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            return;
        }
        if (collision.CompareTag("Respawn"))
        {
            if (HitRespawn != collision.transform)
            {
                HitRespawn = collision.transform;
                print("存储复活点!");
            }
        }
        else if (collision.CompareTag("Dizz"))
        {
            if (On_Fire)
            {
                Be_Off_Fire();
            }
            if (My_Character == Player_Status.Elec || My_Character == Player_Status.Ice || My_Character == Player_Status.Dead)
            {
                return;
            }
            if (My_Character != Player_Status.Dizz)
            {
                My_Character = Player_Status.Dizz;
            }
            recover = false;
            recovertime = OriginalRecovertime;
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                print("删除点666666");
                #region 钩子停止工作
                Mygouzi_Status = Gouzi_Status.None;
                #endregion
            }
            else if (Mygouzi_Status != Gouzi_Status.None)
            {
                #region  钩子停止工作
                Mygouzi_Status = Gouzi_Status.None;
                #endregion
            }
            // Switching to the dizzy sprite is the check that makes the tint and animation stop
            // happen once per stay.
            if (my_sprite.sprite != Dizz_sprite)
            {
                my_sprite.sprite = Dizz_sprite;
                print("本体待在水里后颜色改变");
                my_sprite.color = new Color32(100, 200, 230, 255);
                my_frontfootcolor.color = my_sprite.color;
                my_backfootcolor.color = my_sprite.color;
                my_hammercolor.color = my_sprite.color;
                FrontFootAnimation.Stop();
                BackFootAnimation.Stop();
                HammerAnimation.Stop();
            }
        }
        else if (collision.CompareTag("Elec"))
        {
            if (My_Character == Player_Status.Alive || My_Character == Player_Status.Dizz)
            {
                // Layers 8 and 10 are player layers here: touching a shocked player copies its
                // remaining time, and any other source gives 3 s.
                if (collision.gameObject.layer == 8 || collision.gameObject.layer == 10)
                {
                    if (collision.GetComponent<PlayerController>().elect_time >= 0)
                    {
                        elect_time = collision.GetComponent<PlayerController>().elect_time;
                    }
                }
                else
                {
                    elect_time = 3;
                }
                Be_Elec(elect_time);
            }
        }
        else if (collision.CompareTag("Ice"))
        {
            if (On_Fire)
            {
                Be_Off_Fire();
            }
            if (!ice.gameObject.activeSelf)
            {
                ice.gameObject.SetActive(true);
                photonView.RPC("IceOnforallRPC", RpcTarget.All);
            }
        }
        else if (collision.CompareTag("Fire"))
        {
            if (On_Fire)
            {
                return;
            }
            if (My_Character == Player_Status.Dizz)
            {
                if (recover && recovertime != 0)
                {
                    recovertime = 0;
                }
            }
            else if (My_Character == Player_Status.Ice)
            {
                if (ice.gameObject.activeSelf)
                {
                    ice.gameObject.SetActive(false);
                    photonView.RPC("IceOffforallRPC", RpcTarget.All);
                }
            }
            Be_On_Fire();
        }
        else if (collision.CompareTag("Dead"))
        {
            if (My_Character == Player_Status.Ice)
            {
                return;
            }
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                print("删除点77777777");
                #region 钩子停止工作
                Mygouzi_Status = Gouzi_Status.None;
                #endregion
            }
            else if (Mygouzi_Status != Gouzi_Status.None)
            {
                #region  钩子停止工作
                Mygouzi_Status = Gouzi_Status.None;
                #endregion
            }

            // Staying on spikes only sets the Dead status; the death flag, freeze and spike draw
            // come from entry.
            if (My_Character != Player_Status.Dead)
            {
                My_Character = Player_Status.Dead;
            }
        }
        else if (collision.CompareTag("Health"))
        {
            if (recover && recovertime != 0)
            {
                recovertime = 0;
            }
        }
        else if (collision.CompareTag("Fengche"))
        {
            InWind = true;
            RB.velocity = new Vector2(3, RB.velocity.y);
        }
        else if (collision.CompareTag("FengcheReverse"))
        {
            InWind = true;
            RB.velocity = new Vector2(-3, RB.velocity.y);
        }
    }
    /// <summary>
    /// Owner-only exit: leaving water starts the 3 s recovery, leaving an infinite-jump zone drops
    /// jumps to 0, and wind, mushroom and frequency flags reset.
    /// </summary>
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!photonView.IsMine && PhotonNetwork.IsConnected)
        {
            return;
        }
        if (collision.CompareTag("Dizz"))
        {
            if (My_Character == Player_Status.Elec || My_Character == Player_Status.Ice || My_Character == Player_Status.Dead)
            {
                return;
            }
            recover = true;
            recovertime = OriginalRecovertime;
            print("出水池了");
        }
        else if (collision.CompareTag("Frequency"))
        {
            FrequencyChange = false;
        }
        else if (collision.CompareTag("InfiniteJump"))
        {
            InfiniteJump = false;
            jumpCount = 0;
            OfferJump = false;
        }
        else if (collision.CompareTag("Fengche"))
        {
            InWind = false;
        }
        else if (collision.CompareTag("FengcheReverse"))
        {
            InWind = false;
        }
        else if (collision.CompareTag("Mushroom_Right"))
        {
            MushroomEnter = false;
            MushPushed = false;
        }
        else if (collision.CompareTag("Mushroom_Left"))
        {
            MushroomEnter = false;
            MushPushed = false;
        }
    }

    #endregion
    #region 重要的状态机通用函数部分：转换控制权限，点击键和气泡要走的跳的功能，钩子管理
    /// <summary>
    /// Toggles control of this body. The owner first sets its layers, giving 8 and 13 to the body
    /// losing control and 10 and 12 to the body taking it; a living body then shows the matching
    /// sprite, and losing control cancels aiming.
    /// </summary>
    public void SwitchCharacter()
    {
        if (photonView.IsMine)
        {
            if (Is_Actived)
            {
                transform.gameObject.layer = 8;
                HammerObj.gameObject.layer = 13;
            }
            else
            {
                transform.gameObject.layer = 10;
                HammerObj.gameObject.layer = 12;
            }
        }
        Is_Actived = !Is_Actived;
        if (My_Character == Player_Status.Alive)
        {
            if (Is_Actived)
            {
                my_sprite.sprite = Active_sprite;
            }
            else
            {
                AimAlready = false;
                my_sprite.sprite = NotActive_sprite;
            }
        }
    }

    #region 被火击中后状态变化和效果逻辑
    /// <summary>
    /// Asks every client to ignite this body; only living or shocked bodies catch fire.
    /// </summary>
    public void Be_On_Fire()
    {
        if (My_Character == Player_Status.Alive || My_Character == Player_Status.Elec)
        {
            photonView.RPC("FireforallRPC", RpcTarget.All);
        }
    }
    public void Be_Off_Fire()
    {
        photonView.RPC("OffFireforallRPC", RpcTarget.All);
    }
    #endregion
    #region 被电击后状态变化和效果逻辑
    /// <summary>
    /// Broadcasts a shock once. The guard stops two hooked bodies from shocking each other over and
    /// over.
    /// </summary>
    public void Be_Elec(float time)
    {
        if (My_Character != Player_Status.Elec && !be_elected)
        {
            photonView.RPC("ElectricityforallRPC", RpcTarget.All, time);
        }
    }

    #endregion
    /// <summary>
    /// Refills jumps on the ground (2 normally, 9999 once per infinite zone entry). A ground jump
    /// uses speedy, times 1.5 when hooked, and an air jump uses 0.75 times speedy, or 1 times when
    /// hooked. With speedy 20 that is 20, 30 when hooked, and 15 in the air.
    /// </summary>
    void MyJump()
    {
        if (isGround && jumpCount != 2 && !InfiniteJump)
        {
            jumpCount = 2;
            isJump = false;
        }
        else if (isGround && InfiniteJump && !OfferJump)
        {
            jumpCount = 9999;
            isJump = false;
            OfferJump = true;
        }
        if (jumpPressed && isGround)
        {
            isJump = true;
            audioplayer.PlayOneShot(jump);
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                RB.velocity = new Vector2(RB.velocity.x, speedy * 1.5f);
            }
            else if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
            {
                RB.velocity = new Vector2(RB.velocity.x, speedy * 1.5f);
            }
            else
            {
                RB.velocity = new Vector2(RB.velocity.x, speedy);
            }
            jumpCount--;
            jumpPressed = false;
        }
        else if (jumpPressed && jumpCount > 0 && !isGround)
        {
            audioplayer.PlayOneShot(jump);
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                RB.velocity = new Vector2(RB.velocity.x, speedy * 1f);
            }
            else if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuQiang)
            {
                RB.velocity = new Vector2(RB.velocity.x, speedy * 1f);
            }
            else
            {
                RB.velocity = new Vector2(RB.velocity.x, speedy * 0.75f);
            }
            jumpCount--;
            jumpPressed = false;
        }
    }
    #endregion
    #region 还原状态1控制件
    /// <summary>
    /// Ends the swing after 0.1 s: shrinks and disables the hit collider and resets power to 10 and
    /// the hammer scale to 1.4.
    /// </summary>
    public IEnumerator HammerOff()
    {
        yield return new WaitForSeconds(0.1f);
        HammerObj.transform.localScale = new Vector3(0.22f, 1, 2);
        Hammer_Pressed = false;
        HammerObj.enabled = false;
        Hammerpower = 10;
        HammerAnimation.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
    }
    public IEnumerator BeHammerOff()
    {
        yield return new WaitForSeconds(0.3f);
        beHammered = false;
    }
    public IEnumerator HelpPressedOff()
    {
        yield return new WaitForSeconds(1);
        helppressed = false;
        Hammer_Pressed = false;
        helpsignal.SetActive(false);
    }
    public IEnumerator Emoji()
    {
        yield return new WaitForSeconds(1);
        Emoji_Obj.SetActive(false);
        Emoji_Pressed = false;
    }
    #endregion
    #region 单个物体状态切换函数
    /// <summary>
    /// Ends the shock after the given seconds, unless StopAllCoroutines stops it first.
    /// </summary>
    public IEnumerator Elec(float time) //电的
    {
        yield return new WaitForSeconds(time);
        ElectriOff();
    }
    /// <summary>
    /// Ends a shock: dead bodies stay as they are; others become dynamic and, unless burning, Alive
    /// again, drop their hook and return to white. be_elected clears 0.4 s later.
    /// </summary>
    public void ElectriOff()
    {
        if (My_Character == Player_Status.Dead)
        {
            return;
        }
        if (RB.bodyType != RigidbodyType2D.Dynamic)
        {
            RB.bodyType = RigidbodyType2D.Dynamic;
        }
        if (My_Character != Player_Status.Alive && !On_Fire)
        {
            My_Character = Player_Status.Alive;
        }
        if (Mygouzi_Status != Gouzi_Status.None)
        {
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
            }
            Mygouzi_Status = Gouzi_Status.None;
        }
        print("电击恢复后颜色改变");
        my_sprite.color = new Color32(255, 255, 255, 255);
        my_frontfootcolor.color = my_sprite.color;
        my_backfootcolor.color = my_sprite.color;
        my_hammercolor.color = my_sprite.color;
        Electricity.gameObject.SetActive(false);
        Electricity.Stop("electricity");
        Electricity.GetComponent<AudioSource>().Stop();
        MyGouzi.GetComponent<Animation>().Play("tail_elect");
        StartCoroutine(No_Elec());
    }
    public IEnumerator No_Elec()
    {
        yield return new WaitForSeconds(0.4f);
        be_elected = false;
    }
    #endregion
    #region 玩家自己状态机框的相应的渲染控制函数和物理系统管理函数
    //=======================================================================
    void Kuilei_Mygouzishechu()
    {
        if (!MyGouzi.enabled)
        {
            MyGouzi.enabled = true;
            gouziyidongdian = transform.position;
        }
        if (gouziyidongdian == gouzidian)
        {
            return;
        }
        gouziyidongdian = Vector3.MoveTowards(gouziyidongdian, gouzidian, Time.deltaTime * 100);
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, gouziyidongdian);
    }
    /// <summary>
    /// Remote wall hook: moves this copy's anchor to the synced point and connects the spring, with
    /// one sound per new point. A copy still holding a player target releases that body's count.
    /// </summary>
    void Kuilei_MygouzhuQiang()
    {
        if (!MyGouzi.enabled)
        {
            MyGouzi.enabled = true;
        }
        if (Archorpoint.position != Kuilei_Gouzidian)
        {
            Archorpoint.position = Kuilei_Gouzidian;
            my_springjoint2d.enabled = true;
            my_springjoint2d.connectedBody = Archorpoint.GetComponent<Rigidbody2D>();
            audioplayer.PlayOneShot(gouzhuqiang);
        }
        if (target != null)
        {
            target.connectedmeamount--;
            print("删除点888888888");
            print(transform.parent.parent.name + "这里做了减法啦！！！");
            target = null;
        }
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, Archorpoint.transform.position);
    }
    /// <summary>
    /// Remote player hook: finds the target by TargetID when missing or changed, connects the
    /// spring and raises that copy's count, so each client's counts follow the owner's hooks.
    /// </summary>
    void Kuilei_MygouzhuJuese()
    {
        if (!MyGouzi.enabled)
        {
            MyGouzi.enabled = true;
        }
        if (target == null || target.RandomID != TargetID)
        {
            target = UIManager.AllPlayers.Find(player => player.RandomID == TargetID);
            if (target == null)
            {
                return;
            }
            if (target.RB != null)
            {
                my_springjoint2d.enabled = true;
                my_springjoint2d.connectedBody = target.RB;
                target.RB.transform.GetComponent<PlayerController>().connectedmeamount++;
            }
            audioplayer.PlayOneShot(gouzhujuese);
        }
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, my_springjoint2d.connectedBody.transform.position);
    }
    /// <summary>
    /// Remote idle hook: disables the joint, parks the rope and gives back the target's count.
    /// </summary>
    void Kuilei_MygouNone()
    {
        if (my_springjoint2d.enabled == true)
        {
            my_springjoint2d.enabled = false;
        }
        if (MyGouzi.enabled == true)
        {
            MyGouzi.enabled = false;
            MyGouzi.SetPosition(0, new Vector3(0, 500, 0));
            MyGouzi.SetPosition(1, new Vector3(0, 500, 0));
        }
        if (target != null)
        {
            target.connectedmeamount--;
            print("删除点9999999999");
            target = null;
        }
    }

    /// <summary>
    /// The end check reads the rope before it is updated, so the state becomes None one step after
    /// the tip reaches the body.
    /// </summary>
    void Kuilei_mygouzisuohui()
    {
        if (my_springjoint2d.enabled == true)
        {
            my_springjoint2d.enabled = false;
        }
        gouziyidongdian = Vector3.MoveTowards(gouziyidongdian, transform.position, Time.deltaTime * 100);
        if (MyGouzi.GetPosition(1) == transform.position)
        {
            #region 傀儡拉脱状态无变化
            Mygouzi_Status = Gouzi_Status.None;
            #endregion
        }
        MyGouzi.SetPosition(0, transform.position);
        MyGouzi.SetPosition(1, gouziyidongdian);
    }
    #endregion
    #region 序列化传输网络代码
    /// <summary>
    /// Writes then reads the same 17 values in the same order; any field added or moved must change
    /// both lists together. myspeedy is not sent, while recovertime is sent so remote drunk bars
    /// fill.
    /// </summary>
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info)
    {
        if (stream.IsWriting)
        {
            #region 替换成变化了再传输的模式
            stream.SendNext(Hammer_Pressed);
            stream.SendNext(AimAlready);
            stream.SendNext(gouzidian);
            stream.SendNext(gouzhudewutitag_ForKuilei);
            stream.SendNext(Mygouzi_Status);
            stream.SendNext(Kuilei_Gouzidian);
            stream.SendNext(FenshenDakai);
            stream.SendNext(RandomID);
            stream.SendNext(TargetID);
            stream.SendNext(Is_Actived);
            stream.SendNext(My_Character);
            stream.SendNext(myspeedx);
            stream.SendNext(beHammered);
            stream.SendNext(FrequencyChange);
            stream.SendNext(Emoji_Pressed);
            stream.SendNext(recover);
            stream.SendNext(recovertime);
            #endregion
        }
        else
        {
            #region 替换成变化了再传输的模式
            Hammer_Pressed = (bool)stream.ReceiveNext();
            AimAlready = (bool)stream.ReceiveNext();
            gouzidian = (Vector3)stream.ReceiveNext();
            gouzhudewutitag_ForKuilei = (string)stream.ReceiveNext();
            Mygouzi_Status = (Gouzi_Status)stream.ReceiveNext();
            Kuilei_Gouzidian = (Vector3)stream.ReceiveNext();
            FenshenDakai = (bool)stream.ReceiveNext();
            RandomID = (int)stream.ReceiveNext();
            TargetID = (int)stream.ReceiveNext();
            Is_Actived = (bool)stream.ReceiveNext();
            My_Character = (Player_Status)stream.ReceiveNext();
            myspeedx = (float)stream.ReceiveNext();
            beHammered = (bool)stream.ReceiveNext();
            FrequencyChange = (bool)stream.ReceiveNext();
            Emoji_Pressed = (bool)stream.ReceiveNext();
            recover = (bool)stream.ReceiveNext();
            recovertime = (float)stream.ReceiveNext();
            #endregion
        }
    }

    /// <summary>
    /// A destroyed body holding a player hook gives back the target's count.
    /// </summary>
    void OnDestroy()
    {
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese && my_springjoint2d.connectedBody != null)
        {
            my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
            if (MyGouzi.enabled)
            {
                MyGouzi.enabled = false;
            }
            print("删除点99999999");
        }
    }
    public override void OnDisconnected(DisconnectCause cause)
    {
        print("断开啦1111111111111111111111");
    }
    /// <summary>
    /// Going to the background with a player hook releases it so the other body's count stays
    /// correct.
    /// </summary>
    protected virtual void OnApplicationPause(bool pause)
    {
        if (photonView.IsMine && PhotonNetwork.IsConnected)
        {
            if (pause && Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                Mygouzi_Status = Gouzi_Status.None;
            }
        }
    }
    #endregion
    #region RPC函数功能
    /// <summary>
    /// Shows a chat bubble on every client and restarts the 140-step display timer.
    /// </summary>
    [PunRPC]
    public void Chat(string chat)
    {
        My_ChatonCharacter.text = chat;
        My_ChatonCharacter.gameObject.SetActive(true);
        chat_displaytime = 0;
    }
    /// <summary>
    /// Loads the skin file. Images larger than 360x300 are skipped, though the load is still marked
    /// done; the main body encodes the file as Base64 for TransferTexture. Every sprite slot of
    /// this body and its partner gets the new sprite with pivot (0.5, 0.3), the drunk icon is
    /// moved, and the shadow becomes translucent black.
    /// </summary>
    private void loadcustomcharacterfromsaving(string picname)
    {
        Texture2D mytexture = UIManager.GetComponent<LoadAllPic>().loadtopaintformobile(picname);
        if (mytexture.width > 360 || mytexture.height > 300)
        {
            Customskinloaded = true;
            return;
        }
        picname = Application.persistentDataPath + "/" + picname;
        if (IsBenti)
        {
            if (mytexture.width > 360 || mytexture.height > 300)
            {
                return;
            }
            My_CustomSkin = UIManager.GetComponent<LoadAllPic>().Texture2dToBase64(picname);
        }
        Sprite sprite = Sprite.Create(mytexture, new Rect(0, 0, mytexture.width, mytexture.height), new Vector2(0.5f, 0.3f));
        my_sprite.sprite = sprite;
        Active_sprite = sprite;
        Dizz_sprite = sprite;
        NotActive_sprite = sprite;
        DrunkCharacter.sprite = sprite;
        RectTransform drunk = DrunkCharacter.GetComponent<RectTransform>();
        drunk.anchoredPosition = new Vector2(0.5f, 20.2f);
        drunk.localScale = new Vector3(1.239f, 1, 1.077f);
        Shadow.GetComponent<SpriteRenderer>().sprite = sprite;
        Shadow.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 35);
        Second_player.my_sprite.sprite = sprite;
        Second_player.Active_sprite = sprite;
        Second_player.Dizz_sprite = sprite;
        Second_player.NotActive_sprite = sprite;
        Second_player.DrunkCharacter.sprite = sprite;
        RectTransform drunk2 = Second_player.DrunkCharacter.GetComponent<RectTransform>();
        drunk2.anchoredPosition = new Vector2(0.5f, 20.2f);
        drunk2.localScale = new Vector3(1.239f, 1, 1.077f);
        Second_player.Shadow.GetComponent<SpriteRenderer>().sprite = sprite;
        Second_player.Shadow.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 35);
        Customskinloaded = true;
    }
    /// <summary>
    /// Puts a received texture into the same sprite slots on this body and its partner, without a
    /// size check and without touching Customskinloaded.
    /// </summary>
    private void loadtexturefor_kuilei(Texture2D thistexture)
    {
        Sprite sprite = Sprite.Create(thistexture, new Rect(0, 0, thistexture.width, thistexture.height), new Vector2(0.5f, 0.3f));
        my_sprite.sprite = sprite;
        Active_sprite = sprite;
        Dizz_sprite = sprite;
        NotActive_sprite = sprite;
        DrunkCharacter.sprite = sprite;
        RectTransform drunk = DrunkCharacter.GetComponent<RectTransform>();
        drunk.anchoredPosition = new Vector2(0.5f, 20.2f);
        drunk.localScale = new Vector3(1.239f, 1, 1.077f);
        Shadow.GetComponent<SpriteRenderer>().sprite = sprite;
        Shadow.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 35);
        Second_player.my_sprite.sprite = sprite;
        Second_player.Active_sprite = sprite;
        Second_player.Dizz_sprite = sprite;
        Second_player.NotActive_sprite = sprite;
        Second_player.DrunkCharacter.sprite = sprite;
        RectTransform drunk2 = Second_player.DrunkCharacter.GetComponent<RectTransform>();
        drunk2.anchoredPosition = new Vector2(0.5f, 20.2f);
        drunk2.localScale = new Vector3(1.239f, 1, 1.077f);
        Second_player.Shadow.GetComponent<SpriteRenderer>().sprite = sprite;
        Second_player.Shadow.GetComponent<SpriteRenderer>().color = new Color32(0, 0, 0, 35);
    }
    /// <summary>
    /// Receives the skin chunks on other clients; a main body keeps them, then decodes them and
    /// applies the texture.
    /// </summary>
    [PunRPC]
    public void TransferTexture(string[] texture_string)
    {
        if (IsBenti)
        {
            splitstring = texture_string;
        }
        Texture2D thistexture = UIManager.GetComponent<LoadAllPic>().Base64ToTexture2d(texture_string);
        loadtexturefor_kuilei(thistexture);
    }
    /// <summary>
    /// Bilinear resize: each target pixel (j, i) samples the source at (j / width, i / height). A
    /// 2-pixel-wide target samples u = 0 and u = 0.5. Apply uploads the result.
    /// </summary>
    private Texture2D ScaleTexture(Texture2D source, float targetWidth, float targetHeight)
    {
        Texture2D result = new Texture2D((int)targetWidth, (int)targetHeight, source.format, false);

        for (int i = 0; i < result.height; ++i)
        {
            for (int j = 0; j < result.width; ++j)
            {
                Color newColor = source.GetPixelBilinear((float)j / result.width, (float)i / result.height);
                result.SetPixel(j, i, newColor);
            }
        }

        result.Apply();
        return result;
    }
    /// <summary>
    /// Shows the listed spike children, stopping at the first negative slot left unfilled by the
    /// draw.
    /// </summary>
    [PunRPC]
    public void QuCi(int[] Ci_ID)
    {
        for (int i = 0; i < Ci_ID.Length; i++)
        {
            if (Ci_ID[i] < 0)
            {
                break;
            }
            else
            {
                Stick_Parent.transform.GetChild(Ci_ID[i]).gameObject.SetActive(true);
            }
        }
    }
    [PunRPC]
    public void Pause()
    {
        NickName.text = NickName.text + "<离线中>";
    }
    /// <summary>
    /// Runs on every client: marks the shock, passes it along a player hook to a body that isn't
    /// electrified yet, freezes this body grey with effects, and starts the end timer only when the
    /// object is active, since coroutines can't start on an inactive object.
    /// </summary>
    [PunRPC]
    public void ElectricityforallRPC(float time)
    {
        be_elected = true;
        elect_time = time;
        if(Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese && my_springjoint2d.connectedBody != null)
        {
            PlayerController connectPlayer = my_springjoint2d.connectedBody.GetComponent<PlayerController>();
            if (connectPlayer.be_elected == false)
            {
                connectPlayer.elect_time = elect_time;
                connectPlayer.Be_Elec(elect_time);
            }
        }
        My_Character = Player_Status.Elec;
        RB.bodyType = RigidbodyType2D.Static;
        print("被电后颜色改变");
        my_sprite.color = new Color32(50, 50, 50, 255);
        my_frontfootcolor.color = my_sprite.color;
        my_backfootcolor.color = my_sprite.color;
        my_hammercolor.color = my_sprite.color;
        Electricity.gameObject.SetActive(true);
        Electricity.Play("electricity");
        Electricity.GetComponent<AudioSource>().Play();
        MyGouzi.GetComponent<Animation>().enabled = true;
        MyGouzi.GetComponent<Animation>().Play("tail_stopElec");
        if (BackFootAnimation.isPlaying)
        {
            BackFootAnimation.Stop();
        }
        if (FrontFootAnimation.isPlaying)
        {
            FrontFootAnimation.Stop();
        }
        if (gameObject.activeSelf)
        {
            StartCoroutine(Elec(time));
        }
    }
    /// <summary>
    /// Lights the body for 4 s on every client and drops any hook.
    /// </summary>
    [PunRPC]
    public void FireforallRPC()
    {
        On_Fire = true;
        fire_time = 4;
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
        {
            my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
            Mygouzi_Status = Gouzi_Status.None;
        }
        else if (Mygouzi_Status != Gouzi_Status.None)
        {
            Mygouzi_Status = Gouzi_Status.None;
        }
        Fire.gameObject.SetActive(true);
        Fire.transform.parent.GetComponent<AudioSource>().Play();
    }
    /// <summary>
    /// Puts the fire out with smoke, restores white and drops any hook.
    /// </summary>
    [PunRPC]
    public void OffFireforallRPC()
    {
        On_Fire = false;
        fire_time = 0;
        Fire.gameObject.SetActive(false);
        smoke.transform.parent.GetComponent<AudioSource>().Stop();
        smoke.gameObject.SetActive(true);
        smoke.Play("smoke", 0, 0);
        smoke.transform.parent.GetComponent<AudioSource>().PlayOneShot(smoke_audio);
        if (my_sprite.color != Color.white)
        {
            my_sprite.color = Color.white;
            my_frontfootcolor.color = my_sprite.color;
            my_backfootcolor.color = my_sprite.color;
            my_hammercolor.color = my_sprite.color;
        }
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
        {
            my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
            Mygouzi_Status = Gouzi_Status.None;
        }
        else if (Mygouzi_Status != Gouzi_Status.None)
        {
            Mygouzi_Status = Gouzi_Status.None;
        }
    }
    /// <summary>
    /// Freezes the body on every client: enables the ice visual and its box collider, and on the
    /// first call clears death, water recovery and shock and drops any hook.
    /// </summary>
    [PunRPC]
    public void IceOnforallRPC()
    {
        if (!ice.gameObject.activeSelf)
        {
            ice.gameObject.SetActive(true);
        }
        if (!icecolli.enabled)
        {
            icecolli.enabled = true;
        }
        if (My_Character != Player_Status.Ice)
        {
            My_Character = Player_Status.Ice;
            death = false;
            recover = false;
            recovertime = 0;
            elect_time = 0;
            be_elected = false;
            beIced = true;
            if (FrontFootAnimation.isPlaying)
            {
                FrontFootAnimation.Stop();
            }
            if (BackFootAnimation.isPlaying)
            {
                BackFootAnimation.Stop();
            }
            if (!HammerAnimation.IsPlaying("chuizi"))
            {
                HammerAnimation.Stop();
            }
            if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
            {
                my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
                Mygouzi_Status = Gouzi_Status.None;
            }
            else if (Mygouzi_Status != Gouzi_Status.None)
            {
                Mygouzi_Status = Gouzi_Status.None;
            }
        }
    }
    /// <summary>
    /// Thaws the body; only a frozen body returns to Alive.
    /// </summary>
    [PunRPC]
    public void IceOffforallRPC()
    {
        if (ice.gameObject.activeSelf)
        {
            ice.gameObject.SetActive(false);
        }
        if (icecolli.enabled)
        {
            icecolli.enabled = false;
        }
        if (My_Character == Player_Status.Ice)
        {
            My_Character = Player_Status.Alive;
            beIced = false;
        }
    }
    [PunRPC]
    public void HoldMyHammer()
    {
        Hammer_Start_Hold = true;
    }
    [PunRPC]
    public void dakaifenshennotdeath()
    {
        Second_player.death = false;
    }
    /// <summary>
    /// Runs on every client: revives the body at its HitRespawn when this copy has one, drops hooks
    /// and clears incoming hook counts, and resets fire smoke, tint, water, ice and shock.
    /// deathtime 0.1 then becomes the delay of the next spike death.
    /// </summary>
    [PunRPC]
    public void RecoverFromDeath()
    {
        #region 重生恢复
        if (IsBenti)
        {
            print(transform.parent.parent.name + "的本体执行了");
        }
        else
        {
            print(transform.parent.parent.name + "的分身执行了");
        }
        if (!isblocked)
        {
            RB.bodyType = RigidbodyType2D.Dynamic;
        }
        if (HitRespawn != null)
        {
            transform.position = HitRespawn.position;
        }
        if (Mygouzi_Status == Gouzi_Status.Gouzi_GouzhuJuese)
        {
            my_springjoint2d.connectedBody.GetComponent<PlayerController>().connectedmeamount--;
            Mygouzi_Status = Gouzi_Status.None;
        }
        else if (Mygouzi_Status != Gouzi_Status.None)
        {
            Mygouzi_Status = Gouzi_Status.None;
        }
        if (connectedmeamount != 0)
        {
            connectedmeamount = 0;
        }
        death = false;
        deathtime = 0.1f;
        My_Character = Player_Status.Alive;
        if (smoke.gameObject.activeSelf)
        {
            smoke.gameObject.SetActive(false);
        }
        if (my_sprite.color != new Color32(255, 255, 255, 255))
        {
            print("出水后吐水的时候颜色改变");
            my_sprite.color = new Color32(255, 255, 255, 255);
            my_frontfootcolor.color = my_sprite.color;
            my_backfootcolor.color = my_sprite.color;
            my_hammercolor.color = my_sprite.color;
        }
        if (recover)
        {
            recovertime = 0;
        }
        if (ice.gameObject.activeSelf)
        {
            photonView.RPC("IceOffforallRPC", RpcTarget.All);
        }
        if (Electricity.gameObject.activeSelf)
        {
            ElectriOff();
        }
        print("复活啦复活啦复活啦复活啦复活啦复活啦");
        #endregion
    }

    /// <summary>
    /// Owner-only: stores the server timestamp in the room properties under the given key.
    /// </summary>
    public void ChangeRoomInfo(string ObjName)
    {
        if (photonView.IsMine && PhotonNetwork.IsConnected)
        {
            print("写入火焰熄灭信息");
            ExitGames.Client.Photon.Hashtable hash = new ExitGames.Client.Photon.Hashtable();
            hash.Add(ObjName, PhotonNetwork.ServerTimestamp);
            PhotonNetwork.CurrentRoom.SetCustomProperties(hash);
        }
    }
    #region 封锁跳转到选人界面
    /// <summary>
    /// Where the RPC lands on a view this client owns, every registered body labelled exactly
    /// Blockers_Name is marked blocked; remote copies then show it as idle.
    /// </summary>
    [PunRPC]
    public void BlockPlayer(string Blockers_Name)
    {
        if (photonView.IsMine)
        {
            for (int i = 0; i < UIManager.AllPlayers.Count; i++)
            {
                if (UIManager.AllPlayers[i] != null && UIManager.AllPlayers[i].NickName.text == Blockers_Name)
                {
                    UIManager.AllPlayers[i].isblocked = true;
                }
            }
        }
    }
    [PunRPC]
    public void ShowPlayer(string Blockers_Name)
    {
        if (photonView.IsMine)
        {
            for (int i = 0; i < UIManager.AllPlayers.Count; i++)
            {
                if (UIManager.AllPlayers[i] != null && UIManager.AllPlayers[i].NickName.text == Blockers_Name)
                {
                    UIManager.AllPlayers[i].isblocked = false;
                }
            }
        }
    }
    #endregion
    #endregion
}
