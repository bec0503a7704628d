using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one world, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives scene "game" through the example host's commands.
static class Game
{
    static Game()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "ninja-tests-" + Environment.ProcessId + ".json"));
        GameScene.Register();
    }

    public static GameManager GM => GameManager._instance;

    // A first start: saved data gone, the system language given by LANG.
    public static void FirstStart(string lang = "en_US.UTF-8")
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        PlayerPrefs.DeleteAll();
        Load();
    }

    public static void Load()
    {
        Time.timeScale = 1;
        Input.SetKey(KeyCode.S, false);
        Input.SetTouch(null);
        SceneManager.LoadScene("game");
        Engine.Frame();
    }

    // A start after the first one: the menu, no tutorial.
    public static void LaterStart()
    {
        FirstStart();
        Load();
    }

    public static void StartRun() => Do("click UI/FirstView/HintLabel");

    // Runs the commands; returns what they and the game printed.
    public static string Do(params string[] commands) => Capture(() =>
    {
        foreach (string command in commands)
            Console.Write(Host.Execute(command));
    });

    public static string Capture(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    public static GameObject Obj(string path) => Host.Find(path);
    public static bool Active(string path) => Obj(path).activeInHierarchy;
    public static string Text(string path) => Obj(path).GetComponent<Text>().text;
    public static Vector3 Role => Obj("Tower/Role").transform.position;
    public static Animator Trail(int role = 0) => Obj("Tower/Role/Ninja" + role + "/trail").GetComponent<Animator>();

    // Holds S for the time, taking the traps and sprint scrolls off the road first.
    public static void RollWithoutTraps(float seconds)
    {
        Input.SetKey(KeyCode.S, true);
        for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--)
        {
            foreach (string tag in new[] { "trap", "fast" })
                foreach (GameObject trap in GameObject.FindGameObjectsWithTag(tag))
                    UnityEngine.Object.Destroy(trap);
            Engine.Frame();
        }
        Input.SetKey(KeyCode.S, false);
    }

    // A trap from AutoRoad's prefabs, put down as AutoRoad does, first on a side.
    public static GameObject PlaceTrap(string field, Vector3 at)
    {
        AutoRoad road = Obj("Tower").GetComponent<AutoRoad>();
        GameObject trap = UnityEngine.Object.Instantiate((GameObject)typeof(AutoRoad).GetField(field).GetValue(road), at, Quaternion.identity);
        trap.GetComponent<FireTrap>()?.Init(1);
        trap.GetComponent<SwordTrap>()?.Init(1);
        trap.GetComponent<KanifTrap>()?.Init(1);
        trap.GetComponent<SpikesTrap>()?.Init(1);
        trap.GetComponent<BombTrap>()?.Init(1);
        trap.GetComponent<RemoteTrap>()?.Init(0);
        return trap;
    }

    // Right under the role, where its step would be.
    public static GameObject TrapAtRole(string field) => PlaceTrap(field, Role - new Vector3(0, 0.45f, 0));

    // On the n-th step of the first side (the Tower's child n + 1; the role is child 0).
    public static Vector3 Step(int n) => Obj("Tower").transform.GetChild(n + 1).position;
}
