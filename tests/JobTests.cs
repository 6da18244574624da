/*
 * Plays the menu and level behaviours through the Host commands and the Engine's frame loop, then
 * checks active objects, Animator parameters, PlayerPrefs and printed lines. The constructor runs
 * before each test and clears stored prefs and a static flag, captures console output and sets 50
 * frames a second, so each frame is 0.02 s, the same as the fixed step. Menu and Play load scenes
 * directly. Later steps go through Do, where every command except wait, fps and look acts and then
 * runs one frame. Checks on sounds and loads count the lines that AudioSource.PlayOneShot and
 * Engine.Load print.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test a job of ../shared/JOBS.md, then the branches that they rest on, played through the
/// example's scenes and typed commands.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Every Console line goes here, so Count can find "sound: …" and "scene: …" lines. xUnit makes
    /// a new instance for each test, so the buffer starts empty each time.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public JobTests()
    {
        Console.SetOut(output);
        // PlayerPrefs is a static in-memory dictionary, so values from an earlier test would
        // otherwise leak into this one.
        PlayerPrefs.DeleteAll();
        // A static field outlives Engine.Load and earlier tests, so it is reset here by hand.
        OrgeManager.soundAttack = false;
        Scenes.Register();
        // Host keeps its frame length in a static field, and one test switches it to 100 and 25
        // fps. This puts it back to 1/50 = 0.02 s. The fps command itself runs no frame.
        Host.Do("fps 50");
    }

    static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Host.Do(command);
    }

    static GameObject Find(string name) => Host.Find(name);
    static bool On(string name) => Find(name).activeInHierarchy;
    static bool Anim(string name, string parameter) => Find(name).GetComponent<Animator>().GetBool(parameter);
    static float Health => PlayerPrefs.GetFloat("PlayerHealth");
    /// <summary>
    /// TrimEnd drops a trailing '\r', so a line counts only if it matches the whole text.
    /// </summary>
    int Count(string line) => output.ToString().Split('\n').Count(l => l.TrimEnd() == line);

    /// <summary>
    /// Load clears the old objects, builds the scene, and sends OnEnable and Start before it
    /// returns, so no frame is needed before checking.
    /// </summary>
    static void Menu() => Engine.Load("MainMenu");

    static void Play(int level)
    {
        Menu();
        // The click's frame ends with the pending scene load, so Play returns with Level1 loaded
        // and started.
        Do("click Level" + level);
    }

    // The player walks to that far beside the enemy.
    static void Beside(string enemy, float distance)
    {
        var at = Find(enemy).transform.position;
        // Only x changes, so the straight-line distance to the enemy is exactly the given value.
        Find("player").transform.position = new Vector3(at.x + distance, at.y, at.z);
    }

    [Fact]
    public void MainMenuHoldsItsLoadingScreenFiveSecondsThenThreeAndAppliesTheStoredSound()
    {
        // The field is private and static, so it survives scene loads, and reflection sets its
        // first-run value before the loop.
        typeof(MainMenuManager).GetField("StartingGame", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        PlayerPrefs.SetInt("Sound", 1);
        // At 0.02 s a frame, "wait 4.9" runs 245 frames, because the loop continues while t <
        // 4.899. The screen must still be on then and off after 0.1 s more. On the second menu
        // load the cut-off is 3 s instead.
        foreach (var (before, after) in new[] { ("wait 4.9", "wait 0.1"), ("wait 2.9", "wait 0.1") })
        {
            Menu();
            Assert.True(Find("music").GetComponent<AudioSource>().mute);
            Assert.Equal("SoundOff", Find("sound").GetComponent<Image>().sprite.name);
            Do(before);
            Assert.True(On("mainMenuLoadingScreen"));
            Do(after);
            Assert.False(On("mainMenuLoadingScreen"));
        }
    }

    [Fact]
    public void MenuButtonsShowTheirPanelWithTheClickAndEscapeSwapsMainAndQuit()
    {
        Menu();
        var panels = new[] { "mainMenuPanel", "settingPanel", "quitPanel", "levelSelecionPanel", "helpPanel" };
        var clicks = new[] { ("settingPanelButton", "settingPanel"), ("LevelSelectionButton", "levelSelecionPanel"), ("mainMenuPanelButton", "mainMenuPanel"), ("QuitButton", "quitPanel"), ("mainMenuPanelButton", "mainMenuPanel"), ("quitPanelButton", "quitPanel") };
        foreach (var (button, panel) in clicks)
        {
            Do("click " + button);
            Assert.All(panels, p => Assert.Equal(p == panel, On(p)));
        }
        // Six clicks give six click lines, one per click.
        Assert.Equal(clicks.Length, Count("sound: click"));
        Do("key Escape");
        Assert.True(On("mainMenuPanel"));
        Do("key Escape");
        Assert.True(On("quitPanel"));
        Assert.False(On("mainMenuPanel"));
    }

    [Fact]
    public void EscapeOnAnyOtherMenuPanelGoesBackToTheMainOneAndOnNoneDoesNothing()
    {
        Menu();
        foreach (var panel in new[] { "settingPanel", "levelSelecionPanel", "helpPanel" })
        {
            // The panels are switched directly, with no frame, so the Escape frame is the first
            // one to see them.
            Find("mainMenuPanel").SetActive(false);
            Find(panel).SetActive(true);
            Do("key Escape");
            Assert.True(On("mainMenuPanel"));
            Assert.False(On(panel));
        }
        // With every panel off, Escape must turn nothing on.
        Find("mainMenuPanel").SetActive(false);
        Do("key Escape");
        Assert.False(On("mainMenuPanel"));
        Assert.False(On("quitPanel"));
    }

    [Fact]
    public void SoundButtonFlipsTheStoredSoundTheMutesAndTheSprite()
    {
        Menu();
        // "Sound" starts unset, which GetInt reads as 0, so one flip stores 1.
        Do("click SondONOFF", "click settingPanelButton");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(Find("music").GetComponent<AudioSource>().mute);
        Assert.Equal("SoundOff", Find("sound").GetComponent<Image>().sprite.name);
        // PlayOneShot prints nothing on a muted source, so neither click is heard while sound is
        // off.
        Assert.Equal(0, Count("sound: click"));
        Do("click SondONOFF", "click settingPanelButton");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.False(Find("music").GetComponent<AudioSource>().mute);
        Assert.Equal("SoundOn", Find("sound").GetComponent<Image>().sprite.name);
        Assert.Equal(1, Count("sound: click"));
    }

    [Fact]
    public void LevelSelectionShowsTheButtonsBelowUnlock()
    {
        // Buttons Level1 to Level8 must be active and Level9 and Level10 inactive.
        PlayerPrefs.SetInt("unlock", 8);
        Menu();
        Do("click LevelSelectionButton");
        for (int i = 1; i <= 10; i++)
            Assert.Equal(i <= 8, On("Level" + i));
    }

    [Fact]
    public void EachLevelButtonStoresItsLevelShowsLoadingAndLoadsTheLevelScene()
    {
        for (int n = 1; n <= 10; n++)
        {
            Menu();
            // The reference is taken before the click, because the click's frame loads Level1 and
            // clears Objects, after which Find could no longer reach the menu's panel.
            var loading = Find("LoadingPanel");
            Do("click Level" + n);
            Assert.True(loading.activeSelf);
            Assert.Equal(n, PlayerPrefs.GetInt("LevelSelected"));
            Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void HelpStartsLevelOneWherePausingShowsTheHelpOverlay()
    {
        Menu();
        Do("click HelpPanelButton", "key Escape");
        Assert.Equal("Level1", SceneManager.GetActiveScene().name);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
        Assert.True(On("HelpPause"));
    }

    [Fact]
    public void EachLevelPlacesAndTurnsThePlayerAndTurnsOnItsGroupsDoorsAndEnd()
    {
        // The entries for level n sit at index n-1. turns are degrees about y. groups and doors
        // list the digits of the Enemy and jaildoor objects that level n turns on; for example,
        // level 10 turns on Enemy1, Enemy2 and Enemy3 and no door.
        var spawns = new[] { new Vector3(70, 1.5f, 530), new Vector3(52, -3.7f, 403), new Vector3(48, -8, 265), new Vector3(47, -10, -20), new Vector3(3, -10, -80), new Vector3(-50, -17, -205), new Vector3(-42, -32, -498), new Vector3(-42, -32, -518), new Vector3(-50, -16, -211), new Vector3(49, -10, -31) };
        var turns = new[] { 180, 180, 180, 180, 250, 180, 180, 0, 0, 0 };
        var groups = new[] { "1", "2", "3", "4", "5", "6", "7", "67", "45", "123" };
        var doors = new[] { "", "1", "3", "45", "5", "6", "7", "", "", "" };
        for (int n = 1; n <= 10; n++)
        {
            // Health and GameFailed are set to wrong values first, so the checks below show the
            // level writes them.
            PlayerPrefs.SetInt("GameFailed", 1);
            PlayerPrefs.SetFloat("PlayerHealth", 5);
            Play(n);
            Assert.Equal(spawns[n - 1], Find("player").transform.position);
            Assert.Equal(Quaternion.Euler(0, turns[n - 1], 0), Find("player").transform.rotation);
            for (int i = 1; i <= 10; i++)
            {
                // Because of &&, Find is never called for Enemy8+ or jaildoor10, which do not
                // exist and would make Find throw. activeSelf reads each object's own flag
                // whatever its parent's state.
                Assert.Equal(i <= 7 && groups[n - 1].Contains(i.ToString()), i <= 7 && Find("Enemy" + i).activeSelf);
                Assert.Equal(i <= 9 && doors[n - 1].Contains(i.ToString()), i <= 9 && Find("jaildoor" + i).activeSelf);
                Assert.Equal(i == n, Find("levelCompleted" + i).activeSelf);
            }
            Assert.Equal(50, Health);
            Assert.Equal(0, PlayerPrefs.GetInt("GameFailed"));
        }
    }

    [Fact]
    public void AnUnsetLevelKeepsTheScenePositionAndTurnsNoGroupOn()
    {
        // LevelSelected is unset here (0), so the level keeps the scene's own position and
        // rotation.
        Engine.Load("Level1");
        Assert.True(On("player"));
        Assert.Equal(new Vector3(), Find("player").transform.position);
        Assert.Equal(Quaternion.identity, Find("player").transform.rotation);
        for (int i = 1; i <= 7; i++)
            Assert.False(Find("Enemy" + i).activeSelf);
    }

    [Fact]
    public void HudFollowsHealthAndAmmo()
    {
        // The prefs are written after Play, and each pref command runs one frame, so the HUD is
        // checked after two frames.
        Play(9);
        PlayerPrefs.SetFloat("PlayerHealth", 20);
        Do("pref amo1 12", "pref amo2 30");
        // amo1 is shown with a trailing slash, and amo2 plain.
        Assert.Equal("12/", Find("bullet1").GetComponent<Text>().text);
        Assert.Equal("30", Find("bullet2").GetComponent<Text>().text);
        Assert.Equal(20, Find("_HealthSlider").GetComponent<Slider>().value);
    }

    [Fact]
    public void EscapePausesOncePerPressAtAnyFrameRateAndEscapeOrResumeBringsTheRadarBack()
    {
        Play(9);
        var playing = new[] { "player", "AllEnemy", "canvas1", "radar" };
        Do("key Escape");
        Assert.True(On("PausedPanel"));
        Assert.False(On("HelpPause"));
        Assert.All(playing, n => Assert.False(On(n)));
        Do("click Resume");
        Assert.False(On("PausedPanel"));
        Assert.All(playing, n => Assert.True(On(n)));
        // Two presses in two frames toggle the pause on and then off again.
        Do("key Escape", "key Escape");
        Assert.All(playing, n => Assert.True(On(n)));
        Do("click PauseGame");
        Assert.True(On("PausedPanel"));

        // A frame with no fixed step, then one with two.
        Do("fps 100", "key Escape");
        // Keys are cleared at the end of every frame, so a press lasts a single Update however
        // many FixedUpdate steps that frame holds.
        Assert.False(On("PausedPanel"));
        Do("fps 25", "key Escape");
        Assert.True(On("PausedPanel"));
    }

    [Fact]
    public void OgreStandsFarChasesNearAttacksWithinFourReactsToHitsAndDies()
    {
        Play(1);
        var start = Find("Ogre1").transform.position;
        Beside("Ogre1", 31);
        Do("wait 2");
        Assert.Equal(start, Find("Ogre1").transform.position);
        Assert.False(Anim("Ogre1", "OrgeWalk"));
        // The player is on the +x side, so facing them means a heading of atan2(31, 0) = 90°. This
        // is compared on the y part of the rotation to 2 decimals.
        Assert.Equal(Quaternion.Euler(0, 90, 0).y, Find("Ogre1").transform.rotation.y, 2);
        Beside("Ogre1", 4.1f);
        Do("wait 0.02");
        Assert.True(Anim("Ogre1", "OrgeWalk"));
        Assert.NotEqual(start, Find("Ogre1").transform.position);
        Beside("Ogre1", 3.9f);
        Do("wait 1.1");
        Assert.True(Anim("Ogre1", "OrgeAttack"));
        // The level sets health to 50, and one attack event after about 1 s takes it to 47, so
        // each hit does 3.
        Assert.Equal(47, Health);
        Assert.Equal(1, Count("sound: hit"));

        // Damage comes before the attack, and death before damage.
        Do("hit Ogre1 30");
        Assert.True(Anim("Ogre1", "OrgeDamage"));
        Assert.False(Anim("Ogre1", "OrgeAttack"));
        Do("wait 0.9");
        Assert.True(Anim("Ogre1", "OrgeDamage"));
        Do("wait 0.2");
        Assert.True(Anim("Ogre1", "OrgeAttack"));
        // 70 - 80 = -10 sets deadth, and the ogre must stop dealing damage.
        Do("hit Ogre1 80");
        Assert.True(Anim("Ogre1", "OrgeDeath"));
        Assert.False(Anim("Ogre1", "OrgeDamage"));
        float health = Health;
        Do("wait 3.9");
        Assert.Equal(health, Health);
        Assert.True(Anim("Ogre1", "OrgeDeath"));
        Do("wait 0.2");
        // The ogre must leave the scene between 3.9 s and 4.1 s after death.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Ogre1");
    }

    [Fact]
    public void RatAttacksOnlyWithinItsRangeWithoutHitSoundStopsWhenHitAndDies()
    {
        Play(2);
        Beside("Rat2", 1.9f);
        Do("wait 0.02");
        Assert.True(Anim("Rat2", "RatWalk"));
        // The rat walks at 1.9 but attacks at 1.7, so its attack range lies between those two.
        Beside("Rat2", 1.7f);
        Do("wait 1.1");
        Assert.True(Anim("Rat2", "RatAttack"));
        Assert.Equal(47, Health);
        Assert.Equal(0, Count("sound: hit"));
        Do("hit Rat2 30");
        Assert.False(Anim("Rat2", "RatAttack"));
        Assert.True(Find("Rat2").GetComponent<NavMeshAgent>().isStopped);
        Do("wait 1.1");
        Assert.True(Anim("Rat2", "RatAttack"));
        Do("hit Rat2 80");
        float health = Health;
        Do("wait 3.9");
        Assert.True(Anim("Rat2", "RatDeath"));
        Assert.Equal(health, Health);
        Do("wait 0.1");
        // The rat must be removed between 3.9 s and 4.0 s after death.
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Rat2");
    }

    [Fact]
    public void HealthAtZeroShowsGameOverWithOneSoundAndTurnsEnemiesAndHudOff()
    {
        Play(1);
        // The first hit leaves 4 - 3 = 1, so there is no game over yet. The second leaves -2, and
        // FPSPlayer then sets GameFailed.
        PlayerPrefs.SetFloat("PlayerHealth", 4);
        Beside("Ogre1", 3);
        Do("wait 1.1");
        Assert.False(On("GameOver"));
        Do("wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("GameFailed"));
        Assert.True(On("GameOver"));
        Assert.False(On("AllEnemy"));
        Assert.False(On("canvas1"));
        Do("wait 1");
        // The extra second shows the game-over sound plays once and does not repeat every frame.
        Assert.Equal(1, Count("sound: gameover"));
    }

    [Fact]
    public void RestartReloadsTheLevelNextOpensLevelSelectionMainMenuOpensTheMenu()
    {
        Play(3);
        // The move to the origin proves Restart's reload puts the player back at level 3's spawn,
        // because LevelSelected stays 3.
        Do("move 0 0 0", "click Restart");
        // One line comes from Play, and one from Restart.
        Assert.Equal(2, Count("scene: Level1"));
        Assert.Equal(new Vector3(48, -8, 265), Find("player").transform.position);
        Do("click Next");
        Assert.True(On("levelSelecionPanel"));
        Assert.False(On("mainMenuPanel"));
        Play(3);
        Do("click MainMenu");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.True(On("mainMenuPanel"));
    }

    [Fact]
    public void TheAntivirusAfterTheBossEndsLevelSevenWithOneSound()
    {
        Play(7);
        // Touching the pickup while the boss lives leaves the panel off.
        Do("touch Antivirus", "wait 0.1");
        Assert.False(On("GameCompletePanel"));
        // 100 damage takes the boss to 0, so HealthScript writes finalbossdie. The panel then
        // shows within a second with no second touch.
        Do("hit Boss 100", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("finalbossdie"));
        Assert.True(On("GameCompletePanel"));
        Assert.All(new[] { "player", "Enemy7", "canvas1" }, n => Assert.False(On(n)));
        Assert.Equal(1, Count("sound: complete"));
        // Finishing level 7 with nothing stored makes unlock 8.
        Assert.Equal(8, PlayerPrefs.GetInt("unlock"));
    }

    [Fact]
    public void EndingLevelSevenNeverLowersUnlock()
    {
        // A stored 10 must stay 10 after level 7 ends.
        PlayerPrefs.SetInt("unlock", 10);
        Play(7);
        Do("hit Boss 100", "touch Antivirus");
        Assert.True(On("GameCompletePanel"));
        Assert.Equal(10, PlayerPrefs.GetInt("unlock"));
    }

    [Fact]
    public void ObjectivesButtonsKeepTheTwoObjectsOpposite()
    {
        Play(1);
        Do("click TurnOFFObjectives");
        Assert.True(On("ObjectivesOFF"));
        Assert.False(On("ObjectivesOn"));
        Do("click TurnOnObjectives");
        Assert.True(On("ObjectivesOn"));
        Assert.False(On("ObjectivesOFF"));
    }

    [Fact]
    public void QuitEndsTheGameRateOpensTheStorePageShareClicks()
    {
        Menu();
        Do("click rateUs", "click ShareURl");
        // The opened address ends with Application.identifier.
        Assert.Contains("open: https://play.google.com/store/apps/details?id=" + Application.identifier, output.ToString());
        Assert.Equal(2, Count("sound: click"));
        Do("click QuitYes");
        Assert.True(Engine.Quitted);
        // Quitted is static, so it is cleared here for the tests that follow.
        Engine.Quitted = false;
    }
}
