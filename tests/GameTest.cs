// Test support: each test starts from a fresh engine, fresh game statics and its own data folder, with the host's
// scenes registered; the server stand-in is started by the tests that talk to it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit makes a new instance per test and disposes it afterwards, so the constructor and Dispose
/// bracket each test; parallel runs are off because this state is static.
/// </summary>
public abstract class GameTest : IDisposable
{
    /// <summary>
    /// A new folder per instance, given to Engine.Reset and removed in Dispose.
    /// </summary>
    protected readonly string dataDir = Path.Combine(Path.GetTempPath(), "craps-test-" + Guid.NewGuid().ToString("N"));
    Process server;
    /// <summary>
    /// Filled on the process reader thread, so every access locks it.
    /// </summary>
    protected readonly List<string> serverLines = new List<string>();

    static GameTest()
    {
        // Routes the game's http requests through a local proxy port, local hosts excepted, and
        // fixes the culture so money such as 100,000 $ formats alike everywhere;
        // DefaultThreadCurrentCulture reaches later threads, the constructor the test thread.
        Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:47310");
        Environment.SetEnvironmentVariable("no_proxy", "127.0.0.1,localhost");
        System.Globalization.CultureInfo.DefaultThreadCurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
    }

    protected GameTest()
    {
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
        // Process-wide, so a value one test sets would otherwise reach the next.
        Environment.SetEnvironmentVariable("APPSFLYER_CONVERSION_DATA", null);
        Fresh();
        // Keeps the getter from falling back to the machine's real network state.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        UnityEngine.Random.InitState(7);
    }

