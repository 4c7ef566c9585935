/*
 * Drives the first player of a freshly entered level through each trigger hazard and pad by
 * calling Enter and Exit with a trigger name. It then advances the game with Frames or Engine.Run
 * and checks status, sprite tint, rigidbody type and effect objects. Timed effects are pinned from
 * both sides, with one check just before the deadline and one just after, so any change of
 * duration fails a test. Several tests call Reborned between phases to reset the player before the
 * next hazard.
 */
using UnityEngine;
using Xunit;

public class HazardTests : GameTest
{
    /// <summary>
    /// Expected tint of a drowned player; RoomTests expects the same value on a remote copy.
    /// </summary>
    static readonly Color DrownBlue = new Color32(100, 200, 230, 255);
    /// <summary>
    /// Expected tint of a player who has burned to death.
    /// </summary>
    static readonly Color Burnt = new Color32(50, 50, 50, 255);

    [Fact]
    public void WaterDrownsAndTheRecoverBarBringsThePlayerBackAlive()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        // Staying inside the water is enough to drown: status, tint and dizzy sprite are checked
        // one frame later, while the player is still inside.
        Enter(body, "Water");
        Frames(1);
        Assert.Equal(Player_Status.Dizz, body.My_Character);
        Assert.Equal(DrownBlue, body.my_sprite.color);
        Assert.Equal(body.Dizz_sprite, body.my_sprite.sprite);

        // Leaving the water starts recovery: the drunk overlay and the water split effect appear,
        // and the tint goes back to white.
        Exit(body, "Water");
        Frames(1);
        Assert.True(body.DrunkCharacter.gameObject.activeSelf);
        Assert.True(body.Split_WaterParent.activeSelf);
        Assert.Equal(Color.white, body.my_sprite.color);
        // Recovery lasts three seconds: at 2.9 s the player is still dizzy, and at 3.1 s alive
        // again.
        Engine.Run(2.9f);
        Assert.Equal(Player_Status.Dizz, body.My_Character);
        Engine.Run(0.2f);
        Assert.Equal(Player_Status.Alive, body.My_Character);
        Assert.False(body.DrunkCharacter.gameObject.activeSelf);
        Assert.Equal(Color.white, body.BackFootAnimation.GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void DeadPlayerComesBackAtTheLastCheckpoint()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Enter(body, "Checkpoint");
        Exit(body, "Checkpoint");
        // Moving to x = 16 away from the checkpoint makes the later position check show a real
        // respawn rather than a body that never moved.
        body.transform.position = new Vector3(16, 0);
        Enter(body, "Spikes");
        Frames(1);
        Assert.Equal(Player_Status.Dead, body.My_Character);
        // A dead body is made static, so physics cannot move it.
        Assert.Equal(RigidbodyType2D.Static, body.GetComponent<Rigidbody2D>().bodyType);

        // After fifteen frames and leaving the spikes, the player is expected back at the
        // checkpoint, alive and dynamic.
        Frames(15);
        Exit(body, "Spikes");
        Assert.Equal(Find("Checkpoint").transform.position, body.transform.position);
        Assert.Equal(Player_Status.Alive, body.My_Character);
        Assert.Equal(RigidbodyType2D.Dynamic, body.GetComponent<Rigidbody2D>().bodyType);
    }

    [Fact]
    public void FireBurnsToDeathAfterFourSecondsUnlessWaterPutsItOut()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Enter(body, "Fire");
        Exit(body, "Fire");
        Assert.True(body.Fire.gameObject.activeSelf);
        // The burn keeps going after the fire zone is left; death comes between 3.9 s and 4.1 s.
        Engine.Run(3.9f);
        Assert.Equal(Player_Status.Alive, body.My_Character);
        Engine.Run(0.2f);
        Assert.Equal(Player_Status.Dead, body.My_Character);
        Assert.False(body.Fire.gameObject.activeSelf);
        Assert.True(body.smoke.gameObject.activeSelf);
        Assert.Equal(Burnt, body.my_sprite.color);

