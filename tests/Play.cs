using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes that the example builds, as a player or the scene would.
static class Play
{
    // The level, before its first frame.
    public static void Level(int seed = 1)
    {
        Engine.Reset();
        UnityEngine.Random.seed = seed;
        Game.Load("load_level");
    }

    public static T Get<T>(string name) where T : Component => (T)GameObject.Find(name).GetComponent(typeof(T));

    public static bool Logged(string text) => Engine.log.Any(line => line.EndsWith(text));

    public static void Goto(float x, float z, float y = 0) => GameObject.Find("Player").transform.position = new Vector3(x, y, z);

    // Only the spawn point in front is left, so AI_MAIN skips every later pick; its zombie has climbed out.
    public static AI_script ZombieInFront()
    {
        Level();
        GameObject[] spawns = GameObject.FindGameObjectsWithTag("instantZombie");
        spawns[0].SetActive(false);
        spawns[2].SetActive(false);
        Game.Run(4);
        return (AI_script)GameObject.FindWithTag("zombie").GetComponent(typeof(AI_script));
    }
}