    /// <summary>A new engine and new game statics over the same data folder, as a restart of the app.</summary>
    protected void Fresh()
    {
        // Zeroes each settable static of every non-generic game type, then reruns its type
        // initializer, so declared initial values return and the rest stay 0 or null. Statics of
        // open generics cannot be set, so the closed Singleton<AdsManager> is added by hand;
        // consts and readonly fields are left to the initializer.
        foreach (Type t in new[] { typeof(Global.Core).Assembly, typeof(AppsFlyer).Assembly }.SelectMany(a => a.GetTypes())
            .Where(t => !t.ContainsGenericParameters).Append(typeof(Singleton<TalroDor.Ads.AdsManager>)))
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) Rerun(t.TypeInitializer);
        }
        Engine.Reset(dataDir);
        // Screen is outside the reset assemblies, so its size is put back here.
        Screen.SetResolution(1280, 720, false);
        Host.Scenes.Register();
    }

    /// <summary>Runs a type initializer again, so the type's statics start as on a new launch.</summary>
    static void Rerun(ConstructorInfo typeInitializer)
    {
        // Emits a method in the type's module, with visibility checks skipped, that just calls the
        // private static constructor.
        var method = new System.Reflection.Emit.DynamicMethod("rerun", null, Type.EmptyTypes, typeInitializer.Module, true);
        System.Reflection.Emit.ILGenerator il = method.GetILGenerator();
        il.Emit(System.Reflection.Emit.OpCodes.Call, typeInitializer);
        il.Emit(System.Reflection.Emit.OpCodes.Ret);
        method.Invoke(null, null);
    }

    public void Dispose()
    {
        Engine.Reset(dataDir);
        StopServer();
        // An IOException leaves the folder behind instead of failing the test.
        try { Directory.Delete(dataDir, true); } catch (IOException) { }
    }

    protected void StartServer(params (string, string)[] env)
    {
        // Runs node server.js from stubs/server with the given variables, e.g. ("COUNTRY_CODE",
        // "IT"), and waits up to 10 seconds for a line containing listening; the handler is
        // attached before BeginOutputReadLine so no line is lost.
        var info = new ProcessStartInfo("node", "server.js") { RedirectStandardOutput = true, WorkingDirectory = Path.Combine(Root, "stubs", "server") };
        foreach (var (k, v) in env) info.Environment[k] = v;
        server = Process.Start(info);
        var listening = new System.Threading.ManualResetEventSlim();
        server.OutputDataReceived += (s, e) =>
        {
            if (e.Data == null) return;
            if (e.Data.Contains("listening")) listening.Set();
            lock (serverLines) serverLines.Add(e.Data);
        };
        server.BeginOutputReadLine();
        Assert.True(listening.Wait(10000), "the server stand-in did not start");
    }

    protected void StopServer()
    {
        if (server == null) return;
        server.Kill();
        server.WaitForExit();
        server = null;
    }

    protected string[] ServerEvents(string name)
    {
        // Lets output from just-made requests arrive; the trailing space stops score from matching
        // lines that start with scores.
        System.Threading.Thread.Sleep(200);
        lock (serverLines) return serverLines.Where(l => l.StartsWith(name + " ")).ToArray();
    }

    static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    /// <summary>
    /// At most three parts, so the last may hold spaces: select Dropdown_1 0 gives select,
    /// Dropdown_1 and 0.
    /// </summary>
    protected static string Do(string command) { return Host.Program.Command(command.Split(' ', 3)); }
    protected static GameObject Go(string name) { return GameObject.Find(name); }
    protected static string Text(string name) { return Go(name).GetComponent<Text>().text; }
    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }
    protected static void Run(float seconds) { Engine.Run(seconds); }
    protected static void Until(Func<bool> condition, float seconds = 60) { Assert.True(Engine.RunUntil(condition, seconds), "timed out"); }

    /// <summary>The main menu, reached from the splash scene offline.</summary>
    protected void MainMenu(bool withNick = true)
    {
        if (withNick) PlayerPrefs.SetString("PlayerNickName", "Tester");
        Application.internetReachability = NetworkReachability.NotReachable;
        Engine.LoadNow(0);
        Until(() => Scene == Host.Scenes.MainMenu, 10);
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Frame();
    }

    /// <summary>The table, reached through the settings and the play button: match at a difficulty, or free play.</summary>
    protected NewBBCrapsControllerMultiplayer Table(string difficulty = "EASY", bool freePlay = false)
    {
        MainMenu();
        Do("click ButtonSettings");
        // Clicks each difficulty toggle whose state differs from the wanted one: for HARD, an EASY
        // that is on and HARD itself.
        foreach (string d in new[] { "EASY", "NORMAL", "HARD", "INSANE" })
            if (Go("ToggleGameDifficulty_" + d).GetComponent<Toggle>().isOn != (d == difficulty)) Do("click ToggleGameDifficulty_" + d);
        if (freePlay) Do("click ToggleGameNormal");
        Do("click ButtonSettingsExit");
        Do("click ButtonPlay");
        Run(3.2f);
        Assert.Equal(Host.Scenes.Table, Scene);
        return UnityEngine.Object.FindObjectOfType<NewBBCrapsControllerMultiplayer>();
    }

    protected static void Bet(string spot, int chip = 100)
    {
        if (Go("CrapsUIPanel") == null) Do("click ButtonHideShow");
        Do("click ButtonBet_" + chip);
        Do("tap " + spot);
    }

    /// <summary>Rolls the given faces with the fake-number controls, and runs until the roll is settled.</summary>
    protected static void Roll(int die1, int die2)
    {
        if (!Go("ToggleWantFakeNumber").GetComponent<Toggle>().isOn) Do("click ToggleWantFakeNumber");
        // Indices are faces minus one: Roll(3, 4) selects 2 and 3.
        Do("select Dropdown_1 " + (die1 - 1));
        Do("select Dropdown_2 " + (die2 - 1));
        RollDice();
    }

    protected static void RollDice()
    {
        Do("click ButtonLaunchDice");
        Settle();
    }

    /// <summary>Runs until the roll under way is settled and its chips have moved.</summary>
    protected static void Settle()
    {
        // Settled when the launch button is back and the message no longer starts with Good or
        // Please Wait.
        Until(() => Go("ButtonLaunchDice") != null && !Text("TextRouletteMessage").StartsWith("Good") && !Text("TextRouletteMessage").StartsWith("Please Wait"));
        Run(1.2f);
    }

    protected static GameObject[] Chips(string tag = "betChip") { return GameObject.FindGameObjectsWithTag(tag); }
    protected static GameObject Chip(string namePart) { return Chips().FirstOrDefault(c => c.name.Contains(namePart)); }
}
