/*
 * Checks the first player's controls in a freshly entered level: move buttons, ground and air
 * jumps, hammer charge and knockback, and the help signal while drowned. It also covers hook
 * aiming and attachment, the clone, the free camera and its zoom, and rebirth with the timer.
 * Remote players are added with PhotonNetwork.AddRemotePlayer and InstantiateFor to provide a
 * second body to hit or hook. Touches come through Input.SetTouch or Release at fixed screen
 * points, so those points depend on the level layout and camera.
 */
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using Xunit;

public class MovementTests : GameTest
{
    [Fact]
    public void MoveButtonsSetVelocityAndFacingAndJumpTwiceButNotInWater()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();

        // Moving sets horizontal velocity to ±6 and gives localScale.x the sign of the direction;
        // none brings it back to 0.
        ui.right();
        Frames(1);
        Assert.Equal(6, rb.velocity.x);
        Assert.True(body.transform.localScale.x > 0);
        ui.left();
        Frames(1);
        Assert.Equal(-6, rb.velocity.x);
        Assert.True(body.transform.localScale.x < 0);
        ui.none();
        Frames(1);
        Assert.Equal(0, rb.velocity.x);

        // A ground jump gives 14. Lifted to y = 5, the first air jump gives 10.5 and a second
        // gives 0, so two jumps are allowed in all.
        ui.Jump();
        Frames(1);
        Assert.Equal(14, rb.velocity.y);
        body.transform.position = new Vector3(0, 5);
        ui.Jump();
        Frames(1);
        Assert.Equal(10.5f, rb.velocity.y);
        rb.velocity = Vector2.zero;
        ui.Jump();
        Frames(1);
        Assert.Equal(0, rb.velocity.y);

