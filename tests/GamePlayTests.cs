/*
 * Drives the level browser, the tutorial and missions through the Run commands of Play, then
 * checks the texts, shown objects, saved PlayerPrefs, Time.timeScale and the scene, ad, analytics
 * and sound lines that Run returns. Each test sets its state with pref, load or StartMission, then
 * mixes taps, shots and waits with asserts, so each assert reads what the earlier steps left.
 * Waits are often split so one ends just before an expected event and the next just after, which
 * pins down when it happens.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GamePlayTests : Play
{
    static FPSPlayer Player() { return Named<FPSPlayer>("FPS Player"); }

    [Fact]
    public void LevelBrowserOpensOnTheNextLevelAndSteps()
    {
        // With four levels done the browser opens on level 5, the highest it reaches, so Previous
        // shows and Next does not.
        string opened = Run("pref Levels 4", "pref Stars4 2", "pref Stars3 3", "load 3", "wait 0.04");
        // Carriage returns are dropped so the expected text, joined with \n, matches whichever
        // line ending Run uses.
        Assert.Contains("ads: FetchStaticInterstitial\nads: FetchVideoInterstitial\nads: ShowBanner", opened.Replace("\r", ""));
        Assert.Equal("0  0  5", TextOf("Level"));
        Assert.True(Shown("Earned2"));
        Assert.False(Shown("Earned3"));
        Assert.True(Shown("Previous"));
        Assert.False(Shown("Next"));
        Run("tap OnClickPrevious");
        Assert.Equal("0  0  4", TextOf("Level"));
        Assert.True(Shown("Earned3"));
        Assert.True(Shown("Next"));
        // These taps go 4, 3, 2, 1, and on level 1 there is nothing below, so Previous hides.
        Run("tap OnClickPrevious", "tap OnClickPrevious", "tap OnClickPrevious");
        Assert.Equal("0  0  1", TextOf("Level"));
        Assert.False(Shown("Previous"));
        Assert.False(Shown("Earned1"));
        Assert.Contains("scene 4 GamePlay", Run("tap OnClickSelect"));
        Assert.Equal(1, GameConstant.SelectedLevel);
        Assert.Contains("scene 2 GunSelect", Run("load 3", "tap OnClickBack"));
    }

    [Fact]
    public void ATapOrAShotStraightAfterALoadActsOnTheStartedScene()
    {
        // With two levels done the browser opens on 3, and one Previous tap gives 2, a level that
        // asks for three kills.
        Run("pref Tutorial 1", "pref Levels 2", "load 3", "tap OnClickPrevious");
        Assert.Equal("0  0  2", TextOf("Level"));
        Run("tap OnClickSelect", "tap OnClickOK");
        Assert.False(Shown("MissionScreen"));
        Assert.Equal("0/3", TextOf("Kills"));
        // The shot shares a Run with the load of scene 7, so it must land on that scene's zombie
        // without an exception.
        Assert.DoesNotContain("exception", Run("load 7", "shoot 50"));
        Assert.Equal(150, Named<ZombieAI>("Zombie").hitPoints);
    }

    [Fact]
    public void TutorialShowsAControlAStepThenStartsAMission()
    {
        Run("load 4", "wait 0.04");
        Assert.Equal("Change your view by touching the sceen and moving it.", TextOf("Statement"));
        Assert.True(Shown("Look"));
        Assert.False(Shown("Joystick"));
        // Each OK tap reveals the next control in this order, and each control is checked hidden
        // before its tap and shown after it.
        foreach (string control in new[] { "Joystick", "Run", "Fire", "MediPack" })
        {
            Assert.False(Shown(control));
            Run("tap onTutorialOk");
            Assert.True(Shown(control));
        }
        Assert.Equal("Use MediPack to refill the Health.", TextOf("Statement"));
        Assert.Equal("Done", TextOf("NextText"));
        Assert.False(Shown("Skip"));
        // Done on the last step stores Tutorial as 1 and reloads GamePlay with the mission screen
        // up.
        string done = Run("tap onTutorialOk", "wait 0.04");
        Assert.Contains("analytics: Tutorial | Tutorial Skipped | From Game Play | 1", done);
        Assert.Contains("scene 4 GamePlay", done);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
        Assert.True(Shown("MissionScreen"));
        Assert.False(Shown("Tutorial"));
    }

    /// <summary>
    /// Both rows play mission 1: from 0 levels done a win raises Levels to 1, and from 3 done with
    /// three steps back it stays at 3.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 1)]
    [InlineData(3, 3, 3)]
    public void MissionWinsWhenEveryZombieIsKilled(int levelsDone, int back, int levelsAfter)
    {
        StartMission(levelsDone, back);
        Assert.Equal("Mission 1", TextOf("MissionNo"));
        Assert.Equal("Locate and Eliminate 2 Zombies and stay alive.", TextOf("MissionDetail"));
        // Zombies spawn as children of this object, one about 40 units from the player at once and
        // a second after 12 seconds.
        Transform spawned = Named("ParentGameonject").transform;
        Assert.Equal(1, spawned.childCount);
        Assert.Equal(40, Vector3.Distance(spawned.GetChild(0).position, Player().transform.position), 1);
        Assert.Equal("0/2", TextOf("Kills"));
        Run("wait 12");
        Assert.Equal(2, spawned.childCount);
        Run("shoot 250");
        Assert.Equal("1/2", TextOf("Kills"));
        Run("shoot 250", "wait 0.04");
        Assert.Equal("2/2", TextOf("Kills"));
        // The result scene loads between 2.84 and 3.14 seconds after the last kill.
        Assert.DoesNotContain("scene 5", Run("wait 2.8"));
        string won = Run("wait 0.3");
        Assert.Contains("ads: ShowVideoInterstitial\nads: ShowBanner\nscene 5 Result", won.Replace("\r", ""));
        Assert.Equal(levelsAfter, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void ZombiesLeftAloneKillThePlayer()
    {
        StartMission();
        Run("wait 25");
        // Untagged is the stub's default tag, so this walks every active object, and the check
        // keeps those that have a ZombieAI.
        foreach (GameObject zombie in GameObject.FindGameObjectsWithTag("Untagged"))
        {
            if (zombie.GetComponent<ZombieAI>()) Assert.StartsWith("attack", zombie.transform.GetChild(0).GetComponent<Animation>().playing);
        }
        float before = Player().hitPoints;
        Run("wait 5");
        Assert.Equal(30, before - Player().hitPoints, 0);
        string end = "";
        while (Player().hitPoints > 0) end = Run("wait 0.1");
        end += Run("wait 1.1");
        Assert.Contains("scene 5 Result", end);
        Assert.Equal(0, PlayerPrefs.GetInt("Levels"));
    }

    /// <summary>
    /// Level 1 lasts 180 seconds and level 2 lasts 150, so after 15 seconds the bar reads 1 -
    /// 15/180 ≈ 0.92 or 1 - 15/150 = 0.90, checked to two decimals.
    /// </summary>
    [Theory]
    [InlineData(0, 180)]
    [InlineData(1, 150)]
    public void TimerEmptiesOverTheLevelsTimeThenTheMissionIsLost(int levelsDone, float seconds)
    {
        StartMission(levelsDone);
        Player().hitPoints = 1e6f;
        Image bar = Named<Image>("TimeBar");
        Run("wait 15");
        Assert.Equal(1 - 15 / seconds, bar.fillAmount, 2);
        GameConstant.timer = 0.2f;
        Run("wait 0.3");
        Assert.True(GameConstant.timesUp);
        Assert.Contains("scene 5 Result", Run("wait 1"));
        Assert.Equal(levelsDone, PlayerPrefs.GetInt("Levels"));
    }

    [Fact]
    public void AtMostFiveZombiesAreAliveAtOnce()
    {
        StartMission(9);
        Player().hitPoints = 1e6f;
        Run("wait 40");
        Assert.Equal(5, GameObject.Find("ParentGameonject").transform.childCount);
        // After one zombie is shot, ten seconds bring the count back to five.
        Run("shoot 250", "wait 10");
        Assert.Equal(5, GameObject.Find("ParentGameonject").transform.childCount);
    }

    [Fact]
    public void MedicsRefillTheHealthOrOpenTheStore()
    {
        Run("pref MedicsBox 2");
        StartMission();
        Assert.DoesNotContain("Medic Used", Run("tap onClickLifeRefiller"));
        Player().hitPoints = 50;
        Assert.Contains("sound: HealthLowSound", Run("wait 0.04"));
        Assert.True(Shown("LifeRefiller"));
        // A medic brings hit points to 200 and takes the boxes from 2 to 1, shown as x 1 in both
        // counters.
        string used = Run("tap onClickLifeRefiller");
        Assert.Contains("analytics: Game Play | Medic Used | From Game Play | 1", used);
        Assert.Contains("sound: HealthRefilSound", used);
        Assert.Equal(200, Player().hitPoints);
        Assert.Equal("x 1", TextOf("MedicsX"));
        Assert.Equal("x 1", TextOf("Medics"));
        Assert.False(Shown("LifeRefiller"));
        // With no boxes left the same tap pauses the game and opens the store with the notice
        // instead, and the cross closes both and resumes.
        Run("pref MedicsBox 0", "tap onClickLifeRefiller");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("NoMoreMedics"));
        Assert.True(Shown("GameplayStore"));
        Run("tap onClickCross");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("NoMoreMedics"));
        Assert.False(Shown("GameplayStore"));
        Run("tap onClickGameplayStore");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("GameplayStore"));
    }

    [Fact]
    public void SensitivityStepsThroughThreeSpeeds()
    {
        // A saved 0.05 reads 1 x, and three taps cycle through 2 x and 3 x back to 1 x, where the
        // saved value is 0.05 again.
        Run("pref Sensitivity 0.05");
        StartMission();
        Assert.Equal("SENSITIVITY 1 x", TextOf("Sensitivity"));
        foreach (string step in new[] { "2 x", "3 x", "1 x" })
        {
            Run("tap onClickSensitivity");
            Assert.Equal("SENSITIVITY " + step, TextOf("Sensitivity"));
        }
        Assert.Equal(0.05f, PlayerPrefs.GetFloat("Sensitivity"));
        // With prefs cleared the saved value is 0, which shows no multiplier, and a tap leaves it
        // at 0.
        PlayerPrefs.DeleteAll();
        StartMission();
        Run("tap onClickSensitivity");
        Assert.Equal("SENSITIVITY", TextOf("Sensitivity"));
        Assert.Equal(0, PlayerPrefs.GetFloat("Sensitivity"));
    }

    [Fact]
    public void PauseResumeRestartAndMainMenu()
    {
        Run("install com.example.promoapp", "wait 9");
        StartMission();
        AudioSource menu = Named<AudioSource>("MenuSound"), music = Named<AudioSource>("BgSound");
        Assert.False(menu.isPlaying);
        Assert.Contains("sound: MenuSound", Run("tap OnClickPause"));
        Assert.True(Shown("PauseScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Run("tap OnClickResume");
        Assert.False(Shown("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(menu.isPlaying);
        Assert.True(music.isPlaying);
        string restarted = Run("tap OnClickRestart"); 
        Assert.Contains("analytics: Restart |  | From GamePlay Level 1 | 1\nads: ShowStaticInterstitial\nads: HideBanner\nscene 4 GamePlay", restarted.Replace("\r", ""));
        string left = Run("tap OnClickMainMenu");
        Assert.Contains("analytics: Main Menu | Pressed Button | From Game Play | 1\nads: ShowVideoInterstitial\nads: ShowBanner\n", left.Replace("\r", ""));
        Assert.Contains("scene 1 Menu", left);
    }
}
