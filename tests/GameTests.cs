using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is global state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job played through the example's scenes and commands, asserting on what it produces.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Output builds up over a whole test, so later assertions still see earlier lines; the tallies
    /// of FPS events and sound stops count across the entire run.
    /// </summary>
    private readonly StringWriter log = new StringWriter();

    // A fresh launch on empty progress at the given level; savedOff names a sound flag saved as off.
    private void Launch(int level = 1, string savedOff = null)
    {
        // The engine is reset before prefs are cleared and before Start, so nothing from a
        // previous test carries over.
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        if (savedOff != null)
            PlayerPrefs.SetInt(savedOff, 1);
        // Both fields get the same value, so clicking Play loads this level; Launch(4) leads to
        // Level4.
        GeneralScript.currentLevel = GeneralScript.selectableLevel = level;
        // Output is redirected before Start so that the launch's own events and sounds are
        // captured.
        Console.SetOut(log);
        Program.Start();
    }

    private string Play(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
        // Returns the whole log so far, not only what these commands printed.
        return log.ToString();
    }

    // Launches, waits out the ad, plays the level and closes its first hint.
    private string PlayLevel(int level, params string[] commands)
    {
        Launch(level);
        // Eleven seconds outlasts the ad lock, which the launch test shows ends between 9.8 and
        // 10.3 seconds.
        return Play(new[] { "wait 11", "click Play", "click CloseHint" }.Concat(commands).ToArray());
    }

    private static bool Active(string name) { return GameObject.Find(name) != null; }
    /// <summary>
    /// Throws a NullReferenceException when no object by that name is found.
    /// </summary>
    private static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

    [Fact]
    public void Launch_counts_the_start_plays_the_music_and_shows_the_ad()
    {
        Launch();
        ButtonsManager buttons = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
        Assert.Contains("GA design event: EnterGame:01", log.ToString());
        Assert.Contains("GA design event: LevelRestart:00", log.ToString());
        Assert.Contains("Sound plays: MenuSound", log.ToString());
        Assert.DoesNotContain("Sound stops: MenuSound", log.ToString());
        Assert.Equal("TitleScreen(Clone)", GameObject.Find("Main Camera").transform.children.Single().name);
        Assert.False(buttons.enabled);
        // The buttons stay disabled at 9.8 seconds and are enabled by 10.3.
        Play("wait 9.8");
        Assert.False(buttons.enabled);
        Play("wait 0.5");
        Assert.True(buttons.enabled);

        // Start is called without Launch so prefs survive: the entry counter goes from 01 to 02,
        // and the saved stopMusic flag makes the menu sound stop.
        PlayerPrefs.SetInt("stopMusic", 1);
        Engine.Reset();
        Program.Start();
        Assert.Contains("GA design event: EnterGame:02", log.ToString());
        Assert.Contains("Sound stops: MenuSound", log.ToString());
    }

    [Fact]
    public void Play_is_locked_while_the_ad_shows_then_loads_the_current_level()
    {
        Launch(4);
        // At five seconds the click is ignored and the Start scene stays; after eleven seconds in
        // all, it loads Level4.
        Play("wait 5", "click Play");
        Assert.Equal("Start", Application.loadedLevelName);
        Play("wait 6", "click Play");
        Assert.Equal("Level4", Application.loadedLevelName);
    }

    [Fact]
    public void Ad_interval_is_2_3_or_4()
    {
        Console.SetOut(log);
        // Sixty draws make it very likely that all three values appear; Distinct and the sort
        // reduce the log to the set of values seen.
        for (int i = 0; i < 60; i++)
            GeneralScript.setReclamaRandom();
        string[] logged = log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Distinct().OrderBy(line => line).ToArray();
        Assert.Equal(new[] { "RECLAMA RANDOM: 2", "RECLAMA RANDOM: 3", "RECLAMA RANDOM: 4" }, logged);
    }

    [Fact]
    public void A_mission_shows_its_hint_and_HUD_and_holds_the_car_until_the_hint_closes()
    {
        Launch();
        Play("wait 11", "click Play", "reach");
        // Level 1's first hint text, with line breaks folded to spaces.
        Assert.Equal(GameText.gameText[1, 1], Text("MissionDescription").Replace("\n", " "));
        Assert.True(Active("Mission1") && Active("BotManager"));
        Assert.False(Active("Mission2") || Active("Mission3") || Active("time") || Active("targetDamage") || Active("PoliceCarBot"));
        Assert.Contains("Interstitial ad preloaded", log.ToString());
        Play("click CloseHint", "reach");
        Assert.True(Active("Mission2"));
        Assert.False(Active("Mission1"));
    }

    [Fact]
    public void Level_3_shows_the_cargo_only_in_mission_2()
    {
        PlayLevel(3);
        Assert.False(Active("Marfa"));
        Play("reach");
        Assert.True(Active("Marfa"));
        Play("click CloseHint", "reach");
        Assert.False(Active("Marfa"));
    }

    [Fact]
    public void The_first_accelerator_press_starts_the_timer_and_escape()
    {
        Launch(4);
        // The press made before the hint closes leaves the clock at 01:40, and Escape opens no
        // pause menu at that point.
        Play("wait 11", "click Play", "key UpArrow", "click CloseHint", "key Escape", "wait 2");
        Assert.Equal("01:40", Text("timeText"));
        Assert.False(Active("PauseMenu"));
        Play("key UpArrow", "wait 2");
        Assert.Equal("01:37", Text("timeText"));
        Play("key Escape");
        Assert.True(Active("PauseMenu"));
    }

    [Fact]
    public void Finishing_every_mission_wins_the_level()
    {
        // The third mission counts only after the accelerator is pressed.
        PlayLevel(1, "reach", "click CloseHint", "reach", "click CloseHint", "key UpArrow", "reach");
        Assert.Equal("Mission Completed!", Text("MesajFinish"));
        Assert.Contains("GA design event: LevelComplete:Level_01", log.ToString());
        Assert.Contains("GA design event: FPS:", log.ToString());
        Play("wait 4");
        Assert.True(Active("WinScreen(Clone)"));
        Assert.StartsWith("Good Job!", Text("MesajFinal"));
        Assert.Equal(2, GeneralScript.currentLevel);
        Assert.Equal(2, GeneralScript.selectableLevel);
    }

    [Theory]
    [InlineData(4, "key UpArrow|wait 101|reach")]
    [InlineData(4, "key UpArrow|reach|click CloseHint|hit 20|hit 15|reach")]
    [InlineData(5, "reach|click CloseHint|key UpArrow|police|reach")]
    public void A_late_damaged_or_caught_finish_fails_the_level(int level, string commands)
    {
        PlayLevel(level, commands.Split('|'));
        Assert.Equal("Mission Failed!", Text("MesajFinish"));
        Play("wait 4");
        Assert.True(Active("LostScreen(Clone)"));
        // The failure saves a restart count of 1.
        Assert.Equal(1, PlayerPrefs.GetInt("numberOfLevelRestart"));
    }

    [Theory]
    [InlineData(4, "key UpArrow|reach|click CloseHint|hit 30|reach")]
    [InlineData(5, "reach|click CloseHint|police|key UpArrow|reach")]
    public void Damage_equal_to_the_target_or_a_held_police_car_still_passes(int level, string commands)
    {
        PlayLevel(level, commands.Split('|'));
        Assert.Equal(3, LevelManager.currentMission);
        Assert.False(Active("TextFinish"));
    }

    [Fact]
    public void HUD_shows_time_and_damage_and_a_wreck_loses_once()
    {
        PlayLevel(4, "key UpArrow", "hit 12.4");
        // 12.4 damage is shown rounded, as 12%.
        Assert.Equal("12%", Text("damageText"));
        Play("wait 101");
        Assert.Equal("00:00", Text("timeText"));
        Play("hit 90", "hit 5", "wait 4");
        // Total damage of 107.4 is shown capped at 100%.
        Assert.Equal("100%", Text("damageText"));
        Assert.True(Active("LostScreen(Clone)"));
        // The level ends once, with a single FPS event, even though both the timeout and the wreck
        // happened.
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("GA design event: FPS:"));
    }

    [Fact]
    public void The_last_level_ends_on_the_congratulations()
    {
        PlayLevel(10, "reach", "click CloseHint", "key UpArrow", "reach", "click CloseHint", "key UpArrow", "reach", "wait 4");
        Assert.True(Active("CongratulationsScreen(Clone)"));
        Assert.StartsWith("You did great", Text("MesajFinal"));
        // On the last level currentLevel stays at 10.
        Assert.Equal(10, GeneralScript.currentLevel);
    }

    [Fact]
    public void Pause_freezes_play_and_resume_counts_down_and_app_return_pauses()
    {
        // Music is saved as off, so app pause and resume each log a MenuSound stop.
        Launch(4, "stopMusic");
        Play("wait 11", "click Play", "click CloseHint", "key UpArrow", "wait 0.5", "click Pause");
        string paused = Text("timeText");
        Play("wait 2");
        Assert.True(Active("PauseMenu"));
        Assert.Equal(paused, Text("timeText"));
        Play("click ResumeLevel");
        Assert.Equal("3", Text("Countdown"));
        Assert.False(Active("PauseMenu"));
        Play("wait 4");
        Assert.False(Active("Countdown"));
        Assert.Equal(1, Time.timeScale);
        // Stops counted before the app pause, so the two added by pause and resume can be checked.
        int stops = log.ToString().Split('\n').Count(line => line == "Sound stops: MenuSound");
        Play("pause", "resume");
        Assert.True(Active("PauseMenu"));
        Assert.Equal(stops + 2, log.ToString().Split('\n').Count(line => line == "Sound stops: MenuSound"));
    }

    [Fact]
    public void NextLevel_shows_an_interstitial_saves_and_opens_the_select_screen()
    {
        PlayLevel(1, "reach", "click CloseHint", "reach", "click CloseHint", "key UpArrow", "reach", "wait 4");
        // With wifi marked active, the interstitial is shown.
        AdvertisementManager.wifiActive = true;
        Play("click NextLevel");
        Assert.Contains("Interstitial ad shown", log.ToString());
        Assert.True(Active("Loading(Clone)"));
        Assert.Equal(2, PlayerPrefs.GetInt("currentLevel"));
        Play("wait 5", "click Play");
        Assert.Equal("Level2", Application.loadedLevelName);
    }

    [Fact]
    public void Restart_and_main_menu_buttons_reload_the_level_or_open_the_menu()
    {
        PlayLevel(4, "key UpArrow", "reach", "click CloseHint", "hit 31", "reach", "wait 4");
        AdvertisementManager.wifiActive = true;
        Play("click RestartLevel", "wait 5", "click CloseHint", "click Pause");
        // One frame at 30 fps after the direct click lets the test see the loading screen and the
        // restored time scale before time moves on.
        Engine.Click(GameObject.Find("RestartLevelMenu"));
        Engine.Frame(1f / 30);
        Assert.True(Active("Loading(Clone)"));
        Assert.Equal(1, Time.timeScale);
        Play("wait 0.1");
        // Across both restarts, one interstitial is shown.
        Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("Interstitial ad shown"));
        Assert.True(Active("Hint(Clone)"));
        Assert.Equal("Level4", Application.loadedLevelName);
        Play("click CloseHint", "pause", "resume", "click MainMenu");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(Active("CarSelect(Clone)"));
    }
}
