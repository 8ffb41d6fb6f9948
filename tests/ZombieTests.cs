/*
 * Plays the game through the Play base's text commands and checks zombie health, animation and
 * death, headshots, the survivor ally, the rescue steps in scene 7 and the zombie textures. Each
 * test gets a fresh game with static state reset and the random seed set to 1, so waits and damage
 * values give the same results on every run. The helpers find the first zombie and read what its
 * model is playing. Timed waits assert the moment before and after a change.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ZombieTests : Play
{
    /// <summary>
    /// The first child of the object named "ParentGameonject" is taken as the zombie under test.
    /// </summary>
    static ZombieAI FirstZombie() { return GameObject.Find("ParentGameonject").transform.GetChild(0).GetComponent<ZombieAI>(); }

    /// <summary>
    /// The zombie's first child is its model, and the model's Animation reports the clip name.
    /// </summary>
    static string Playing(ZombieAI zombie) { return zombie.transform.GetChild(0).GetComponent<Animation>().playing; }

    static float DistanceToPlayer(Component c) { return Vector3.Distance(c.transform.position, GameObject.Find("FPS Player").transform.position); }

    [Fact]
    public void ZombieRunsIsHitFallsCrawlsAndDies()
    {
        StartMission();
        Run("wait 0.04");
        ZombieAI zombie = FirstZombie();
        Transform model = zombie.transform.GetChild(0);
        Assert.Equal("walk", Playing(zombie));
        Transform bar = model.GetChild(0);
        Assert.NotNull(bar.GetComponent<CameraFacingBillboard>());
        // The health bar is the model's first child, held 2.1 units up and turned to the camera.
        Assert.Equal(2.1f, bar.localPosition.y, 3);
        Run("wait 0.6");
        // While health is full, the bar's fill child stays hidden.
        Assert.False(bar.GetChild(0).gameObject.activeSelf);
        float away = DistanceToPlayer(zombie);
        Run("wait 1.5");
        Assert.Equal("zombieRun", Playing(zombie));
        Assert.True(DistanceToPlayer(zombie) < away);

        Run("shoot 50");
        // 200 starting hit points minus 50 leaves 150, which later shows as a fill of 150/200 =
        // 0.75.
        Assert.Equal(150, zombie.hitPoints);
        Assert.Equal("hit1", Playing(zombie));
        Run("wait 0.2");
        Assert.Equal("zombieRun", Playing(zombie));
        Run("wait 0.5");
        Assert.True(bar.GetChild(0).gameObject.activeSelf);
        Assert.Equal(0.75f, bar.GetChild(0).GetComponent<Image>().fillAmount);

        Run("shoot 60", "wait 0.55");
        Assert.Equal("fallToFace", Playing(zombie));
        Run("wait 0.3");
        Assert.Equal("beginToCrawl", Playing(zombie));
        Run("wait 0.6");
        Assert.Equal("crawl", Playing(zombie));
        // After 110 damage in total the zombie falls and crawls, at agent speed 1.5.
        Assert.Equal(1.5f, zombie.GetComponent<NavMeshAgent>().speed);

        string died = Run("shoot 100");
        Assert.Equal(1, GameConstant.zombiesCount);
        Assert.Equal(1, GameConstant.zombiesToKill);
        Assert.Contains("sound: DieSound", died);
        Assert.Equal(zombie.dieSound, zombie.GetComponent<AudioSource>().clip);
        Assert.Equal("fallToFace", Playing(zombie));
        // Damage after death must not count the kill a second time.
        zombie.ApplyDamage(50, false);
        Assert.Equal(1, GameConstant.zombiesCount);
        Run("wait 1");
        Assert.False(bar.GetChild(0).gameObject.activeSelf);
        Run("wait 2.9");
        // The body is still there 3.9 s after death but gone by 4.1 s, because a destroyed Unity
        // object converts to false.
        Assert.True(zombie);
        Run("wait 0.2");
        Assert.False(zombie);
    }

    [Fact]
    public void HeadshotFallsBackAndShowsTheText()
    {
        StartMission();
        Run("wait 0.04");
        ZombieAI zombie = FirstZombie();
        Run("shoot 250 head");
        Assert.Equal("fallBack", Playing(zombie));
        Assert.Equal(1, GameConstant.headshots);
        Assert.Equal(1, GameConstant.zombiesCount);
        Transform headshot = GameObject.FindGameObjectWithTag("Headshot").transform;
        // The headshot text is added as the second child of the object tagged Headshot, then
        // removed within 0.9 s.
        Assert.Equal("HeadshotText(Clone)", headshot.GetChild(1).name);
        Run("wait 0.9");
        Assert.Equal(1, headshot.childCount);
    }

    [Fact]
    public void AllyFollowsThePlayerAndDrawsTheZombieUntilItIsHurt()
    {
        Run("load 7", "wait 0.04");
        GameObject survivor = GameObject.Find("Survivor"), player = GameObject.Find("FPS Player");
        Assert.True(survivor.GetComponent<Animator>().bools["run"]);
        Assert.Contains("sound: AttackSound", Run("wait 6"));
        // The survivor stops 2 units from the player.
        Assert.Equal(2, Vector3.Distance(survivor.transform.position, player.transform.position), 2);
        ZombieAI zombie = GameObject.Find("Step1").transform.GetChild(0).GetComponent<ZombieAI>();
        Assert.StartsWith("attack", Playing(zombie));
        player.transform.position = new Vector3(0, 0, -10);
        Run("wait 2");
        Assert.Equal(new Vector3(0, 0, -10), survivor.GetComponent<NavMeshAgent>().destination);
        Assert.Equal(2, survivor.transform.position.z, 2);
        // The Step1 zombie is attacking, yet the player has not lost health.
        Assert.Equal(200, player.GetComponent<FPSPlayer>().hitPoints);
        Run("shoot 50", "wait 8");
        // A hurt zombie leaves the survivor, reaches the player and does damage.
        Assert.True(DistanceToPlayer(zombie) < 2);
        Assert.True(player.GetComponent<FPSPlayer>().hitPoints < 200);
    }

    [Fact]
    public void RescueStepsFollowEachOtherAsTheirZombiesGo()
    {
        Run("load 7", "wait 0.04");
        Transform steps = GameObject.Find("Steps").transform;
        Assert.False(Shown("Step2"));
        Run("shoot 250", "wait 4.4");
        // A cleared step stays about 4.4 to 4.6 s before it is removed and the next one is shown.
        Assert.True(Shown("Step1"));
        Run("wait 0.2");
        Assert.False(Named("Step1"));
        Assert.True(Shown("Step2"));
        // Step2 is still shown after one kill, so it needs the second shot to clear.
        Run("wait 0.1", "shoot 250");
        Run("wait 4.7");
        Assert.True(Shown("Step2"));
        Run("shoot 250", "wait 4.7");
        Assert.True(Shown("Step3"));
        Run("wait 0.1", "shoot 250", "wait 4.7");
        Assert.Equal(0, steps.childCount);
    }

    [Fact]
    public void TheLastStepGoesAloneWhenItsZombiesGoBeforeTheOthers()
    {
        Run("load 7", "wait 0.04");
        Transform step3 = GameObject.Find("Steps").transform.GetChild(2);
        step3.gameObject.SetActive(true);
        Run("wait 0.04");
        step3.GetChild(0).GetComponent<ZombieAI>().ApplyDamage(250, false);
        Assert.DoesNotContain("exception", Run("wait 4.7"));
        // Clearing Step3 out of order removes only Step3 and shows no later step.
        Assert.False(Named("Step3"));
        Assert.True(Shown("Step1"));
        Assert.False(Shown("Step2"));
    }

    [Fact]
    public void EachModelWearsOneOfItsTextures()
    {
        var worn = new HashSet<string>();
        // The seeded random state runs on across the 20 loads, so every texture should appear and
        // no other.
        for (int i = 0; i < 20; i++)
        {
            Run("load 7");
            Transform model = GameObject.Find("Step1").transform.GetChild(0).GetChild(0);
            worn.Add(model.GetComponent<Renderer>().material.mainTexture.name);
        }
        Assert.Equal(new HashSet<string> { "Skin1", "Skin2", "Skin3" }, worn);
    }
}
