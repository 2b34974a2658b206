/*
 * Drives the whole game through Host.Run commands and checks the console output, active objects,
 * time scale and PlayerPrefs. Each test gets a fresh JobTests instance whose constructor captures
 * console output in a StringWriter, resets SoundManager.instance and the selected level, and boots
 * the splash scene. Take reads and empties that log, so an assertion sees only what the latest
 * commands printed, and Level brings a test to a started GamePlay scene. Objects, PlayerPrefs and
 * the console writer are static, so these tests rely on running one at a time, as xUnit does for
 * tests of one class.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class JobTests
{
    StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetOut(log);
        SoundManager.instance = null;
        PlayerPrefs.SetInt("LevelSelected", 0);
        Host.Boot();
    }

    static void Do(params string[] commands) => Array.ForEach(commands, Host.Run);

    static bool Shown(string name) => GameObject.Find(name) != null;

    string Take()
    {
        string text = log.ToString();
        log.GetStringBuilder().Clear();
        return text;
    }

    GamePlayUi Level(params string[] commands)
    {
        // 5.1 seconds take the splash into the menu, and of the two frames after the button, the
        // first loads GamePlay at its end and the second runs its Start and first Update.
        Do("wait 5.1", "PlayButtonPressed", "wait 0.04");
        Do(commands);
        // The setup's output is dropped so the test sees only what follows.
        Take();
        return UnityEngine.Object.FindObjectOfType<GamePlayUi>();
    }

    [Fact]
    public void SplashPlaysMusicThenMenuKeepsOneSoundManager()
    {
        Assert.Contains("SoundManager plays music", Take());
        // The splash hands over to the menu after more than 4.9 and at most 5.1 seconds.
        Do("wait 4.9");
        Assert.Equal("SplashScene", Application.loadedLevelName);
        Do("wait 0.2");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        // Reloading the splash builds a second SoundManager, and destroyed objects leave
        // Engine.Objects only at the end of a frame, so one frame runs before counting.
        Engine.Load("SplashScene");
        Do("wait 0.02");
        Assert.Single(Engine.Objects, o => o.GetComponent<SoundManager>() != null);
    }

    [Fact]
    public void MenuShowsAdsAndPlayLoadsLevel()
    {
        Do("wait 5.1");
        Assert.Contains("Ads: shown for scene 1", Take());
        Do("PlayButtonPressed");
        Assert.True(Shown("LoadingImage"));
        Assert.Contains("plays click", Take());
        Do("wait 0.02");
        Assert.Equal("GamePlay", Application.loadedLevelName);
    }

    [Fact]
    public void MenuServicesAnswer()
    {
        Do("wait 5.1");
        Take();
        Do("Rateus", "MoreGames", "RewardVideo", "LeaderBoard", "NoAds", "RestorePurcase");
        string text = Take();
        // Splitting on a phrase gives one more piece than it occurs, so this counts one click per
        // command.
        Assert.Equal(6, text.Split("plays click").Length - 1);
        foreach (string line in new[] { "rate us", "more games", "reward video", "Leaderboard: shown", "noads not bought", "nothing restored" })
        {
            Assert.Contains(line, text);
        }
    }

    [Fact]
    public void LevelStartsFrozenAtASpawnPointAndClampsLevel()
    {
        // 12 is above the highest level, which the game lowers to 10.
        PlayerPrefs.SetInt("LevelSelected", 12);
        GamePlayUi ui = Level();
        Assert.Contains(ui.PlayerSpawnPoints, p => p.transform.position == ui.playerObj.transform.position);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("ObjectiveImage"));
        Assert.Equal(2, PlayerPrefs.GetInt("Game Type"));
        Assert.Equal(10, PlayerPrefs.GetInt("LevelSelected"));
        Assert.False(GameObject.Find("HealthText(Clone)").GetComponent<GUIText>().enabled);
        Assert.False(GameObject.Find("HealthText2").GetComponent<GUIText>().enabled);
    }

    [Fact]
    public void ObjectiveOkSwapsArrowsThenUnfreezes()
    {
        Level("OkPressed");
        Assert.True(Shown("IntroArrow2") && !Shown("IntroArrow1") && Shown("ObjectiveImage"));
        Assert.Equal(0, Time.timeScale);
        Do("OkPressed");
        Assert.False(Shown("ObjectiveImage"));
        Assert.Equal(1, Time.timeScale);
        Do("PausePressed", "OkPressed");
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SprintAndCrouchButtonsSetHolds()
    {
        InputControl input = Level().playerObj.GetComponent<InputControl>();
        Do("SprintPressed", "CrouchPressed");
        Assert.True(input.sprintHold && input.crouchHold);
        Do("SprintReleased", "CrouchReleased");
        Assert.False(input.sprintHold || input.crouchHold);
    }

    [Fact]
    public void PauseFreezesAndResumeUnfreezes()
    {
        Level("OkPressed", "OkPressed");
        Do("PausePressed");
        Assert.True(Shown("PauseImage"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Ads: shown for scene 3", Take());
        Do("ResumePressed");
        Assert.False(Shown("PauseImage"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartNextAndHomeLoadScenes()
    {
        Level("RestartPressed");
        Assert.True(Shown("LoadingImage"));
        // Two frames: the restart load at the end of the first, then the new scene's Start in the
        // second.
        Do("wait 0.04");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("ObjectiveImage") && !Shown("LoadingImage"));
        Do("NextPressed");
        Assert.True(Shown("LoadingImage"));
        Assert.Equal(1, PlayerPrefs.GetInt("LevelSelected"));
        Do("wait 0.04");
        Do("HomePressed");
        Assert.True(Shown("LoadingImage"));
        Do("wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void TimerCountsDownInPlayRollsPadsAndEndsInFailWhenDead()
    {
        // The five paused seconds leave the clock at 01 : 59 because timeScale 0 makes every
        // deltaTime 0, then 50 played seconds take it to 01 : 09 and 60 more past the minute to 00
        // : 08.
        GamePlayUi ui = Level("OkPressed", "OkPressed", "PausePressed", "wait 5");
        Assert.Equal("01 : 59", ui.TimerText.text);
        Do("ResumePressed", "wait 50");
        Assert.Equal("01 : 09", ui.TimerText.text);
        Assert.NotEqual(0, ui.TimerText.color.g);
        Do("wait 60");
        Assert.Equal("00 : 08", ui.TimerText.text);
        Assert.Equal(new Color(255, 0, 0), ui.TimerText.color);
        // The player dies with the clock still running, and six seconds later the clock reads zero
        // and only the fail screen shows.
        Do("wait 7.5");
        ui.playerObj.GetComponent<FPSPlayer>().hitPoints = 0;
        Do("wait 6");
        Assert.Equal("00 : 00", ui.TimerText.text);
        Assert.True(Shown("LevelFailImage") && !Shown("LevelCompleteImage"));
    }

    [Fact]
    public void LevelCompleteAtTimeUpWhileAlive()
    {
        Level("OkPressed", "OkPressed");
        TimeManager timer = UnityEngine.Object.FindObjectOfType<TimeManager>();
        // With 0.01 s left, the first played frame of 0.02 s runs the clock out.
        timer.Minute = 0;
        timer.Seconds = 0.01f;
        Do("wait 0.04");
        Assert.True(Shown("LevelCompleteImage"));
        Assert.Equal(0, Time.timeScale);
        string text = Take();
        Assert.Contains("Ads: shown for scene 2", text);
        Assert.Contains("level complete score submitted", text);
        Assert.Contains("plays level complete", text);
    }

    [Fact]
    public void DeathShowsFailScreenOnceAfterFourSeconds()
    {
        GamePlayUi ui = Level("OkPressed", "OkPressed");
        ui.playerObj.GetComponent<FPSPlayer>().hitPoints = 0;
        // The fail screen waits about four seconds after death: not shown at 3.9, shown by 4.1.
        Do("wait 3.9");
        Assert.False(Shown("LevelFailImage"));
        Do("wait 0.2");
        Assert.True(Shown("LevelFailImage"));
        Assert.Equal(0, Time.timeScale);
        Do("ResumePressed", "wait 5");
        string text = Take();
        // The log covers everything since the death, five resumed seconds included, and holds the
        // fail sound once.
        Assert.Equal(1, text.Split("plays level fail").Length - 1);
        Assert.Contains("level failed score submitted", text);
        Assert.Contains("Ads: shown for scene 2", text);
    }

    [Fact]
    public void BarrelNoiseDrawsEnemyAndFleshContactReplacesIt()
    {
        GamePlayUi ui = Level("OkPressed", "OkPressed");
        // The enemy and the player touching the barrel print nothing, while the ground does.
        Do("enter Barrel Enemy", "enter Barrel FPS Player");
        Assert.Equal("", Take());
        Do("enter Barrel Ground");
        Assert.Contains("Barrel plays barrel fall", Take());
        Assert.Equal(1, PlayerPrefs.GetInt("BarrelNumber"));
        Assert.True(ui.enemy1.GetComponent<AI>().heardPlayer);
        // A second ground contact plays no further sound, and the Enemy touching the barrel gives
        // only its idle crossfade within 0.1 s, then 0.14 s later its replacement by an active
        // clone of EnemyTemplate.
        Do("enter Barrel Ground", "enter Barrel Enemy", "wait 0.1");
        Assert.Equal("Enemy crossfades to idle", Take().Trim());
        Do("wait 0.14");
        Assert.Contains("Enemy crossfades to walk", Take());
        Assert.False(Shown("Enemy"));
        Assert.Same(GameObject.Find("EnemyTemplate(Clone)"), ui.enemy1);
        // The replacement starts without the heard-player state of the enemy it replaces.
        Assert.False(ui.enemy1.GetComponent<AI>().heardPlayer);
    }

    [Fact]
    public void DetectionCapturesPlayerOnce()
    {
        GamePlayUi ui = Level("OkPressed", "OkPressed");
        Do("stay Zone FPS Player");
        Assert.Equal("Enemy crossfades to walk\nEnemy crossfades to shoot\nFpsCamera turns to Sniper\n", Take());
        Assert.False(Shown("PlayerControls"));
        Assert.True(ui.playerObj.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(0, ui.playerObj.GetComponent<FPSPlayer>().hitPoints);
        ui.playerObj.GetComponent<FPSPlayer>().hitPoints = 50;
        // A second stay changes nothing, so the capture happens only once.
        Do("stay Zone FPS Player");
        Assert.Equal("", Take());
        Assert.Equal(50, ui.playerObj.GetComponent<FPSPlayer>().hitPoints);
    }
}
