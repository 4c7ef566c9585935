/*
 * Builds every scene and the player prefab from code, with blank art, and wires the objects into
 * the game scripts' fields. Register pairs the names "Update" and "Login", and each level name,
 * with a builder. It also installs a PrefabPool so that Photon instantiation builds a fresh player
 * through PlayerPrefab. Each builder clears Roots, makes a camera and a canvas, then creates
 * objects through Obj and Ui, which both go through Place: children go under their parent, and
 * parentless objects go into Roots. Sprites, sounds and animation clips carry only names, plus
 * lengths for clips.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes and the player prefab the game's code expects, built in code with blank art.
/// Objects are named after the fields that hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer indices, used as object layers and, shifted, as the controller's masks: ground 6 gives
    /// 1 &lt;&lt; 6 = 64.
    /// </summary>
    public const int GroundLayer = 6;
    public const int HookLayer = 7;
    public const int PlayerLayer = 8;
    public const int ElecLayer = 11;
    /// <summary>
    /// Prefab ids: each level makes one inactive placeholder per id for UIManager, and Program's
    /// remote command asks for the first.
    /// </summary>
    public static readonly string[] CharacterIds = { "Character0", "Character1", "Character2" };
    /// <summary>
    /// Register adds one level scene per name; all are built by Level, so only the name differs.
    /// </summary>
    public static readonly string[] LevelNames =
    {
        "新“动”培训大会一", "新“动”培训大会二", "新“动”培训大会三", "森林冬季御寒大会", "森林反恐大会",
        "森林运动会一", "森林运动会二", "森林防火大会", "Tutourial"
    };

    /// <summary>
    /// Root objects made by the builders, inactive ones included, for a host that looks them up.
    /// </summary>
    public static readonly List<GameObject> Roots = new List<GameObject>();

    public static void Register()
    {
        SceneManager.AddScene("Update", Update);
        SceneManager.AddScene("Login", Login);
        foreach (string level in LevelNames)
        {
            AddLevel(level);
        }
        // Photon asks this pool for each object it instantiates by prefab id.
        PhotonNetwork.PrefabPool = new PrefabPool();
    }

    public static void AddLevel(string name)
    {
        // The lambda keeps the name, so a scene added later for a joined room builds a level under
        // that room's name.
        SceneManager.AddScene(name, () => Level(name));
    }

    /// <summary>
    /// Nothing is pooled: each request builds a new player from scratch, and Destroy only destroys.
    /// </summary>
    class PrefabPool : IPunPrefabPool
    {
        public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
        {
            // PlayerPrefab returns its root inactive, and it is handed back that way with the
            // requested position and rotation on the root.
            GameObject root = PlayerPrefab(prefabId);
            root.transform.position = position;
            root.transform.rotation = rotation;
            return root;
        }

        public void Destroy(GameObject gameObject)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    #region Update
    public static void Update()
    {
        // Roots is emptied at each scene build so it lists only this scene's objects, plus players
        // built later.
        Roots.Clear();
        MainCamera();
        // The server comes from UPDATE_SERVER or a local default; the trailing slash is trimmed so
        // the paths below join with one slash.
        string server = (Environment.GetEnvironmentVariable("UPDATE_SERVER") ?? "http://127.0.0.1:8787").TrimEnd('/');
        GameObject canvas = NewCanvas();
        // The new-version panel starts inactive; its Download and Giveup buttons get no listeners
        // here.
        GameObject newVersion = Ui("NewVersion_UI", canvas, false);
        Ui("Download", newVersion).AddComponent<Button>();
        Ui("Giveup", newVersion).AddComponent<Button>();
        Text result = Label("Versionresult", canvas);

        GameObject go = Obj("UpdateVersionManager", null);
        UpdateVersionManager manager = go.AddComponent<UpdateVersionManager>();
        go.AddComponent<taptap>();
        manager.VersionURL = server + "/version.txt";
        manager.NewAPK_URL = server + "/apk.txt";
        manager.NewVersion_UI = newVersion;
        manager.Versionresult = result;
    }
    #endregion

    #region Login
    public static void Login()
    {
        Roots.Clear();
        MainCamera();
        GameObject canvas = NewCanvas();
        NetworkManager nm = Obj("NetworkManager", null).AddComponent<NetworkManager>();

        nm.Login = Ui("Login", canvas);
        nm.Textname = Ui("Textname", nm.Login).AddComponent<InputField>();
        // Each edit of the name field calls OnNameChanged.
        nm.Textname.onValueChanged.AddListener(_ => nm.OnNameChanged());
        nm.placeholder = Label("placeholder", nm.Textname.gameObject);
        // The notices start inactive with their fixed text already in place.
        nm.Notice = Label("Notice", nm.Login, "请输入名字", false).gameObject;
        nm.Notice2 = Label("Notice2", nm.Login, "名字不能超过8个字", false).gameObject;
        nm.Internetwarning = Label("Internetwarning", canvas, "网络连接已断开", false).gameObject;
        nm.loading = Ui("loading", canvas, false);
        nm.Login_Background = Ui("Login_Background", canvas);
        nm.login_characters = Ui("login_characters", canvas);
        nm.officecharacter = Ui("officecharacter", nm.login_characters);
        nm.Sprites_Parent = Ui("Sprites_Parent", nm.officecharacter);
        nm.Weapon_Parent = Ui("Weapon_Parent", nm.login_characters);
        // Three character images and three weapon images; only index 0 of each starts active.
        for (int i = 0; i < 3; i++)
        {
            Ui("Character" + i, nm.Sprites_Parent, i == 0).AddComponent<Image>();
            Ui("Weapon" + i, nm.Weapon_Parent, i == 0).AddComponent<Image>();
        }
        nm.customcharacter = Ui("customcharacter", nm.login_characters, false);
        nm.customrawimage = Ui("customrawimage", nm.customcharacter).AddComponent<RawImage>();
        nm.SlectionPannel = Ui("SlectionPannel", canvas, false);
        nm.needjiaoxue = Ui("needjiaoxue", nm.SlectionPannel, false);
        GameObject drawings = Ui("Drawings", nm.SlectionPannel);
        // One label per .png or .jpg in the data folder, named and filled with the file name. The
        // folder is read once, when the scene builds, and the extension check is case-sensitive.
        foreach (string file in Directory.GetFiles(Application.persistentDataPath))
        {
            if (file.EndsWith(".png") || file.EndsWith(".jpg"))
            {
                Label(Path.GetFileName(file), drawings, Path.GetFileName(file));
            }
        }
        nm.Version = Label("Version", canvas);
        nm.load = Obj("LoadAllPic", null).AddComponent<LoadAllPic>();
    }
    #endregion

    #region Level
    public static void Level(string name)
    {
        Roots.Clear();
        Camera main = MainCamera();
        GameObject canvas = NewCanvas();
        // GameManager carries UIManager, Time_Caculate and LoadAllPic; Program finds it by this
        // name to pick the active player.
        GameObject gm = Ui("GameManager", canvas);
        UIManager ui = gm.AddComponent<UIManager>();
        Time_Caculate timer = gm.AddComponent<Time_Caculate>();
        gm.AddComponent<LoadAllPic>();

        timer.Hour = Label("Hour", gm);
        timer.Minute = Label("Minute", gm);
        timer.Second = Label("Second", gm);
        timer.BestHour = Label("BestHour", gm);
        timer.BestMinute = Label("BestMinute", gm);
        timer.BestSecond = Label("BestSecond", gm);
        ui.Left_Button = ButtonObj("Left_Button", gm);
        ui.Right_Button = ButtonObj("Right_Button", gm);
        ui.Jump_Button = ButtonObj("Jump_Button", gm);
        ui.Hammer_Button = ButtonObj("Hammer_Button", gm);
        ui.Switch_Button = ButtonObj("Switch_Button", gm, false);
        ui.Circle_Button = ButtonObj("Circle_Button", gm);
        ((RectTransform)ui.Circle_Button.transform).anchoredPosition = new Vector2(-250, 250);
        ui.chupingmoshi = ButtonObj("chupingmoshi", gm, false);
        ui.circlegou = ButtonObj("circlegou", gm);
        ui.gensuimoshi = ButtonObj("gensuimoshi", gm, false);
        ui.guanchamoshi = ButtonObj("guanchamoshi", gm);
        ui.guanbifenshen = ButtonObj("guanbifenshen", gm, false);
        ui.dakaifenshen = ButtonObj("dakaifenshen", gm);
        ui.Emoji = ButtonObj("Emoji", gm);
        // Inactive panel of four emoji buttons under the Emoji button.
        GameObject emojiPanel = Ui("EmojiPanel", ui.Emoji, false);
        for (int i = 0; i < 4; i++)
        {
            ButtonObj("Emoji" + i, emojiPanel);
        }
        ui.ping = Label("ping", gm);
        ui.roomname = Label("roomname", gm);
        ui.playeramount = Label("playeramount", gm);
        ui.Version = Label("Version", gm);
        ui.Chat_toHide1 = Ui("Chat_toHide1", gm);
        ui.Chat_toHide1.AddComponent<Image>();
        ui.Chat_toHide2 = Ui("Chat_toHide2", gm);
        ui.Chat_toHide3 = Ui("Chat_toHide3", gm);
        ui.UI_For_Scuccess = Label("UI_For_Scuccess", gm, "恭喜过关", false).gameObject;
        ui.Blackboard = Ui("Blackboard", gm);
        ui.KickInput = Ui("KickInput", gm).AddComponent<InputField>();
        GameObject playerList = Ui("PlayerList", gm, false);
        ui.Allplayers_UI = Ui("Allplayers_UI", playerList);
        // Eight player rows, each inactive, with Number, Frame, Hide, Divider and a Show button
        // that starts inactive.
        for (int i = 0; i < 8; i++)
        {
            GameObject row = Label("Row" + i, ui.Allplayers_UI, "", false).gameObject;
            Label("Number", row);
            Ui("Frame", row);
            ButtonObj("Hide", row);
            Ui("Divider", row);
            ButtonObj("Show", row, false);
        }
        ui.Chat_Manager = Ui("Chat_Manager", gm).AddComponent<ChatGui>();
        // One channel slot, left null.
        ui.Chat_Manager.ChannelsToJoinOnConnect = new string[1];
        ui.Chat_Manager.CurrentChannelText = Label("CurrentChannelText", ui.Chat_Manager.gameObject);

        // One inactive placeholder object per prefab id, named after it.
        GameObject[] characters = new GameObject[CharacterIds.Length];
        for (int i = 0; i < characters.Length; i++)
        {
            characters[i] = Obj(CharacterIds[i], null, false);
        }
        // The character field is not public, so it is set through reflection with NonPublic
        // binding.
        typeof(UIManager).GetField("character", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ui, characters);
        // Parentless at the origin; Program's remote command spawns new players here.
        ui.StartPoint = Obj("StartPoint", null);

        // Built as a UI object but left at the root, outside the canvas, with a PhotonView added
        // before InRoomChat.
        GameObject chat = Ui("InRoomChat", null);
        chat.AddComponent<PhotonView>();
        InRoomChat inRoomChat = chat.AddComponent<InRoomChat>();
        inRoomChat.inputMessage = Ui("inputMessage", chat).AddComponent<InputField>();
        inRoomChat.btnSend = ButtonObj("btnSend", chat);
        inRoomChat.lblRoomMessage = Label("lblRoomMessage", chat).gameObject;

        // A 200 by 1 solid floor centred at y = -1.55, so its top is at -1.05. It is the one
        // object on GroundLayer, the layer in the controllers' ground mask.
        Box("Ground", null, new Vector3(0, -1.55f), new Vector2(200, 1), GroundLayer, "Untagged", false);
        // A solid 1 by 1 box on HookLayer, eight units up, tagged "Gou".
        Box("Gou", null, new Vector3(0, 8), Vector2.one, HookLayer, "Gou", false);
        (string name, string tag)[] fixtures =
        {
            ("Water", "Dizz"), ("Fire", "Fire"), ("Ice", "Ice"), ("Elec", "Elec"), ("Spikes", "Dead"),
            ("Checkpoint", "Respawn"), ("Health", "Health"), ("Wind", "Fengche"), ("WindReverse", "FengcheReverse"),
            ("MushroomUp", "Mushroom_Up"), ("MushroomRight", "Mushroom_Right"), ("MushroomLeft", "Mushroom_Left"),
            ("InfiniteJump", "InfiniteJump"), ("Frequency", "Frequency"), ("Exit", "OutGame"), ("Goal", "Arrived")
        };
        // Fixtures sit in a row at x = 4 + 3i as 2 by 2 triggers, one unit apart: Water at 4, Goal
        // (index 15) at 49. Only the "Elec" one gets ElecLayer; the rest stay on layer 0 and are
        // told apart by tag.
        for (int i = 0; i < fixtures.Length; i++)
        {
            Box(fixtures[i].name, null, new Vector3(4 + 3 * i, 0), new Vector2(2, 2), fixtures[i].tag == "Elec" ? ElecLayer : 0, fixtures[i].tag, true);
        }

        // Campfire at x = -8: a trigger with Fire_Control, a looping AudioSource, an inactive
        // smoke Animator and an active fire child tagged "Fire" with its own polygon trigger.
        BoxCollider2D campfire = Box("Campfire", null, new Vector3(-8, 0), new Vector2(2, 2), 0, "Untagged", true);
        Fire_Control fireControl = campfire.gameObject.AddComponent<Fire_Control>();
        fireControl.MyAudiosourceforFire = campfire.gameObject.AddComponent<AudioSource>();
        fireControl.MyAudiosourceforFire.loop = true;
        fireControl.smokeaudioclip = Sound("smoke");
        fireControl.smoke = Obj("smoke", campfire.gameObject, false).AddComponent<Animator>();
        GameObject fire = Obj("fire", campfire.gameObject);
        fire.tag = "Fire";
        fireControl.fire = fire.AddComponent<Animator>();
        fire.AddComponent<SpriteRenderer>();
        fire.AddComponent<PolygonCollider2D>().isTrigger = true;

        BoxCollider2D trapdoor = Box("Trapdoor", null, new Vector3(-12, 0), new Vector2(2, 1), 0, "Untagged", true);
        InterActiveObj interactive = trapdoor.gameObject.AddComponent<InterActiveObj>();
        // Both clips last 2 seconds; their names are what AniName1 and AniName2 hold.
        interactive.Ani = Clips(trapdoor.gameObject.AddComponent<Animation>(), 2f, "open", "close");
        interactive.AniName1 = "open";
        interactive.AniName2 = "close";
        interactive.OnceTrigger = true;

        BoxCollider2D teleport = Box("Teleport", null, new Vector3(-16, 0), new Vector2(2, 2), 0, "Untagged", true);
        GameObject target = Obj("TeleportTarget", null);
        target.transform.position = new Vector3(30, 5);
        // movepoint gets TeleportTarget, at (30, 5), as its target.
        teleport.gameObject.AddComponent<movepoint>().targetpos = target.transform;

        Backgroud_Moving background = Obj("Background", null).AddComponent<Backgroud_Moving>();
        background.MainCam = main;
        background.X_Speed = 0.5f;
        background.Y_Speed = 0.2f;

        GameObject line = Obj("Line", null);
        line.AddComponent<LineRenderer>();
        UI_Linerender linerender = line.AddComponent<UI_Linerender>();
        // The two points sit six units apart at y = 4; Program's show prints a LineRenderer's two
        // points when it is enabled.
        linerender.Point1 = Obj("Point1", null);
        linerender.Point1.transform.position = new Vector3(-3, 4);
        linerender.Point2 = Obj("Point2", null);
        linerender.Point2.transform.position = new Vector3(3, 4);
    }
    #endregion

    #region Player prefab
    /// <summary>
    /// Root > holder > clone then body (the clone's Awake runs before the body's OnEnable). The
    /// hooks sit in the holder and the anchor points in the root, so they stay where the player
    /// leaves them.
    /// </summary>
    public static GameObject PlayerPrefab(string prefabId)
    {
        // Made here rather than through Obj, so it is deactivated and added to Roots by hand
        // before any child is attached.
        GameObject root = new GameObject(prefabId);
        root.SetActive(false);
        Roots.Add(root);
        GameObject holder = Obj("holder", root);
        holder.layer = 15;
        Sprite active = Blank(prefabId + " active");
        Sprite notActive = Blank(prefabId + " not active");
        Sprite dizz = Blank(prefabId + " dizz");
        // Both controllers get the same three sprites; the clone keeps the inactive sprite set in
        // Controller.
        PlayerController clone = Controller("Second_player", holder, root, active, notActive, dizz);
        PlayerController body = Controller("First_player", holder, root, active, notActive, dizz);
        // The body starts as the controlled, active half with the active sprite; each half
        // references the other.
        body.IsBenti = true;
        body.Is_Actived = true;
        body.Second_player = clone;
        body.GetComponent<SpriteRenderer>().sprite = active;
        clone.IsBenti = false;
        clone.Is_Actived = false;
        clone.First_player = body;
        return root;
    }

    static PlayerController Controller(string name, GameObject holder, GameObject root, Sprite active, Sprite notActive, Sprite dizz)
    {
        GameObject go = Obj(name, holder);
        go.tag = "Player";
        go.layer = PlayerLayer;
        go.AddComponent<PhotonView>();
        // Falls with four times normal gravity.
        go.AddComponent<Rigidbody2D>().gravityScale = 4;
        // Outline 1 wide and 1.8 tall, centred on the object, so its bottom edge is at -0.9.
        go.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-0.5f, -0.9f), new Vector2(0.5f, -0.9f), new Vector2(0.5f, 0.9f), new Vector2(-0.5f, 0.9f) };
        // A box collider and a spring joint are present but start disabled.
        go.AddComponent<BoxCollider2D>().enabled = false;
        go.AddComponent<SpringJoint2D>().enabled = false;
        go.AddComponent<SpriteRenderer>().sprite = notActive;
        go.AddComponent<AudioSource>();
        PlayerController pc = go.AddComponent<PlayerController>();
        pc.ground = 1 << GroundLayer;
        // Ground, hook and player layers: 64 + 128 + 256 = 448.
        pc.Mymask = (1 << GroundLayer) | (1 << HookLayer) | (1 << PlayerLayer);
        pc.speedx = 6;
        pc.speedy = 14;
        pc.Move_Speed = 6;
        pc.gouziLength = 12;
        pc.Hammerpower = 10;
        pc.elect_time = 3;
        pc.Active_sprite = active;
        pc.NotActive_sprite = notActive;
        pc.Dizz_sprite = dizz;

        pc.groundCheck = Obj("groundCheck", go).transform;
        // One unit below the centre, 0.1 below the outline's bottom edge.
        pc.groundCheck.localPosition = new Vector3(0, -1);
        GameObject hammer = Obj("HammerObj", go);
        hammer.tag = "Hammer";
        hammer.layer = 13;
        hammer.transform.localPosition = new Vector3(1, 0);
        // Scaled by 0.22 on x, the 1.5 by 1.5 trigger covers 0.33 by 1.5, one unit to the right of
        // the body's centre.
        hammer.transform.localScale = new Vector3(0.22f, 1, 2);
        BoxCollider2D hammerCollider = hammer.AddComponent<BoxCollider2D>();
        hammerCollider.isTrigger = true;
        hammerCollider.size = new Vector2(1.5f, 1.5f);
        hammer.AddComponent<AudioSource>();
        pc.HammerObj = hammerCollider;
        GameObject hammerAnimation = Obj("HammerAnimation", go);
        pc.HammerAnimation = Clips(hammerAnimation.AddComponent<Animation>(), 0.3f, "chuizi");
        // Same Animation, with a second clip of 0.5 seconds after the 0.3-second "chuizi".
        Clips(pc.HammerAnimation, 0.5f, "chuizihuang");
        hammerAnimation.AddComponent<SpriteRenderer>();
        // Three weapon sprites with their renderers off, each with an inactive Shadow offset like
        // the body's.
        for (int i = 0; i < 3; i++)
        {
            GameObject weapon = Obj("Weapon" + i, hammerAnimation);
            SpriteRenderer weaponSprite = weapon.AddComponent<SpriteRenderer>();
            weaponSprite.sprite = Blank("Weapon" + i);
            weaponSprite.enabled = false;
            Obj("Shadow", weapon, false).transform.localPosition = new Vector3(0.1f, -0.1f);
        }
        pc.FrontFootAnimation = Foot("FrontFootAnimation", go);
        pc.BackFootAnimation = Foot("BackFootAnimation", go);
        pc.LR = Obj("LR", go).AddComponent<LineRenderer>();
        pc.LR.enabled = false;
        pc.NickName = Obj("NickName", go).AddComponent<TextMesh>();
        pc.My_ChatonCharacter = Obj("My_ChatonCharacter", go, false).AddComponent<TextMesh>();
        pc.My_PrivateChat = Obj("My_PrivateChat", go).AddComponent<TextMesh>();
        pc.Shadow = Obj("Shadow", go).transform;
        pc.Shadow.localPosition = new Vector3(0.1f, -0.1f);
        pc.Shadow.gameObject.AddComponent<SpriteRenderer>().sprite = notActive;
        pc.Emoji_Obj = Obj("Emoji_Obj", go, false);
        pc.Emoji_Obj.AddComponent<SpriteRenderer>();
        for (int i = 0; i < 4; i++)
        {
            Obj("Emoji" + i, pc.Emoji_Obj).AddComponent<SpriteRenderer>().sprite = Blank("Emoji" + i);
        }
        pc.helpsignal = Obj("helpsignal", go, false);
        pc.DrunkCharacter = Ui("DrunkCharacter", go, false).AddComponent<Image>();

        pc.Split_WaterParent = Obj("Split_WaterParent", go);
        pc.Split_WaterParent.AddComponent<AudioSource>();
        for (int i = 0; i < 4; i++)
        {
            Obj("Split_Small_Water" + i, pc.Split_WaterParent).AddComponent<Animator>();
        }
        GameObject water = Obj("PlayerWater", pc.Split_WaterParent);
        water.tag = "PlayerWater";
        // Kinematic, so physics never pushes it, while the body still lets its trigger collider
        // report contacts.
        water.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        water.AddComponent<BoxCollider2D>().isTrigger = true;
        pc.BeHit_Spliwater = Clips(Obj("BeHit_Spliwater", go).AddComponent<Animation>(), 0.5f, "water_be_Hit");
        pc.Stick_Parent = Obj("Stick_Parent", go);
        Clips(pc.Stick_Parent.AddComponent<Animation>(), 0.5f, "ci", "ci backtonormal");
        for (int i = 0; i < 8; i++)
        {
            Obj("Stick" + i, pc.Stick_Parent, false);
        }
        pc.Electricity = Clips(Obj("Electricity", go, false).AddComponent<Animation>(), 1f, "electricity");
        pc.Electricity.gameObject.AddComponent<AudioSource>();
        pc.ice = Obj("ice", go, false).AddComponent<SpriteRenderer>();
        GameObject fireParent = Obj("FireParent", go);
        fireParent.AddComponent<AudioSource>();
        pc.Fire = Obj("Fire", fireParent, false).AddComponent<Animator>();
        GameObject smokeParent = Obj("smokeParent", go);
        smokeParent.AddComponent<AudioSource>();
        pc.smoke = Obj("smoke", smokeParent, false).AddComponent<Animator>();

        pc.walk = Sound("walk");
        pc.jump = Sound("jump");
        pc.hammerwave = Sound("hammerwave");
        pc.hammerattack = Sound("hammerattack");
        pc.gouzhuqiang = Sound("gouzhuqiang");
        pc.gouzhustone = Sound("gouzhustone");
        pc.gouzhujuese = Sound("gouzhujuese");
        pc.help = Sound("help");
        pc.split_water = Sound("split_water");
        pc.Big_water = Sound("Big_water");
        pc.smoke_audio = Sound("smoke_audio");

        // The hook's line, edge collider and tail_Test start disabled; its layer is 9.
        GameObject hook = Obj("MyGouzi", holder);
        hook.layer = 9;
        pc.MyGouzi = hook.AddComponent<LineRenderer>();
        pc.MyGouzi.enabled = false;
        hook.AddComponent<EdgeCollider2D>().enabled = false;
        hook.AddComponent<tail_Test>().enabled = false;
        Clips(hook.AddComponent<Animation>(), 0.5f, "tail_elect", "tail_stopElec");
        pc.Archorpoint = Obj("Archorpoint", root).transform;
        // Kinematic, so the anchor ignores gravity and forces and moves only when set from code.
        pc.Archorpoint.gameObject.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
        return pc;
    }

    static Animation Foot(string name, GameObject parent)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<SpriteRenderer>();
        // Four foot clips of 0.5 seconds each.
        return Clips(go.AddComponent<Animation>(), 0.5f, "Foot", "Foot Back", "jiojio-1", "jiojio-2");
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Parents before anything is added, so a script added under an inactive root waits for it.
    /// </summary>
    static GameObject Obj(string name, GameObject parent, bool active = true)
    {
        return Place(new GameObject(name), parent, active);
    }

    static GameObject Ui(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // Added before parenting; a RectTransform replaces the plain Transform the new object came
        // with.
        go.AddComponent<RectTransform>();
        return Place(go, parent, active);
    }

    static GameObject Place(GameObject go, GameObject parent, bool active)
    {
        if (parent != null)
        {
            // False keeps the local position, rotation and scale, so a child sits at its parent's
            // origin instead of keeping world coordinates.
            go.transform.SetParent(parent.transform, false);
        }
        else
        {
            // Only parentless objects are recorded; children are reached by walking down from a
            // root.
            Roots.Add(go);
        }
        if (!active)
        {
            // New objects start active, so deactivation happens only on request, after parenting.
            go.SetActive(false);
        }
        return go;
    }

    static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Ui(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static GameObject ButtonObj(string name, GameObject parent, bool active = true)
    {
        GameObject go = Ui(name, parent, active);
        go.AddComponent<Image>();
        go.AddComponent<Button>();
        return go;
    }

    static BoxCollider2D Box(string name, GameObject parent, Vector3 position, Vector2 size, int layer, string tag, bool trigger)
    {
        GameObject go = Obj(name, parent);
        go.transform.position = position;
        go.layer = layer;
        go.tag = tag;
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static Camera MainCamera()
    {
        GameObject go = Obj("Main Camera", null);
        go.tag = "MainCamera";
        // Ten units back on z, facing the z = 0 plane where the scene's objects sit.
        go.transform.position = new Vector3(0, 0, -10);
        return go.AddComponent<Camera>();
    }

    static GameObject NewCanvas()
    {
        GameObject canvas = Ui("Canvas", null);
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    static Animation Clips(Animation animation, float length, params string[] names)
    {
        foreach (string clip in names)
        {
            // Each clip has only a name and a length and is added under that same name, which is
            // what Animation.IsPlaying and Program's show look up.
            animation.AddClip(new AnimationClip { name = clip, length = length }, clip);
        }
        return animation;
    }

    static Sprite Blank(string name)
    {
        // A 1 by 1 texture used whole, pivot at its centre.
        Sprite sprite = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    static AudioClip Sound(string name)
    {
        // Carries only the name.
        return new AudioClip { name = name };
    }
    #endregion
}
