/*
 * Runs the game's levels frame by frame and checks menus, movement, combat, pickups, hazards, the
 * boss, pausing and saving by reading components and saved preferences after each run. Every test
 * begins with Start, which points preferences at a new temporary file, resets time scale, input
 * and the quit flag, registers the levels and loads one. Frames then holds an input for a set
 * number of frames and clears it. Find, Player and Gm search again on every access, so after a
 * reload they return the new scene's objects.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is shared, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each job through the example's own levels and the stand-in's frames, as the game runs them.</summary>
public class GameTests
{
    /// <summary>Loads a level as the game does, with fresh preferences that hold the health a door saves.</summary>
    static void Start(int level)
    {
        // A new file per test keeps saved keys from leaking between tests, while a reload inside
        // one test still sees that test's keys.
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
        // Seeded before the load so the level's player starts with three health.
        PlayerPrefs.SetInt("Health", 3);
        (Time.timeScale, Input.horizontal, Engine.quit) = (1, 0, false);
        Levels.Register();
        Engine.Load(level);
    }

    /// <summary>
    /// Holds the axis for the whole run, calls Press once before the first frame, then zeroes the
    /// axis so the next call starts idle.
    /// </summary>
    static void Frames(int count, float horizontal = 0, string press = null)
    {
        Input.horizontal = horizontal;
        if (press != null) Input.Press(press);
        for (int i = 0; i < count; i++) Engine.Frame();
        Input.horizontal = 0;
    }

    /// <summary>
    /// Returns null once an object is destroyed, which the kill and pickup tests rely on.
    /// </summary>
    static T Find<T>() where T : Component => Object.FindObjectOfType<T>();
    static Player_movement Player => Find<Player_movement>();
    static gameMaster Gm => Find<gameMaster>();
    /// <summary>
    /// Moves the player by its transform only and leaves its velocity untouched, which is why Push
    /// in the hazard test zeroes velocity itself.
    /// </summary>
    static void PlaceAt(float x) => Player.transform.position = new Vector3(x, 0.5f);

    [Fact]
    public void ContinueIsOnlyOfferedForASavedLevelAndLoadsIt()
    {
        Start(0);
        // With no "Number" key saved, Continue starts disabled.
        Assert.False(Find<MainMenu>().but.interactable);
        PlayerPrefs.SetInt("Number", 2);
        // The menu is reloaded before the second check, because the button is read after a load.
        Engine.Load(0);
        Assert.True(Find<MainMenu>().but.interactable);
        Find<MainMenu>().Continue();
        Frames(1);
        Assert.Equal(2, Application.loadedLevel);
    }

    [Fact]
    public void SoundsSwitchesTheHeadphonesAndTheSoundAndSavesMusic()
    {
        Start(0);
        var menu = Find<MainMenu>();
        menu.Sounds();
        Frames(1);
        // The first toggle shows the off sprite, hides the sound object and saves Music as 1; the
        // second toggle reverses all three and saves 0.
        Assert.Equal(("headphones off", false, 1), (menu.headphone.sprite.name, menu.sound.activeSelf, PlayerPrefs.GetInt("Music")));
        menu.Sounds();
        Frames(1);
        Assert.Equal(("headphones on", true, 0), (menu.headphone.sprite.name, menu.sound.activeSelf, PlayerPrefs.GetInt("Music")));
    }

    [Fact]
    public void NewGameStartsLevelOneAtFullHealth()
    {
        Start(0);
        // Health is lowered first so the check shows that NewGame resets it to three instead of
        // keeping the saved value.
        PlayerPrefs.SetInt("Health", 1);
        Find<MainMenu>().NewGame();
        Frames(1);
        Assert.Equal((1, 3), (Application.loadedLevel, Player.curHealth));
    }

    [Fact]
    public void RunningTurnsAndMovesThePlayerNoFasterThanItsCap()
    {
        Start(1);
        var body = Player.GetComponent<Rigidbody2D>();
        // The input force lands in the physics step after the cap, as in Unity, so the speed settles at
        // maxSpeed plus one step's push and grows no further.
        float top = Player.maxSpeed + Player.speed * Time.deltaTime;
        for (int i = 0; i < 60; i++)
        {
            Frames(1, 1);
            // Checked on every frame, so no single frame may overshoot the cap or push the player
            // backwards.
            Assert.InRange(body.velocity.x, 0, top + 1e-3f);
        }
        Assert.Equal(1, Player.transform.localScale.x);
        Assert.Equal(top, body.velocity.x, 2);
        float x = Player.transform.position.x;
        // Thirty frames of left input are enough to flip the facing, settle at the mirrored speed
        // and travel more than one unit.
        Frames(30, -1);
        Assert.Equal(-1, Player.transform.localScale.x);
        Assert.Equal(-top, body.velocity.x, 2);
        Assert.True(Player.transform.position.x < x - 1);
    }

    [Fact]
    public void JumpingOnlyWhileTheGroundCheckHasGround()
    {
        Start(1);
        // Idle frames let the player settle onto the ground before the jump.
        Frames(5);
        Assert.True(Player.grounded);
        Frames(10, press: "Jump");
        Assert.False(Player.grounded);
        Assert.True(Player.transform.position.y > 1);
        var body = Player.GetComponent<Rigidbody2D>();
        float rising = body.velocity.y;
        // A second press while airborne adds no lift, so the upward speed keeps falling.
        Frames(1, press: "Jump");
        Assert.True(body.velocity.y < rising);
    }

    [Fact]
    public void AttackingOpensTheSwordForASecondAndKilledEnemiesGoForPoints()
    {
        Start(1);
        var goblin = Find<GoblinAI>();
        PlaceAt(goblin.transform.position.x - 1);
        var sword = Find<Player_Attack>().attackTrigger;
        // The attack key opens the sword trigger within two frames.
        Frames(2, press: "f");
        Assert.True(sword.enabled);
        Assert.Equal(60, goblin.curHealth);
        // Fifty more frames close the sword again.
        Frames(50);
        Assert.False(sword.enabled);
        goblin.curHealth = 0;
        // A goblin with zero health stays for forty frames and is gone within ten more, worth 20
        // points; the minotaur then adds 30, for 50.
        Frames(40);
        Assert.NotNull(Find<GoblinAI>());
        Frames(10);
        Assert.Null(Find<GoblinAI>());
        Assert.Equal(20, Gm.points);
        Find<MinotaurAI>().curHealth = 0;
        Frames(50);
        Assert.Null(Find<MinotaurAI>());
        Assert.Equal(50, Gm.points);
    }

    [Fact]
    public void ACoinGivesFivePointsAndAHeartOneHealth()
    {
        Start(1);
        Player.curHealth = 2;
        PlaceAt(5);
        Frames(2);
        PlaceAt(7);
        Frames(2);
        Assert.Equal((5, 3), (Gm.points, Player.curHealth));
        Assert.Null(GameObject.FindGameObjectWithTag("Coin"));
    }

    [Fact]
    public void HazardsHurtAndPushBackAndTheKillZoneEmptiesHealth()
    {
        Start(1);
        var spikesUp = Find<Spikes_Up>();
        var body = Player.GetComponent<Rigidbody2D>();
        float Push(float x)
        {
            PlaceAt(x);
            body.velocity = Vector2.zero;
            Frames(2);
            return body.velocity.x;
        }
        // Push clears velocity first, so the value it returns is the knockback alone.
        float push = Push(9.2f);
        Assert.Equal(2, Player.curHealth);
        Assert.True(push < 0);
        // The first hazard leaves the rising spikes asleep until the player reaches them.
        Assert.False(spikesUp.awake);
        PlaceAt(12.5f);
        Frames(1);
        Assert.True(spikesUp.awake);
        // Back from where the player faces, as hard wherever the hazard stands.
        Assert.Equal(push, Push(14.2f), 3);
        Assert.Equal(1, Player.curHealth);
        // Moving the player far below the level empties its health in one frame.
        Player.transform.position = new Vector3(37, -6);
        Frames(1);
        Assert.Equal(0, Player.curHealth);
    }

    [Fact]
    public void DeathReloadsTheLevelAfterItsDelayWithTwentyFivePointsLess()
    {
        Start(1);
        var dying = Player;
        Gm.points = 100;
        dying.curHealth = 0;
        // For 95 frames the dead player stays in the scene.
        Frames(95);
        Assert.Same(dying, Player);
        Assert.True(dying.dead);
        // By 105 frames the level has reloaded: 100 points become 75, and the highscore holds the
        // 100 reached before death.
        Frames(10);
        Assert.NotSame(dying, Player);
        Assert.Equal((1, 3, 75, 100), (Application.loadedLevel, Player.curHealth, Gm.points, PlayerPrefs.GetInt("Highscore")));
        // Only a respawn carries the points over.
        Find<PauseMenu>().Restart();
        Frames(1);
        Assert.Equal(0, Gm.points);
    }

    [Fact]
    public void TheHudShowsAsManyHeartsAsHealth()
    {
        Start(1);
        var hud = Find<HUD>();
        Player.curHealth = 1;
        Frames(1);
        // The heart sprites are indexed by health, so one health shows element 1.
        Assert.Same(hud.heartSprites[1], hud.heartsUI.sprite);
    }

    [Fact]
    public void TheSignShowsItsTextWhenThePlayerTouchesIt()
    {
        Start(1);
        var sign = Find<Sign>();
        Assert.False(sign.text.activeSelf);
        PlaceAt(3);
        Frames(1);
        Assert.True(sign.text.activeSelf);
    }

    [Fact]
    public void ThePlatformFallsOnceThePlayerStoodOnItForItsDelay()
    {
        Start(1);
        var platform = Find<FallingPlatform>().transform;
        PlaceAt(37);
        // After 45 frames of standing on it the platform is still in place; within 15 more it has
        // dropped.
        Frames(45);
        Assert.Equal(-0.25f, platform.position.y);
        Frames(15);
        Assert.True(platform.position.y < -0.25f);
    }

    [Fact]
    public void AGoblinPatrolsAndTurnsToThePlayerInRangeAndHitsIt()
    {
        Start(1);
        var goblin = Find<GoblinAI>();
        // The patrol positions are read before anything moves.
        var points = goblin.points.Select(p => p.position.x).ToArray();
        Frames(100);
        // After 100 frames the goblin stands at the second point; after 110 more it is back at the
        // first, facing 1.
        Assert.Equal(points[1], goblin.transform.position.x, 3);
        Frames(110);
        Assert.Equal((points[0], 1f), (goblin.transform.position.x, goblin.transform.localScale.x));
        // With the player 1.5 units to the left, the goblin turns to face it and takes one health
        // within two frames.
        PlaceAt(points[0] - 1.5f);
        Frames(2);
        Assert.Equal(-1, goblin.transform.localScale.x);
        Assert.Equal(2, Player.curHealth);
    }

    [Fact]
    public void TheBossShootsMovesToThePlayerAndDiesForFiveHundredPoints()
    {
        Start(2);
        var dragon = Find<Dragon_Attack>();
        var rock = GameObject.Find("Rock").transform;
        Frames(1);
        // The boss health is shown in the shared text field from the first frame.
        Assert.Equal("Boss health: 80", Gm.InputText.text);
        // It flies into range and shoots while coolDown3 runs down, then flies at the player and strikes.
        for (int i = 0; i < 600 && Player.curHealth == 3; i++) Frames(1);
        Assert.Equal(2, Player.curHealth);
        Assert.True(Vector3.Distance(dragon.transform.position, Player.transform.position) > 5);
        for (int i = 0; i < 600 && !dragon.attackTrigger.enabled; i++) Frames(1);
        Frames(1);
        // Its strike pushes it along its facing and up, not by where it stands.
        var body = dragon.GetComponent<Rigidbody2D>();
        // Exact equality means the strike's forces of 100 sideways and 200 up, divided by mass and
        // applied for one step, are the body's whole velocity.
        Assert.Equal((100 / body.mass * Time.deltaTime, 200 / body.mass * Time.deltaTime), (body.velocity.x, body.velocity.y));
        Assert.True(Vector3.Distance(dragon.transform.position, Player.transform.position) < 2);
        Assert.Equal(1, Player.curHealth);
        dragon.curHealth = 0;
        Frames(40);
        Assert.Null(Find<Dragon_Attack>());
        // Killing the boss lowers the rock and clears the text.
        Assert.True(rock.position.y < 4);
        Assert.Null(Gm.InputText.text);
        Assert.Equal(500, Gm.points);
    }

    [Fact]
    public void PauseStopsTimeAndItsButtonsResumeRestartAndSaveTheLevel()
    {
        Start(1);
        var pause = Find<PauseMenu>();
        Frames(1, press: "Pause");
        Assert.Equal((0f, true, true), (Time.timeScale, pause.Pause.activeSelf, Cursor.visible));
        Frames(10, 1);
        // With time stopped, holding right for ten frames leaves the player where it was.
        Assert.Equal(0, Player.transform.position.x);
        pause.Resume();
        Frames(1);
        Assert.Equal((1f, false, false), (Time.timeScale, pause.Pause.activeSelf, Cursor.visible));
        // Pressing Pause twice returns time to normal.
        Frames(1, press: "Pause");
        Frames(1, press: "Pause");
        Assert.Equal(1f, Time.timeScale);
        var player = Player;
        pause.Restart();
        Frames(1);
        Assert.NotSame(player, Player);
        Find<PauseMenu>().MainMenu();
        Frames(1);
        // MainMenu saves the level it leaves, here level 1.
        Assert.Equal((0, 1), (Application.loadedLevel, PlayerPrefs.GetInt("Number")));
        // A new preferences file is used, so the file checked below can only hold what Quit wrote
        // for level 2.
        Start(2);
        Find<PauseMenu>().Quit();
        Assert.True(Engine.quit);
        Assert.Contains("Number=2", File.ReadAllLines(PlayerPrefs.path));
    }

    [Fact]
    public void ADoorLoadsTheNextLevelWhereThePlayerKeepsItsHealth()
    {
        Start(1);
        Player.curHealth = 2;
        PlaceAt(44);
        Frames(2);
        // The door loads level 2, and the player keeps the two health it had.
        Assert.Equal((2, 2), (Application.loadedLevel, Player.curHealth));
    }

    [Fact]
    public void HealthIsClampedAndAHeartIsConsumedEvenAtFullHealth()
    {
        Start(1);
        // Health above three is clamped back to three within one frame.
        Player.curHealth = 5;
        Frames(1);
        Assert.Equal(3, Player.curHealth);
        // The heart is picked up and removed even though health stays at three.
        PlaceAt(7);
        Frames(2);
        Assert.Equal(3, Player.curHealth);
        Assert.Null(GameObject.FindGameObjectWithTag("Heart"));
        // Negative health is raised to zero and the player is marked dead.
        Player.curHealth = -2;
        Frames(1);
        Assert.Equal(0, Player.curHealth);
        Assert.True(Player.dead);
    }

    [Fact]
    public void TheHighscoreOnlyRises()
    {
        Start(1);
        // Dying with 20 points leaves the highscore of 50 in place.
        PlayerPrefs.SetInt("Highscore", 50);
        Gm.points = 20;
        Player.curHealth = 0;
        Frames(1);
        Assert.Equal(50, PlayerPrefs.GetInt("Highscore"));
        // While the player is still dead, a later frame with 70 points raises the highscore.
        Gm.points = 70;
        Frames(1);
        Assert.Equal(70, PlayerPrefs.GetInt("Highscore"));
    }
}
