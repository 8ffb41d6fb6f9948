// Runs the example as a player would, from a fresh start: commands in, printed lines out.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    protected Play()
    {
        Console.SetOut(output);
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        AndroidJavaObject.installedApps.Clear();
        UnityEngine.Random.InitState(1);
        // The game's static state as a new process has it.
        foreach (FieldInfo f in typeof(GameConstant).GetFields(BindingFlags.Public | BindingFlags.Static))
        {
            f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        }
        typeof(GameConstant).TypeInitializer.Invoke(null, null);
        Program.Start();
    }

    public void Dispose() { Console.SetOut(console); }

    /// <summary>Runs the commands and answers what they printed.</summary>
    protected string Run(params string[] lines)
    {
        int from = output.GetStringBuilder().Length;
        foreach (string line in lines) Program.Run(line);
        return output.ToString().Substring(from);
    }

    /// <summary>From the level browser, with the tutorial done, to a mission on the level shown after going back some levels.</summary>
    protected string StartMission(int levelsDone = 0, int back = 0)
    {
        Run("pref Tutorial 1", "pref Levels " + levelsDone, "load 3", "wait 0.04");
        for (int i = 0; i < back; i++) Run("tap OnClickPrevious");
        return Run("tap OnClickSelect", "wait 0.04", "tap OnClickOK");
    }

    /// <summary>The object of that name, active or not.</summary>
    protected static GameObject Named(string name) { return Scenes.All().Find(go => go.name == name); }

    protected static T Named<T>(string name) where T : Component { return Named(name).GetComponent<T>(); }

    protected static bool Shown(string name) { return GameObject.Find(name); }

    protected static string TextOf(string name) { return Named<UnityEngine.UI.Text>(name).text; }
}
