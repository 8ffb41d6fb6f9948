// The console program that plays the engine's part: it loads scene 0, then takes a player's commands,
// one a line, until input ends, and runs the frames between them.
using System;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every command runs to its end before the next line is read, and time passes only when a command
/// runs frames: wait runs many, tap, touch and shoot run one each after acting, and load, pref,
/// install, show and prefs run none.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/30 s, and wait turns seconds into a rounded frame count, so "wait 1" runs 30
    /// frames, "wait 0.1" runs 3 and "wait 0.01" rounds to none.
    /// </summary>
    public const float FrameTime = 1f / 30;
    static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;
    const string Commands = "load N, wait SECONDS, tap METHOD, touch DX, shoot DAMAGE [head], pref KEY VALUE, install PACKAGE, show, prefs";

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    public static void Start()
    {
        // The invariant culture makes ToString("F2") and the int.TryParse calls that name no
        // culture use a dot and no local digit rules, whatever the machine's settings.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = Invariant;
        // The builder must be set before the first Load, which calls it to fill the scene.
        Engine.builder = Scenes.Build;
        Engine.Load(0);
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and lines starting with # are skipped, so a command script can hold notes.
        if (words.Length == 0 || words[0].StartsWith("#")) return;
        string why;
        try { why = Do(words); }
        catch (TargetInvocationException e) { why = "the script failed: " + e.InnerException.Message; }
        if (why != null) Console.WriteLine("wrong line \"" + line.Trim() + "\": " + why);
    }

    static string Do(string[] w)
    {
        int n;
        float f;
        switch (w[0])
        {
            case "load":
                if (w.Length != 2 || !int.TryParse(w[1], out n) || n < 0 || n >= Scenes.Names.Length) return "load takes a scene number from 0 to " + (Scenes.Names.Length - 1);
                Engine.Load(n);
                return null;
            case "wait":
                if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, Invariant, out f) || f < 0) return "wait takes a number of seconds";
                for (int i = (int)Math.Round(f / FrameTime); i > 0; i--) Engine.Frame(FrameTime);
                return null;
            case "tap":
                return w.Length == 2 ? Tap(w[1]) : "tap takes the name of a button's method";
            case "touch":
                if (w.Length != 2 || !float.TryParse(w[1], NumberStyles.Float, Invariant, out f)) return "touch takes the pixels a finger is dragged";
                // The drag lives for exactly one frame: a script that reads Input.touchCount in
                // that frame's Update sees one Moved touch, and the list is empty again
                // afterwards.
                Input.touches.Add(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(f, 0) });
                Engine.Frame(FrameTime);
                Input.touches.Clear();
                return null;
            case "shoot":
                // Accepts "shoot 40" or "shoot 40 head"; any third word other than head is
                // refused.
                if (w.Length < 2 || w.Length > 3 || !float.TryParse(w[1], NumberStyles.Float, Invariant, out f) || (w.Length == 3 && w[2] != "head")) return "shoot takes DAMAGE and maybe head";
                return Shoot(f, w.Length == 3);
            case "pref":
                if (w.Length != 3) return "pref takes KEY VALUE";
                if (w[1] == "Ads") return "Ads is the ad-free purchase's flag, which only the purchase sets";
                // The value's form picks its type: "pref Sensitivity 2.5" stores a float, "pref
                // Coins 100" an int, and "1e3" has no dot and fails as an int. PlayerPrefs.GetInt
                // answers 0 for a key stored as a float, so a key that is read as an int must be
                // written without a dot.
                if (w[2].Contains(".") && float.TryParse(w[2], NumberStyles.Float, Invariant, out f)) PlayerPrefs.SetFloat(w[1], f);
                else if (int.TryParse(w[2], out n)) PlayerPrefs.SetInt(w[1], n);
                else return "the value is not a number";
                return null;
            case "install":
                if (w.Length != 2) return "install takes a package name";
                AndroidJavaObject.installedApps.Add(w[1]);
                return null;
            case "show":
                Console.WriteLine("scene " + Engine.sceneIndex + " " + Engine.sceneName + " time=" + Time.time.ToString("F2") + " timeScale=" + Time.timeScale);
                foreach (GameObject go in Engine.roots.ToArray()) Show(go, 0);
                return null;
            case "prefs":
                // The saved values come out in key order, since the store is sorted.
                foreach (var saved in PlayerPrefs.saved) Console.WriteLine(saved.Key + "=" + Convert.ToString(saved.Value, Invariant));
                return null;
        }
        return "no such command; the commands are " + Commands;
    }

    static string Tap(string method)
    {
        // Starting first lets a script that became active since the last frame run Start before
        // its button method is called.
        Engine.StartScripts();
        foreach (GameObject go in Engine.ActiveObjects())
        {
            foreach (Component c in go.components.ToArray())
            {
                var script = c as MonoBehaviour;
                // Only enabled MonoBehaviours are asked, and only for a public instance method
                // with no parameters; the first match in hierarchy and component order is called
                // once, and then one frame runs.
                MethodInfo m = script && script.enabled ? c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null) : null;
                if (m == null) continue;
                m.Invoke(script, null);
                Engine.Frame(FrameTime);
                return null;
            }
        }
        return "no active script here has a button method " + method;
    }

    static string Shoot(float damage, bool head)
    {
        Engine.StartScripts();
        GameObject player = GameObject.Find("FPS Player");
        if (!player) return "there is no player here";
        ZombieAI nearest = null;
        foreach (GameObject go in Engine.ActiveObjects())
        {
            ZombieAI zombie = go.GetComponent<ZombieAI>();
            // The nearest living zombie by straight-line distance wins; on a tie the strict
            // comparison keeps the one met first.
            if (zombie && !zombie.isDead && (!nearest || Distance(zombie, player) < Distance(nearest, player))) nearest = zombie;
        }
        if (!nearest) return "there is no zombie to shoot";
        nearest.ApplyDamage(damage, head);
        Engine.Frame(FrameTime);
        return null;
    }

    static float Distance(Component a, GameObject b) { return Vector3.Distance(a.transform.position, b.transform.position); }

    static void Show(GameObject go, int depth)
    {
        // An inactive object is left out together with all its children.
        if (!go.activeSelf) return;
        var line = new StringBuilder(new string(' ', depth * 2) + go.name);
        foreach (Component c in go.components)
        {
            if (c is Text) line.Append(" text=\"" + ((Text)c).text + "\"");
            if (c is Image) line.Append(" fill=" + ((Image)c).fillAmount.ToString("F2") + (((Image)c).sprite ? " sprite=" + ((Image)c).sprite.name : ""));
            if (c is FPSPlayer) line.Append(" hp=" + ((FPSPlayer)c).hitPoints);
            if (c is ZombieAI) line.Append(" hp=" + ((ZombieAI)c).hitPoints);
            if (c is Animation && ((Animation)c).playing != null) line.Append(" anim=" + ((Animation)c).playing);
            if (c is Renderer && ((Renderer)c).material.mainTexture) line.Append(" texture=" + ((Renderer)c).material.mainTexture.name);
            if (c is NavMeshAgent) line.Append(" pos=" + c.transform.position);
        }
        float y = go.transform.eulerAngles.y;
        // The y angle is printed only when it is not close to 0 or 360: 90 prints y=90, while
        // 359.98 prints nothing.
        if (Math.Abs(y) > 0.05f && Math.Abs(y - 360) > 0.05f) line.Append(" y=" + y.ToString("0.#"));
        Console.WriteLine(line);
        foreach (Transform child in go.transform.children.ToArray()) Show(child.gameObject, depth + 1);
    }
}
