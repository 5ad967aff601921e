/*
 * Builds the example level, or a bare engine for the menu, and drives it by frames with held keys,
 * then asserts on scene requests, pausing, difficulty, movement, looks, world switching, timers,
 * pickups, the door, triggers and the bar. Each test starts from Engine.Reset, directly or through
 * new Level, because the engine keeps one shared world. Every frame lasts fixedDeltaTime times
 * timeScale, so 50 frames at the default 0.02 are one second of game time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out the example's level and plays it by frames and keys.
public class GameTests
{
    /// <summary>
    /// Holds the same keys for every frame. Across two calls with the same key, the key counts as
    /// newly down only in the first frame after a frame without it.
    /// </summary>
    static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
            Engine.Frame(keys);
    }

    [Fact]
    public void MenuButtonsAskForScenesAndQuit()
    {
        // The scene starts at build index -1, so each assert below sees a scene request that
        // StartBT, NormalBT or BackBT1 made.
        Engine.Reset();
        Menu menu = new GameObject("Menu").AddComponent<Menu>();
        menu.StartBT();
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        menu.NormalBT();
        Assert.Equal(4, SceneManager.GetActiveScene().buildIndex);
        menu.BackBT1();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.False(Application.hasQuit);
        menu.ExitBT();
        Assert.True(Application.hasQuit);
    }

    [Fact]
    public void EscapePausesAndTheButtonsResume()
    {
        Level level = new Level();
        Play(1, KeyCode.Escape);
        // While the time scale is 0 no FixedUpdate or physics step runs, so ten frames of D must
        // leave the player at x 0.
        Play(10, KeyCode.D);
        Assert.True(level.escMenu.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, level.player.transform.position.x);
        level.esc.ESCBT1();
        Assert.False(level.escMenu.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Play(1, KeyCode.Escape);
        level.esc.ESCBT2();
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DifficultyKeysHideAndShowTheBar()
    {
        Level level = new Level();
        Play(1, KeyCode.F1);
        Assert.False(level.bar.activeSelf || level.border.activeSelf);
        Play(1, KeyCode.F2);
        Assert.True(level.bar.activeSelf && level.border.activeSelf);
    }

    [Fact]
    public void PlayerRunsTurnsJumpsAndLands()
    {
        Level level = new Level();
        Play(10, KeyCode.A);
        Assert.True(level.player.transform.localScale.x < 0);
        float x = level.player.transform.position.x;
        // Twenty frames are 0.4 s of game time, in which the player must cover more than one unit.
        Play(20, KeyCode.D);
        Assert.True(level.player.transform.position.x > x + 1);
        Assert.True(level.player.transform.localScale.x > 0);
        // W is down for one frame only. Twenty frames later, 0.4 s, the player must be more than
        // one unit above its start at y 1.
        Play(1, KeyCode.W);
        Play(20);
        Assert.True(level.player.transform.position.y > 2);
        Play(100);
        // The player is compared to one decimal place: it must settle back at y 1, where its
        // capsule rests on the ground's top.
        Assert.Equal(1, level.player.transform.position.y, 1);
        // The player's own collider, found after the ground's, leaves it grounded.
        level.player.layer = 8;
        Play(1, KeyCode.W);
        Play(20);
        Assert.True(level.player.transform.position.y > 2);
    }

    [Fact]
    public void LooksShowWalkJumpAndPickUp()
    {
        Level level = new Level();
        foreach ((KeyCode key, string parameter) in new[] { (KeyCode.D, "isWalk"), (KeyCode.W, "isJump"), (KeyCode.F, "isPickUp") })
        {
            // One frame per key suffices because GetBool in the stub also reports a trigger set in
            // this frame until the next frame begins.
            Play(1, key);
            Assert.True(level.lookW.GetBool(parameter) && level.lookB.GetBool(parameter), parameter);
        }
    }

    [Fact]
    public void QSwitchesTheWorlds()
    {
        Level level = new Level();
        level.player.transform.position = new Vector2(2, 1);
        // A frame with no keys first, so the scripts have had Awake and Start and Q is a fresh
        // press in the next frame.
        Play(1);
        Play(1, KeyCode.Q);
        Assert.True(level.timeSwitch.isPast);
        Assert.True(level.timeSwitch.DarkSceneObject.activeSelf && !level.timeSwitch.LightSceneObject.activeSelf);
        Assert.True(level.maskIn.activeSelf);
        // The mask is placed where the player stands, (2, 1), when the switch happens.
        Assert.Equal(level.player.transform.position, level.maskIn.transform.position);
        Assert.True(level.warpIn.isPlaying && level.sound.isPlaying);
    }

    [Fact]
    public void CooldownAndBarRunOnlyInGameTime()
    {
        Level level = new Level();
        Play(1, KeyCode.F2);
        Play(1, KeyCode.Q);
        Play(1, KeyCode.Escape);
        float value = level.slider.value;
        // Three hundred paused frames would be six seconds, but deltaTime is 0 while paused, so
        // the slider must not move.
        Play(300);
        level.esc.ESCBT1();
        Assert.Equal(value, level.slider.value);
        // The Q at the start already switched to the past. This press just after resuming must
        // leave isPast true, so the paused frames did not count as game time.
        Play(1, KeyCode.Q);
        Assert.True(level.timeSwitch.isPast);
        Play(100);
        // One hundred frames are 2 s of game time, after which Q switches back.
        Play(1, KeyCode.Q);
        Assert.False(level.timeSwitch.isPast);
    }

    [Fact]
    public void HardTimerSwitchesTheWorldAtEitherEnd()
    {
        Level level = new Level();
        Play(1, KeyCode.F2);
        // A long frame overshoots the end; the next, shorter one must not switch back.
        Time.fixedDeltaTime = 0.3f;
        // Seventeen frames of 0.3 s give 5.1 s of game time before the short frame.
        Play(17);
        Time.fixedDeltaTime = 0.02f;
        Play(1);
        Assert.True(level.timeSwitch.isPast);
        // Five hundred and ten frames of 0.02 s are 10.2 s of game time, enough for the timer to
        // switch back.
        Play(510);
        Assert.False(level.timeSwitch.isPast);
    }

    [Fact]
    public void KeyIsStoredOnlyAfterThreeSeconds()
    {
        Level level = new Level();
        level.player.transform.position = level.key1.transform.position;
        // Two frames let the scripts start and the trigger overlap with the key begin before F is
        // pressed.
        Play(2);
        Play(1, KeyCode.F);
        Assert.Null(level.inventory.itemNames[0]);
        // One hundred and fifty frames add 3 s of game time, so the next F comes after the three
        // seconds.
        Play(150);
        Play(1, KeyCode.F);
        Assert.Equal("Key1", level.inventory.itemNames[0]);
        Assert.Same(level.inventory.key1, level.inventory.images[0].sprite);
        // The stub's equality treats destroyed GameObjects as null, so this checks that the pickup
        // destroyed both the key and its link.
        Assert.True(level.key1 == null && level.key1Link == null);
    }

    [Fact]
    public void ThirdPickupIsRefused()
    {
        Level level = new Level();
        // With numberSlot set to 2, a pickup attempted after 3.2 s of game time must still leave
        // key1 in the world.
        level.inventory.numberSlot = 2;
        level.player.transform.position = level.key1.transform.position;
        Play(160);
        Play(1, KeyCode.F);
        Assert.True(level.key1 != null);
    }

    [Fact]
    public void DoorAsksForTheEndOnlyWithBothKeys()
    {
        Level level = new Level();
        level.inventory.itemNames[0] = "Key1";
        level.player.transform.position = level.door.transform.position;
        Play(2);
        // Only Key1 is held, so the door must not ask for any scene.
        Play(1, KeyCode.F);
        Assert.Null(SceneManager.GetActiveScene().name);
        level.inventory.itemNames[1] = "Key2";
        // A frame without keys releases F, so the next F is a fresh press.
        Play(1);
        Play(1, KeyCode.F);
        Assert.Equal("End", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WIsIgnoredInTheAirAndLandingIsToldOnce()
    {
        Level level = new Level();
        level.player.transform.position = new Vector2(0, 4);
        // One frame first, so the scripts have run Awake and Start before the listener is added;
        // the player starts three units up, in the air.
        Play(1);
        int landings = 0;
        level.controller.OnLandEvent.AddListener(() => landings++);
        Play(10);
        float falling = level.body.velocity.y;
        // W pressed in the air must add no upward speed, so the fall speed keeps growing.
        Play(1, KeyCode.W);
        Play(1);
        Assert.True(level.body.velocity.y < falling);
        Play(100);
        // Over 100 frames of falling and resting, the landing event must fire exactly once.
        Assert.Equal(1, landings);
    }

    [Fact]
    public void DieTriggerRespawnsThePlayer()
    {
        Level level = new Level();
        level.player.transform.position = level.die.transform.position;
        // One frame suffices: the physics step reports the trigger enter, and the respawn follows
        // in the same frame.
        Play(1);
        Assert.Equal(level.spawn.position, level.player.transform.position);
    }

    [Fact]
    public void WarpMovesThePlayerToItsPoint()
    {
        Level level = new Level();
        level.player.transform.position = level.warp.transform.position;
        Play(1);
        Assert.Equal(level.warpPoint.position, level.player.transform.position);
    }

    [Fact]
    public void TriggersActOnlyOnTheirTags()
    {
        Level level = new Level();
        // The crate has a body and a box but keeps the default tag, so the warp must leave it
        // where it is.
        GameObject crate = new GameObject("Crate");
        crate.AddComponent<Rigidbody2D>();
        crate.AddComponent<Collider2D>();
        crate.transform.position = level.warp.transform.position;
        level.player.transform.position = level.door.transform.position;
        Play(1);
        Assert.Equal(level.warp.transform.position.x, crate.transform.position.x);
        Assert.Equal(level.door.transform.position.x, level.player.transform.position.x);
    }

    [Fact]
    public void BarStartsAtHalfItsMaximum()
    {
        Level level = new Level();
        level.bwBar.SetMaxBar(7);
        Assert.Equal(7, level.slider.maxValue);
        // With maximum 7 the expected starting value is 3. SetBar then sets the value as given.
        Assert.Equal(3, level.slider.value);
        level.bwBar.SetBar(5);
        Assert.Equal(5, level.slider.value);
    }
}