        // Second phase: after two seconds alight, entering water removes the fire at once. Three
        // seconds later the player is dizzy from the water rather than dead, even though more than
        // four seconds have passed since ignition.
        ui.Reborned();
        Enter(body, "Fire");
        Exit(body, "Fire");
        Engine.Run(2);
        Enter(body, "Water");
        Assert.False(body.Fire.gameObject.activeSelf);
        Engine.Run(3);
        Assert.Equal(Player_Status.Dizz, body.My_Character);
    }

    [Fact]
    public void IceFreezesUntilFireMeltsItAndElecStunsForThreeSeconds()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
        Enter(body, "Ice");
        Exit(body, "Ice");
        // Freezing is checked after one second. Fire then melts the ice on contact and sets the
        // player alight.
        Engine.Run(1);
        Assert.Equal(Player_Status.Ice, body.My_Character);
        Assert.True(body.ice.gameObject.activeSelf);
        Enter(body, "Fire");
        Exit(body, "Fire");
        Assert.False(body.ice.gameObject.activeSelf);
        Assert.True(body.Fire.gameObject.activeSelf);
        // Reborned is called between the fire and electric phases, so the stun is tested from a
        // reset player.
        ui.Reborned();

        Enter(body, "Elec");
        Exit(body, "Elec");
        Frames(1);
        Assert.Equal(Player_Status.Elec, body.My_Character);
        // A stunned player is static for three seconds (still stunned at 2.9 s, free at 3.1 s),
        // then dynamic with a white tint again.
        Assert.Equal(RigidbodyType2D.Static, rb.bodyType);
        Assert.True(body.Electricity.gameObject.activeSelf);
        Engine.Run(2.9f);
        Assert.Equal(Player_Status.Elec, body.My_Character);
        Engine.Run(0.2f);
        Assert.Equal(Player_Status.Alive, body.My_Character);
        Assert.Equal(RigidbodyType2D.Dynamic, rb.bodyType);
        Assert.Equal(Color.white, body.my_sprite.color);
    }

    [Fact]
    public void HealthEndsTheRecoveryAtOnce()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Enter(body, "Water");
        Exit(body, "Water");
        // Health is entered during recovery and ends the dizzy state within one frame, instead of
        // after the three-second wait.
        Frames(1);
        Enter(body, "Health");
        Frames(1);
        Assert.Equal(Player_Status.Alive, body.My_Character);
        Assert.False(body.DrunkCharacter.gameObject.activeSelf);
    }

    [Fact]
    public void WindAndMushroomsPushThePlayer()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
        Enter(body, "Wind");
        Frames(1);
        // Wind sets horizontal velocity to 3 after one frame inside; reverse wind sets it to -3.
        Assert.Equal(3, rb.velocity.x);
        Exit(body, "Wind");
        Enter(body, "WindReverse");
        Frames(1);
        Assert.Equal(-3, rb.velocity.x);
        Exit(body, "WindReverse");

        // Velocity is zeroed, so mushroom values are read as absolute. Each mushroom check follows
        // Enter with no frame in between, so the push happens inside the trigger call. The earlier
        // pad stays entered, so the expected (30, 40) and (-30, 50) hold for this exact order.
        rb.velocity = Vector2.zero;
        Enter(body, "MushroomUp");
        Assert.Equal(30, rb.velocity.y);
        Enter(body, "MushroomRight");
        Assert.Equal(new Vector2(30, 40), rb.velocity);
        Exit(body, "MushroomRight");
        Enter(body, "MushroomLeft");
        Assert.Equal(new Vector2(-30, 50), rb.velocity);
    }

    [Fact]
    public void InfiniteJumpAllowsAirJumpsUntilLeft()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
        Enter(body, "InfiniteJump");
        Frames(1);
        // Lifting the player to y = 5 puts it in the air, so each jump in the loop is an air jump.
        // Four in a row each give 10.5 while the zone is entered.
        body.transform.position = new Vector3(0, 5);
        for (int i = 0; i < 4; i++)
        {
            rb.velocity = Vector2.zero;
            ui.Jump();
            Frames(1);
            Assert.Equal(10.5f, rb.velocity.y);
        }
        // After the player leaves the zone, one more air jump leaves vertical velocity at zero.
        Exit(body, "InfiniteJump");
        rb.velocity = Vector2.zero;
        ui.Jump();
        Frames(1);
        Assert.Equal(0, rb.velocity.y);
    }

    [Fact]
    public void FrequencyZoneTightensTheRope()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        // A release at this screen point hooks the anchor. The spring then starts with a frequency
        // below 0.1, which the zone raises to 2.
        Release(new Vector2(1670, 800));
        Assert.Equal(Gouzi_Status.Gouzi_GouzhuQiang, body.Mygouzi_Status);
        Assert.True(body.my_springjoint2d.frequency < 0.1f);
        Enter(body, "Frequency");
        Frames(1);
        Assert.Equal(2, body.my_springjoint2d.frequency);
    }

    [Fact]
    public void OutGameShowsTheSuccessPanelAndHidesTheMoveButtons()
    {
        UIManager ui = EnterLevel();
        PlayerController body = ui.FirstPlayer;
        Enter(body, "Exit");
        Frames(1);
        // Reaching the exit shows the success panel, hides the move buttons and sets gravity scale
        // to 0; Reborned brings back the panel and buttons after a frame.
        Assert.True(ui.UI_For_Scuccess.activeSelf);
        Assert.False(ui.Left_Button.activeSelf);
        Assert.False(ui.Right_Button.activeSelf);
        Assert.Equal(0, body.GetComponent<Rigidbody2D>().gravityScale);

        ui.Reborned();
        Frames(1);
        Assert.False(ui.UI_For_Scuccess.activeSelf);
        Assert.True(ui.Left_Button.activeSelf);
    }
}
