/*
 * Checks what entering the level sets up from saved preferences and the network: room name,
 * best-time text, chosen character and weapon, chat channel, analytics event and status texts. It
 * then checks that a custom drawing reaches both the local player's sprite and a remote copy
 * rebuilt from its string pieces. Finally, it checks that leaving or quitting returns to the login
 * scene.
 */
using System.Linq;
using System.Reflection;
using GameAnalyticsSDK;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelEntryTests : GameTest
{
    [Fact]
    public void EnteringLevelShowsRoomAndBestTimeAndSpawnsChosenCharacterWithWeapon()
    {
        // Character 1 and weapon 2 are saved before entry, so the player's grandparent is expected
        // to be Character1 and the hammer sprite Weapon2.
        PlayerPrefs.SetString("Name", "Alice");
        PlayerPrefs.SetInt("Xingxiang", 1);
        PlayerPrefs.SetInt("Weapon", 2);
        UIManager ui = EnterLevel();
        Assert.Equal("房间名: 森林防火大会", ui.roomname.text);
        Assert.Equal("暂无成绩", Find<Text>("BestHour").text);
        Assert.Equal("Character1", ui.FirstPlayer.transform.parent.parent.name);
        Assert.True(ui.FirstPlayer.photonView.IsMine);
        Assert.Equal(ui.StartPoint.transform.position, ui.FirstPlayer.transform.position);
        Assert.Equal("Weapon2", ui.FirstPlayer.HammerAnimation.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Alice", ui.Chat_Manager.UserName);
        // The level name is also the chat channel joined on connect.
        Assert.Equal("森林防火大会", ui.Chat_Manager.ChannelsToJoinOnConnect[0]);
        Assert.Contains(GameAnalytics.DesignEvents, e => e.Name == "EnterLevelFire");
        Assert.Equal("网络延迟速度：0毫秒", ui.ping.text);
        Assert.Equal("玩家数: 1 / 8", ui.playeramount.text);

        // The best time is stored in whole seconds under the level name: 3725 s = 1 h 2 min 5 s,
        // shown as "1:", "2:" and "5" after the scene reloads.
        PlayerPrefs.SetInt("森林防火大会", 3725);
        SceneManager.LoadScene("森林防火大会");
        Assert.Equal("1:", Find<Text>("BestHour").text);
        Assert.Equal("2:", Find<Text>("BestMinute").text);
        Assert.Equal("5", Find<Text>("BestSecond").text);
    }

    [Fact]
    public void DrawingBecomesPlayerSpriteAndItsPiecesRebuildItOnRemoteCopy()
    {
        Texture2D drawing = LoginTests.Drawing("me.png", 40, 30);
        NetworkManager login = LoadLogin();
        Find<InputField>("Textname").text = "Alice";
        login.Connect();
        Frames(1);
        login.SelectCumstomCharacter(Find<Text>("me.png"));
        login.Connect();
        PhotonNetwork.JoinOrCreateRoom("森林防火大会");
        SceneManager.LoadScene("森林防火大会");
        Frames(1);
        UIManager ui = Find<UIManager>("GameManager");
        Assert.Equal(drawing.GetPixels32(), ui.FirstPlayer.GetComponent<SpriteRenderer>().sprite.texture.GetPixels32());

        // The private splitstring field holds the pieces the local player produced. Handing them
        // to a remote copy through TransferTexture must give back identical pixels.
        string[] pieces = (string[])typeof(PlayerController).GetField("splitstring", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ui.FirstPlayer);
        Player bob = PhotonNetwork.AddRemotePlayer("Bob");
        GameObject copy = PhotonNetwork.InstantiateFor(bob, "Character0", Vector3.zero, Quaternion.identity);
        // The copy's controller is picked by IsBenti from among the instantiated children.
        PlayerController remote = copy.GetComponentsInChildren<PlayerController>().First(p => p.IsBenti);
        remote.TransferTexture(pieces);
        Assert.Equal(drawing.GetPixels32(), remote.GetComponent<SpriteRenderer>().sprite.texture.GetPixels32());
    }

    [Fact]
    public void LeavingOrQuittingLoadsLogin()
    {
        UIManager ui = EnterLevel();
        // Leaving and quitting both end in the login scene with no room. After leaving, the
        // NetworkManager object exists again.
        ui.Leave();
        Frames(1);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.False(PhotonNetwork.InRoom);
        Assert.NotNull(Find("NetworkManager"));

        PhotonNetwork.JoinOrCreateRoom("森林防火大会");
        SceneManager.LoadScene("森林防火大会");
        Frames(1);
        Engine.Quit();
        Frames(1);
        Assert.Equal("Login", SceneManager.GetActiveScene().name);
        Assert.False(PhotonNetwork.InRoom);
    }
}
