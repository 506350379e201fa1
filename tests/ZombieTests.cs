/*
 * The zombie life cycle is followed from spawn to ragdoll. AI_MAIN places climbing zombies at
 * instantZombie points, the climbers turn into zombies that chase and hurt the player, and shots
 * turn them into ragdolls that are later removed. Most tests start from Play.ZombieInFront, which
 * disables two spawn points and runs 4 s. Level(3) starts from another random seed instead.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class ZombieTests
{
    [Fact]
    public void ZombiesClimbOutAtTheSpawnPointsUpToMaxZombie()
    {
        Level();
        // With max_zombie capped at 2, there should be exactly two zombies after 8 s more, and
        // AI_MAIN's zombie counter should match.
        Get<AI_MAIN>("ai_main").max_zombie = 2;
        Game.Frame();
        Vector3 at = GameObject.Find("zombie_climb(Clone)").transform.position;
        Assert.Contains(GameObject.FindGameObjectsWithTag("instantZombie"), s => Vector3.Distance(s.transform.position, at) < 0.01f);
        Game.Run(8);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("zombie").Length);
        Assert.Equal(2, Get<AI_MAIN>("ai_main").zombie);
        Transform prefab = ((zombie_climb)Get<instant_zombie>("spawn").zombie.GetComponent(typeof(zombie_climb))).zombie;
        Assert.Equal(Vector3.zero, prefab.position); // the climber's pose goes onto the clone, not the prefab
    }

    [Fact]
    public void ASpawnPointPickedTwiceInARowIsSkipped()
    {
        ZombieInFront();
        Game.Run(4);
        // Four more seconds should add no second zombie, so the count stays at 1.
        Assert.Equal(1, Get<AI_MAIN>("ai_main").zombie);
    }

    [Fact]
    public void AZombieCrawlsThenWalksOrRunsChasesAndHurtsThePlayer()
    {
        // With this seed the first zombie is expected to crawl, and both the run and the walk
        // animations should appear within the next 16 s.
        Level(3);
        Game.Run(4);
        Animation crawling = (Animation)GameObject.FindWithTag("zombie").GetComponent(typeof(Animation));
        Assert.Equal("crawl", crawling.playing);
        Game.Run(16);
        Assert.True(Logged("zombie_run") && Logged("zombie_walk"));
        Assert.True(Get<AnimationController_1>("Player").life < 100);
    }

    [Fact]
    public void AStandingZombieStopsBeforeWalking()
    {
        Level();
        GameObject climbing = Get<instant_zombie>("spawn").zombie.gameObject;
        AI_script prefab = (AI_script)((zombie_climb)climbing.GetComponent(typeof(zombie_climb))).zombie.GetComponent(typeof(AI_script));
        // The prefab, not a clone, is changed, so the zombie spawned next stands instead of
        // crawling.
        prefab.crawl = false;
        prefab.stand = true;
        Game.Run(4);
        AI_script zombie = (AI_script)GameObject.FindWithTag("zombie").GetComponent(typeof(AI_script));
        Assert.Equal("stand", zombie.animation.playing);
        // Standing is expected to keep ai_follow_script off for a while, with the chase started
        // within 2 s more.
        Assert.False(zombie.ai_follow_script.enabled);
        Game.Run(2);
        Assert.True(zombie.ai_follow_script.enabled);
    }

    [Fact]
    public void AShotKillsTheZombieIntoARagdollAndTheCountDrops()
    {
        ZombieInFront();
        Game.Hold(730, 70, 0.1f);
        Game.Frame();
        Assert.Empty(GameObject.FindGameObjectsWithTag("zombie"));
        Assert.NotNull(GameObject.Find("ragdoll(Clone)"));
        Assert.Equal(0, Get<AI_MAIN>("ai_main").zombie);
    }

    [Fact]
    public void AHeadShotDealsAHundredTimesTheDamage()
    {
        AI_script zombie = ZombieInFront();
        // Life is raised to 1000 so that neither shot kills. The head shot takes 500 and the body
        // shot 1 s later takes 5, leaving 495, a ratio of 100.
        zombie.life = 1000;
        Goto(0, 0, 1.45f); // the camera at head height
        Game.Tap(730, 70);
        Assert.Equal(500, zombie.life);
        Game.Run(1);
        Goto(0, 0);
        Game.Tap(730, 70);
        Assert.Equal(495, zombie.life);
        Assert.True(Logged("sound zombie(Clone) zombie_hit"));
    }

    [Fact]
    public void TheRagdollMoansBleedsOnTheFloorAndIsCleanedUp()
    {
        ZombieInFront();
        Game.Hold(730, 70, 0.1f);
        Game.Run(1);
        // The blood position is matched as text, so it depends on Vector3.ToString rounding to at
        // most two decimals.
        Assert.True(Logged("sound ragdoll(Clone) zombie_die") && Logged("made blood_floor(Clone) at (0, 0.05, 7.77)"));
        Game.Run(5);
        Assert.Null(GameObject.Find("ragdoll(Clone)"));
        Assert.Null(GameObject.Find("blood_floor(Clone)"));
    }

    [Fact]
    public void AHitZombieReactsThenChasesAgain()
    {
        AI_script zombie = ZombieInFront();
        zombie.SendMessage("Zombie_Hit");
        Assert.Equal("zombie_hit", zombie.animation.playing);
        // Following is switched off here so that the hit reaction can be seen turning it back on
        // within 2.1 s, together with the running animation.
        zombie.ai_follow_script.enabled = false;
        Game.Run(2.1f);
        Assert.Equal("running", zombie.animation.playing);
        Assert.True(zombie.ai_follow_script.enabled);
    }
}