        // Inside water, a jump gives no vertical velocity.
        Enter(body, "Water");
        ui.Jump();
        Frames(1);
        Assert.Equal(0, rb.velocity.y);
    }

    [Fact]
    public void HammerHitsForATenthHeldGivesPowerAndKnocksBackOthers()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        // Holding for 51 frames charges Hammerpower to 15. A hit enables the hammer collider on
        // the next frame and disables it five frames later, with power back at 10.
        ui.HammerHold();
        Frames(51);
        Assert.Equal(15, body.Hammerpower);
        ui.Hammer();
        Frames(1);
        Assert.True(body.HammerObj.enabled);
        Frames(5);
        Assert.False(body.HammerObj.enabled);
        Assert.Equal(10, body.Hammerpower);

        // The remote hitter stands at x = -2, and its hammer collider is fed to the body's
        // collider. The body is marked beHammered and pushed upward and toward positive x.
        Player bob = PhotonNetwork.AddRemotePlayer("Bob");
        PlayerController remote = PhotonNetwork.InstantiateFor(bob, "Character0", Vector3.zero, Quaternion.identity).GetComponentsInChildren<PlayerController>()[1];
        remote.transform.position = new Vector3(-2, 0);
        remote.Hammer();
        Engine.TriggerEnter(body.GetComponent<PolygonCollider2D>(), remote.HammerObj);
        Assert.True(body.beHammered);
        Assert.True(body.GetComponent<Rigidbody2D>().velocity.x > 0);
        Assert.True(body.GetComponent<Rigidbody2D>().velocity.y > 0);
    }

    [Fact]
    public void DrownedPlayerCallsForHelpInsteadOfHammering()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Enter(body, "Water");
        // A drowned player's hammer press shows the help signal instead of swinging; the signal is
        // gone after 51 frames.
        ui.Hammer();
        Frames(1);
        Assert.True(body.helpsignal.activeSelf);
        Assert.False(body.HammerObj.enabled);
        Frames(50);
        Assert.False(body.helpsignal.activeSelf);
    }

    [Fact]
    public void HookAimedAtTheAnchorTurnsGreenAndHangsOnTheSpring()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        // Holding a touch on the anchor point for two frames shows the aim line in green before
        // release.
        Input.SetTouch(0, new Vector2(1670, 800), TouchPhase.Began);
        Frames(2);
        Assert.True(body.LR.enabled);
        Assert.Equal(Color.green, body.LR.material.color);
        Release(new Vector2(1670, 800));

        Assert.Equal(Gouzi_Status.Gouzi_GouzhuQiang, body.Mygouzi_Status);
        Assert.True(body.MyGouzi.enabled);
        Assert.True(body.my_springjoint2d.enabled);
        Assert.Equal(body.Archorpoint.GetComponent<Rigidbody2D>(), body.my_springjoint2d.connectedBody);
        // Hooking the anchor connects the spring joint to Archorpoint, which is placed at (0,
        // 7.5).
        Assert.Equal(new Vector3(0, 7.5f), body.Archorpoint.position);

        // ChupinGou and CircleGouzi swap between the circle button and the touch-mode panel.
        ui.ChupinGou();
        Assert.False(ui.Circle_Button.activeSelf);
        Assert.True(ui.chupingmoshi.activeSelf);
        ui.CircleGouzi();
        Assert.True(ui.Circle_Button.activeSelf);
        Assert.False(ui.chupingmoshi.activeSelf);
    }

    [Fact]
    public void HookOnAPlayerCountsThemAMissRetractsAndTouchModeAimsAtTheFinger()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Player bob = PhotonNetwork.AddRemotePlayer("Bob");
        PlayerController remote = PhotonNetwork.InstantiateFor(bob, "Character0", Vector3.zero, Quaternion.identity).GetComponentsInChildren<PlayerController>()[1];
        remote.transform.position = new Vector3(4, 4);
        // A release aimed at the remote player at (4, 4) hooks it and raises its connectedmeamount
        // to 1. The next release elsewhere detaches the hook, bringing the count back to 0 and
        // disabling the hook.
        Release(new Vector2(1870, 450));
        Assert.Equal(Gouzi_Status.Gouzi_GouzhuJuese, body.Mygouzi_Status);
        Assert.Equal(1, remote.connectedmeamount);

        Release(new Vector2(1270, 1000));
        Assert.Equal(0, remote.connectedmeamount);
        Assert.Equal(Gouzi_Status.None, body.Mygouzi_Status);
        Assert.False(body.MyGouzi.enabled);

        // In touch mode, a release at (960, 1000) ends in the same Gouzi_GouzhuQiang state as
        // hooking the anchor.
        ui.ChupinGou();
        Release(new Vector2(960, 1000));
        Assert.Equal(Gouzi_Status.Gouzi_GouzhuQiang, body.Mygouzi_Status);
    }

    [Fact]
    public void CloneAppearsAtTheCheckpointTakesControlAndHidesWhenClosed()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        PlayerController clone = ui.SecondPlayer;
        // Opening the clone at a checkpoint places it there and gives it the move input: it moves
        // at 6 while the body stays at 0.
        Enter(body, "Checkpoint");
        ui.Dakaifenshen();
        Frames(1);
        Assert.True(clone.gameObject.activeSelf);
        Assert.Equal(Find("Checkpoint").transform.position, clone.transform.position);
        Assert.True(ui.Switch_Button.activeSelf);
        ui.right();
        Frames(1);
        Assert.Equal(6, clone.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(0, body.GetComponent<Rigidbody2D>().velocity.x);

        // Switch gives control back to the body. Closing the clone hides it and the switch button
        // and shows the open button again.
        ui.Switch();
        Assert.True(body.Is_Actived);
        Assert.False(clone.Is_Actived);
        ui.Guanbifenshen();
        Frames(1);
        Assert.False(clone.gameObject.activeSelf);
        Assert.False(ui.Switch_Button.activeSelf);
        Assert.True(ui.dakaifenshen.activeSelf);
    }

    [Fact]
    public void FreeCameraHidesMoveButtonsAndDragsAndZoomStaysInItsLimits()
    {
        UIManager ui = EnterLevel();
        Camera cam = Camera.main;
        ui.Guanchamoshi();
        Assert.False(ui.Left_Button.activeSelf);
        Assert.False(ui.Jump_Button.activeSelf);
        Assert.True(ui.gensuimoshi.activeSelf);
        // A drag of (100, 50) pixels moves the camera by (-2, -1) units, against the finger. Going
        // back to follow mode returns it to (0, 0, -10).
        Input.SetTouch(0, new Vector2(500, 500), TouchPhase.Began);
        Frames(1);
        Input.SetTouch(0, new Vector2(600, 550), TouchPhase.Moved);
        Frames(1);
        Assert.Equal(new Vector3(-2, -1, -10), cam.transform.position);

        ui.Gensuimoshi();
        Frames(1);
        Assert.True(ui.Left_Button.activeSelf);
        Assert.Equal(new Vector3(0, 0, -10), cam.transform.position);

        // Zoom is clamped: 20 zoom-ins stop at size 0.5, and 200 zoom-outs at 50.5.
        for (int i = 0; i < 20; i++)
        {
            ui.ZoomIn();
        }
        Assert.Equal(0.5f, cam.orthographicSize);
        for (int i = 0; i < 200; i++)
        {
            ui.ZoomOut();
        }
        Assert.Equal(50.5f, cam.orthographicSize);
    }

    [Fact]
    public void RebornResetsTheTimerAndBringsADeadPlayerBackToStartAlive()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Time_Caculate timer = ui.GetComponent<Time_Caculate>();
        // Dying on spikes with 2.9 s elapsed leaves the timer at 2. Reborned sends the player back
        // to the start point, alive and dynamic, and restarts the timer, which reads 0 half a
        // second later.
        body.transform.position = new Vector3(16, 0);
        Enter(body, "Spikes");
        Engine.Run(2.9f);
        Assert.Equal(Player_Status.Dead, body.My_Character);
        Assert.Equal("2", timer.Second.text);

        ui.Reborned();
        Exit(body, "Spikes");
        Frames(1);
        Assert.Equal(ui.StartPoint.transform.position, body.transform.position);
        Assert.Equal(Player_Status.Alive, body.My_Character);
        Assert.Equal(RigidbodyType2D.Dynamic, body.GetComponent<Rigidbody2D>().bodyType);
        Engine.Run(0.5f);
        Assert.Equal("0", timer.Second.text);
    }
}
