/*
 * Drives the level through the shared GameTest helpers and checks its fixtures: the campfire put
 * out by split water and relit after thirty seconds, the trapdoor's open and close clips and its
 * collider, the teleport, the scrolling background and the two-point line. Two tests put a server
 * timestamp from the past into a room custom property and reload the level, so the rebuilt scene
 * has to pick up part-way state from that time. Time moves only through Frames and Engine.Run, and
 * each timed check is made a tenth of a second before and after its threshold.
 */
using ExitGames.Client.Photon;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class FixtureTests : GameTest
{
    /// <summary>
    /// The same name that EnterLevel uses by default, so LoadScene(Level) reloads the scene the
    /// test is already in.
    /// </summary>
    const string Level = "森林防火大会";

    [Fact]
    public void SpatWaterPutsTheCampfireOutAndItRelightsAfterThirtySeconds()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Fire_Control campfire = Find<Fire_Control>("Campfire");
        // Entering and leaving the water fixture, then one frame, comes before the hit. The
        // trigger is then raised between the BoxCollider2D under Split_WaterParent and the
        // campfire's, not through the player's own collider.
        Enter(body, "Water");
        Exit(body, "Water");
        Frames(1);
        Engine.TriggerEnter(body.Split_WaterParent.GetComponentInChildren<BoxCollider2D>(), campfire.GetComponent<BoxCollider2D>());
        Assert.True(campfire.smoke.gameObject.activeSelf);
        Assert.False(campfire.fire.GetComponent<SpriteRenderer>().enabled);
        Assert.False(campfire.fire.GetComponent<PolygonCollider2D>().enabled);
        // The room property holds the server time of the hit; the late-joiner test seeds this same
        // key to stand for a fire that went out earlier.
        Assert.Equal(PhotonNetwork.ServerTimestamp, PhotonNetwork.CurrentRoom.CustomProperties["Campfire"]);

        // 29.9 s leaves the flame out; the further 0.2 s takes the total to 30.1 s, past the
        // thirty-second relight.
        Engine.Run(29.9f);
        Assert.False(campfire.fire.GetComponent<SpriteRenderer>().enabled);
        Engine.Run(0.2f);
        Assert.False(campfire.smoke.gameObject.activeSelf);
        Assert.True(campfire.fire.GetComponent<SpriteRenderer>().enabled);
        Assert.True(campfire.fire.GetComponent<PolygonCollider2D>().enabled);
        Assert.True(campfire.MyAudiosourceforFire.isPlaying);
    }

    [Fact]
    public void LateJoinerSeesTheFireOutAndRelightOnTheRoomsClock()
    {
        EnterLevel();
        // Put out 12000 ms ago, so 18 s of the 30 remain: 17.9 s more keeps the flame off and 18.1
        // s shows it lit. The reload rebuilds the level with this property already in the room.
        PhotonNetwork.CurrentRoom.SetCustomProperties(new Hashtable { { "Campfire", PhotonNetwork.ServerTimestamp - 12000 } });
        SceneManager.LoadScene(Level);
        SpriteRenderer flame = Find<Fire_Control>("Campfire").fire.GetComponent<SpriteRenderer>();
        Assert.False(flame.enabled);
        Engine.Run(17.9f);
        Assert.False(flame.enabled);
        Engine.Run(0.2f);
        Assert.True(flame.enabled);
    }

    [Fact]
    public void TrapdoorPlaysOnEnterStaysOffUntilTheClipEndsAndKeepsTheTime()
    {
        UIManager ui = EnterLevel();
        InterActiveObj trapdoor = Find<InterActiveObj>("Trapdoor");
        Collider2D collider = trapdoor.GetComponent<Collider2D>();
        Enter(ui.FirstPlayer, "Trapdoor");
        Assert.True(trapdoor.Ani.IsPlaying("open"));
        Assert.False(collider.enabled);
        Assert.Equal(PhotonNetwork.ServerTimestamp, PhotonNetwork.CurrentRoom.CustomProperties["Trapdoor"]);
        // The collider is still off at 1.9 s and on again by 2.1 s, which pins the end of the open
        // clip between the two.
        Engine.Run(1.9f);
        Assert.False(collider.enabled);
        Engine.Run(0.2f);
        Assert.False(trapdoor.Ani.isPlaying);
        Assert.True(collider.enabled);

        // With OnceTrigger cleared, a second entry is expected to play open again, and leaving is
        // expected to play close.
        trapdoor.OnceTrigger = false;
        Enter(ui.FirstPlayer, "Trapdoor");
        Assert.True(trapdoor.Ani.IsPlaying("open"));
        Exit(ui.FirstPlayer, "Trapdoor");
        Assert.True(trapdoor.Ani.IsPlaying("close"));
    }

    [Fact]
    public void LateJoinerSeesTheTrapdoorMidClipWithItsColliderOffUntilItEnds()
    {
        EnterLevel();
        // Entered 500 ms ago, so open is expected to be running at time 0.5 (checked to three
        // places) and the collider to return between 1.4 s and 1.6 s later, the same 1.9 to 2.1 s
        // window counted from the entry.
        PhotonNetwork.CurrentRoom.SetCustomProperties(new Hashtable { { "Trapdoor", PhotonNetwork.ServerTimestamp - 500 } });
        SceneManager.LoadScene(Level);
        InterActiveObj trapdoor = Find<InterActiveObj>("Trapdoor");
        Collider2D collider = trapdoor.GetComponent<Collider2D>();
        Assert.True(trapdoor.Ani.IsPlaying("open"));
        Assert.Equal(0.5f, trapdoor.Ani["open"].time, 3);
        Assert.False(collider.enabled);
        Engine.Run(1.4f);
        Assert.False(collider.enabled);
        Engine.Run(0.2f);
        Assert.True(collider.enabled);
    }

    [Fact]
    public void TeleportMovesThePlayerToTheTargetAndLetsTheHookGo()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        // Touch at (1670, 800), right of and above the centre of the 1920 by 1080 screen; the
        // release and 15 frames of flight are expected to leave the player in the
        // Gouzi_GouzhuQiang state.
        Release(new Vector2(1670, 800));
        Assert.Equal(Gouzi_Status.Gouzi_GouzhuQiang, body.Mygouzi_Status);

        Enter(body, "Teleport");
        Frames(1);
        // (30, 5) is the expected target. The player must also leave the hook state, with both the
        // hook and the spring joint disabled.
        Assert.Equal(new Vector3(30, 5), body.transform.position);
        Assert.Equal(Gouzi_Status.None, body.Mygouzi_Status);
        Assert.False(body.MyGouzi.enabled);
        Assert.False(body.my_springjoint2d.enabled);
    }

    [Fact]
    public void BackgroundFollowsTheCameraScaledBySpeed()
    {
        UIManager ui = EnterLevel();
        ui.FirstPlayer.transform.position = new Vector3(10, 4);
        Frames(1);
        // The expected (5, 0.8) is half the player's x of 10 and a fifth of its y of 4 after one
        // frame.
        Assert.Equal(new Vector2(5, 0.8f), (Vector2)Find("Background").transform.position);
    }

    [Fact]
    public void LineStaysOnItsTwoPoints()
    {
        EnterLevel();
        UI_Linerender line = Find<UI_Linerender>("Line");
        LineRenderer renderer = line.GetComponent<LineRenderer>();
        Assert.Equal(new Vector3(-3, 4), renderer.GetPosition(0));
        // Point 0 must stay at (-3, 4) while point 1 follows Point2 to its new place after one
        // frame.
        line.Point2.transform.position = new Vector3(6, -2);
        Frames(1);
        Assert.Equal(new Vector3(-3, 4), renderer.GetPosition(0));
        Assert.Equal(new Vector3(6, -2), renderer.GetPosition(1));
    }
}
