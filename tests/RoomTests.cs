/*
 * Checks what the room shows and shares: the level timer, the best time kept in PlayerPrefs, the
 * finish analytics event and chat notice, and the emoji panel. It also covers in-room chat with
 * its history, folding and bubbles, the player list, and hiding other players. Last, it checks how
 * a remote copy follows the local player's hook and status. State passes between players by
 * writing a PhotonStream with OnPhotonSerializeView and reading it back into the copy.
 */
using GameAnalyticsSDK;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RoomTests : GameTest
{
    /// <summary>
    /// PlayerPrefs key under which the best time is kept in whole seconds.
    /// </summary>
    const string Level = "森林防火大会";

    [Fact]
    public void ReachingTheGoalStopsTheTimerKeepsAndShowsTheBestTimeAndTellsTheRoom()
    {
        UIManager ui = EnterLevel();
        Time_Caculate timer = ui.GetComponent<Time_Caculate>();
        Assert.Equal("暂无成绩", timer.BestHour.text);
        // The timer shows whole seconds, so 2.5 s reads "2".
        Engine.Run(2.5f);
        Assert.Equal("2", timer.Second.text);

        // Reaching the goal stops the timer: two more seconds still read "2". The 2 s score is
        // saved, shown as 0:, 0:, 2, sent as a FinishTimeFire event and announced in chat.
        Enter(ui.FirstPlayer, "Goal");
        Engine.Run(2);
        Assert.Equal("2", timer.Second.text);
        Assert.Equal(2, PlayerPrefs.GetInt(Level));
        Assert.Equal("0:", timer.BestHour.text);
        Assert.Equal("0:", timer.BestMinute.text);
        Assert.Equal("2", timer.BestSecond.text);
        Assert.Contains(("FinishTimeFire", (float?)2), GameAnalytics.DesignEvents);
        Assert.Equal("Alice: 完成了本关卡，用时0小时0分钟2秒", ui.Chat_Manager.CurrentChannelText.text);
    }

    [Fact]
    public void BestTimeIsKeptOnlyWhenBetter()
    {
        // A stored best of 3 s is replaced by a 1.5 s run, saved as 1. After a rebirth, a run over
        // 1 s leaves the stored 1 and its display untouched.
        PlayerPrefs.SetInt(Level, 3);
        UIManager ui = EnterLevel();
        Time_Caculate timer = ui.GetComponent<Time_Caculate>();
        Assert.Equal("3", timer.BestSecond.text);
        Engine.Run(1.5f);
        Enter(ui.FirstPlayer, "Goal");
        Assert.Equal(1, PlayerPrefs.GetInt(Level));
        Assert.Equal("1", timer.BestSecond.text);

        Exit(ui.FirstPlayer, "Goal");
        ui.Reborned();
        Engine.Run(5);
        Enter(ui.FirstPlayer, "Goal");
        Assert.True(timer.Score > 1);
        Assert.Equal(1, PlayerPrefs.GetInt(Level));
        Assert.Equal("1", timer.BestSecond.text);
    }

    [Fact]
    public void EmojiPanelTogglesAndTheChosenEmojiShowsForASecond()
    {
        UIManager ui = EnterLevel();
        GameObject panel = ui.Emoji.transform.GetChild(0).gameObject;
        GameObject emoji = ui.FirstPlayer.Emoji_Obj;
        // EmojiParent toggles the panel. Choosing emoji 2 closes it, publishes EmojiID 2 and shows
        // child 2's sprite above the player for about a second (still shown at 0.9 s, gone at 1.1
        // s).
        ui.EmojiParent();
        Assert.True(panel.activeSelf);
        ui.EmojiParent();
        Assert.False(panel.activeSelf);

        ui.EmojiParent();
        ui.Emoji_Select(2);
        Frames(1);
        Assert.False(panel.activeSelf);
        Assert.Equal(2, PhotonNetwork.LocalPlayer.CustomProperties["EmojiID"]);
        Assert.True(emoji.activeSelf);
        Assert.Equal(emoji.transform.GetChild(2).GetComponent<SpriteRenderer>().sprite, emoji.GetComponent<SpriteRenderer>().sprite);
        Engine.Run(0.9f);
        Assert.True(emoji.activeSelf);
        Engine.Run(0.2f);
        Assert.False(emoji.activeSelf);
    }

    [Fact]
    public void ChatShowsTheSentLineSkipsEmptyOnesAndFolds()
    {
        UIManager ui = EnterLevel();
        InRoomChat chat = Find<InRoomChat>("InRoomChat");
        Text shown = chat.lblRoomMessage.GetComponent<Text>();
        chat.inputMessage.text = "hello";
        // Sending through the button shows the sender's name in colour, then the text and a
        // newline, and clears the input. Sending again with the input empty adds no message.
        chat.btnSend.GetComponent<Button>().onClick.Invoke();
        Assert.Equal("<color=#EEAD0E>Alice:</color> hello\n", shown.text);
        Assert.Equal("", chat.inputMessage.text);
        chat.SendContent();
        Assert.Single(chat.messages);

        // ChatParentChange folds the chat, hiding Chat_toHide2 and moving the panel to (400, 606);
        // a second call restores it to (680, 183).
        ui.ChatParentChange();
        Assert.False(ui.Chat_toHide2.activeSelf);
        Assert.Equal(new Vector2(400, 606), chat.GetComponent<RectTransform>().anchoredPosition);
        ui.ChatParentChange();
        Assert.True(ui.Chat_toHide2.activeSelf);
        Assert.Equal(new Vector2(680, 183), chat.GetComponent<RectTransform>().anchoredPosition);

        // After leaving the room, sending adds no message.
        ui.Leave();
        chat.inputMessage.text = "bye";
        chat.SendContent();
        Assert.Single(chat.messages);
    }

    [Fact]
    public void ChatShowsOnlyTheLastEightLines()
    {
        EnterLevel();
        InRoomChat chat = Find<InRoomChat>("InRoomChat");
        // Ten lines are sent, but only the last eight are shown, line3 through line10.
        for (int i = 1; i <= 10; i++)
        {
            chat.inputMessage.text = "line" + i;
            chat.SendContent();
        }
        string[] lines = chat.lblRoomMessage.GetComponent<Text>().text.TrimEnd('\n').Split('\n');
        Assert.Equal(8, lines.Length);
        Assert.EndsWith(" line3", lines[0]);
        Assert.EndsWith(" line10", lines[7]);
    }

    [Fact]
    public void SentLineShowsAsABubbleOverTheSenderFor140FixedFrames()
    {
        UIManager ui = EnterLevel();
        InRoomChat chat = Find<InRoomChat>("InRoomChat");
        TextMesh bubble = ui.FirstPlayer.My_ChatonCharacter;
        chat.inputMessage.text = "hello";
        chat.SendContent();
        // The bubble text appears within two frames of sending, is still shown 140 frames later
        // and is hidden one frame after that.
        Frames(2);
        Assert.True(bubble.gameObject.activeSelf);
        Assert.Equal("hello", bubble.text);
        Frames(140);
        Assert.True(bubble.gameObject.activeSelf);
        Frames(1);
        Assert.False(bubble.gameObject.activeSelf);
    }

    [Fact]
    public void PlayerListShowsNamesAndNumbersAndFollowsJoinsAndLeaves()
    {
        UIManager ui = EnterLevel();
        Transform rows = ui.Allplayers_UI.transform;
        // ShowPlayers toggles the list. Each row shows a name and a number with a colon, and the
        // row's child at index 2 is hidden for the local player but shown for a remote one. The
        // second row appears when a player joins and hides again when they leave.
        ui.ShowPlayers();
        Assert.True(ui.Allplayers_UI.transform.parent.gameObject.activeSelf);
        Assert.Equal("Alice", rows.GetChild(0).GetComponent<Text>().text);
        Assert.Equal("1:", rows.GetChild(0).GetChild(0).GetComponent<Text>().text);
        Assert.False(rows.GetChild(0).GetChild(2).gameObject.activeSelf);
        Assert.False(rows.GetChild(1).gameObject.activeSelf);

        Player bob = PhotonNetwork.AddRemotePlayer("Bob");
        Assert.True(rows.GetChild(1).gameObject.activeSelf);
        Assert.Equal("Bob", rows.GetChild(1).GetComponent<Text>().text);
        Assert.Equal("2:", rows.GetChild(1).GetChild(0).GetComponent<Text>().text);
        Assert.True(rows.GetChild(1).GetChild(2).gameObject.activeSelf);

        PhotonNetwork.RemoveRemotePlayer(bob);
        Assert.False(rows.GetChild(1).gameObject.activeSelf);
        ui.ShowPlayers();
        Assert.False(ui.Allplayers_UI.transform.parent.gameObject.activeSelf);
    }

    [Fact]
    public void HiddenPlayerShowsAwayAndShowingRestoresThem()
    {
        UIManager ui = EnterLevel();
        Player bob = PhotonNetwork.AddRemotePlayer("Bob");
        PlayerController remote = PhotonNetwork.InstantiateFor(bob, "Character0", ui.StartPoint.transform.position, Quaternion.identity).GetComponentsInChildren<PlayerController>()[1];
        Rigidbody2D rb = remote.GetComponent<Rigidbody2D>();
        // Hiding a remote player adds a suffix to its name, makes it kinematic on layer 14 and
        // tints it translucent black. Showing it restores the name, the dynamic body, layer 8 and
        // white.
        ui.HideOtherPlayer(1);
        Frames(2);
        Assert.Equal("Bob<挂机中>", remote.NickName.text);
        Assert.Equal(RigidbodyType2D.Kinematic, rb.bodyType);
        Assert.Equal(14, remote.gameObject.layer);
        Assert.Equal((Color)new Color32(0, 0, 0, 100), remote.my_sprite.color);

        ui.ShowOtherPlayer(1);
        Frames(2);
        Assert.Equal("Bob", remote.NickName.text);
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Assert.Equal(8, remote.gameObject.layer);
        Assert.Equal(Color.white, remote.my_sprite.color);
    }

    [Fact]
    public void RemoteCopyReadsTheLocalStateAndFollowsHookOnlyOntoAPlayerItFindsAndStatus()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Player bob = PhotonNetwork.AddRemotePlayer("Bob");
        PlayerController copy = PhotonNetwork.InstantiateFor(bob, "Character0", new Vector3(10, 0), Quaternion.identity).GetComponentsInChildren<PlayerController>()[1];
        Frames(1);
        // A hook status with TargetID -1 names no player, and two frames must pass with no
        // exception logged. With the body's RandomID, the copy's spring connects to the body and
        // raises its connectedmeamount to 1.
        copy.Mygouzi_Status = Gouzi_Status.Gouzi_GouzhuJuese;
        copy.TargetID = -1;
        Assert.DoesNotContain("Exception", LoggedFrames(2));
        copy.Mygouzi_Status = Gouzi_Status.Gouzi_GouzhuJuese;
        copy.TargetID = body.RandomID;
        Frames(2);
        Assert.Equal(body.GetComponent<Rigidbody2D>(), copy.my_springjoint2d.connectedBody);
        Assert.Equal(1, body.connectedmeamount);

        Release(new Vector2(1670, 800));
        // One serialize pass from the hooked body into the copy gives it the same hook status, an
        // enabled hook and its own anchor at the body's anchor position.
        PhotonStream sent = new PhotonStream(true, null);
        body.OnPhotonSerializeView(sent, new PhotonMessageInfo());
        copy.OnPhotonSerializeView(new PhotonStream(false, sent.ToArray()), new PhotonMessageInfo());
        Frames(1);
        Assert.Equal(Gouzi_Status.Gouzi_GouzhuQiang, copy.Mygouzi_Status);
        Assert.True(copy.MyGouzi.enabled);
        Assert.Equal(body.Archorpoint.position, copy.Archorpoint.position);
        Assert.Equal(copy.Archorpoint.GetComponent<Rigidbody2D>(), copy.my_springjoint2d.connectedBody);

        // After the body drowns, a second pass carries Dizz to the copy, which takes the drown
        // tint and drops its hook.
        Enter(body, "Water");
        sent = new PhotonStream(true, null);
        body.OnPhotonSerializeView(sent, new PhotonMessageInfo());
        copy.OnPhotonSerializeView(new PhotonStream(false, sent.ToArray()), new PhotonMessageInfo());
        Frames(1);
        Assert.Equal(Player_Status.Dizz, copy.My_Character);
        Assert.Equal((Color)new Color32(100, 200, 230, 255), copy.my_sprite.color);
        Assert.False(copy.MyGouzi.enabled);
    }
}
