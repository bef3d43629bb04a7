using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is shared and static: cases run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game as a player would, through host's scene builders and commands, from a fresh
// PlayerPrefs file.
public abstract class Play
{
    protected readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
        Console.SetOut(output);
        UnityEngine.Random.InitState(7);
        Program.Start();
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands) Program.Command(command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string Text(string name) => Find(name).GetComponent<tk2dTextMesh>().text;

    protected static string SpriteOf(string name) => Find(name).GetComponent<SpriteRenderer>().sprite?.name;

    protected static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().material.color.a;

    protected static float X(string name) => Find(name).transform.position.x;

    protected static int Pref(string key) => PlayerPrefs.GetInt(key);

    protected static void Save(string key, int value) => PlayerPrefs.SetInt(key, value);

    protected static GameController Game => GameController.instance;

    // Taps enemies and coconuts as soon as they are seen until done.
    protected static void ShootUntil(Func<bool> done)
    {
        for (int i = 0; i < 2000 && !done() && !Game.livePlayer; i++)
        {
            GameObject target = Engine.Active.FirstOrDefault(o => o.GetComponent<EnemyController>() != null || o.name == "coConut(Clone)");
            Run(target != null ? "click " + target.name : "wait 0.05");
        }
        Assert.True(done());
    }

    protected static void Shoot(int score) => ShootUntil(() => Game.countShot >= score);

    protected static void WaitUntil(Func<bool> done)
    {
        for (int i = 0; i < 600 && !done(); i++) Run("wait 0.02");
        Assert.True(done());
    }

    // The first shot, then the wait while the ready banner slides away.
    protected static void Ready()
    {
        Shoot(1);
        Run("wait 3");
        Assert.True(Game.bol_ready);
    }

    protected static void ChooseMap(string map)
    {
        Run("click btnChallenge", "click " + map, "wait 1.1");
        Assert.Equal("play", Engine.scene);
    }
}
