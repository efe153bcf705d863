using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game from the Intro scene in a fresh world, as the example does, with its own PlayerPrefs.
public abstract class Game : IDisposable
{
    /// <summary>
    /// Console output is captured so billing and service lines can be asserted.
    /// </summary>
    protected readonly StringWriter console = new StringWriter();
    /// <summary>
    /// Each game gets its own folder, so saved prefs and cloud files never carry over to the next
    /// one.
    /// </summary>
    readonly string m_dir = Path.Combine(Path.GetTempPath(), "pz-tests-" + Guid.NewGuid().ToString("N"));

    protected Game()
    {
        Directory.CreateDirectory(m_dir);
        Console.SetOut(console);
        PlayerPrefs.path = Path.Combine(m_dir, "PlayerPrefs.txt");
        VoxelBusters.NativePlugins.CloudServices.path = Path.Combine(m_dir, "Cloud.txt");
        // Every billing request answers unpaid.
        VoxelBusters.NativePlugins.Billing.testPurchaseSucceeds = false;
        NewRun();
    }

    // The app starts again: a new world and clock, the intro loads again; what the game kept stays.
    protected static void NewRun()
    {
        Player.Reset();
        Player.frameTime = 0.1f;
        // Clearing the flag makes the intro load again, as on a real start.
        typeof(PSceneIntro).GetField("g_IsLoaded", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        // Remaining times are measured from this new start.
        typeof(PRemainTime).GetField("g_startDate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, DateTime.Now);
    }

    // The intro loaded, then Start: the world map.
    protected void StartMap()
    {
        Host.Start();
        Do("wait 3", "click UI Root (2D)/Intro OnClickStart", "wait 2");
    }

    // a coupon number sent from the options' coupon popup: its rewards are mailed
    protected void Coupon(string number)
    {
        const string POP = "PWorldMapUIManager/Popup (";
        Do("open " + POP + "App Option)", "click " + POP + "App Option)/Button (Coupon)", "type " + POP + "Input Hungry Coupon)/Input " + number,
            "click " + POP + "Input Hungry Coupon)/Button (OK)");
    }

    protected void Do(params string[] lines)
    {
        foreach (string line in lines) Host.Do(line);
    }

    // long waits in 1 s frames
    protected static void Wait(int seconds)
    {
        Player.frameTime = 1f;
        // The finally puts 0.1 s frames back even if the wait throws.
        try { Host.Do("wait " + seconds); }
        finally { Player.frameTime = 0.1f; }
        Player.Frame();
    }

    protected static T Inst<T>() where T : GSingletonMono<T>
    {
        return GSingletonMono<T>.Inst;
    }

    protected static string Text(string path)
    {
        return GameObject.Find(path).GetComponent<UILabel>().text;
    }

    protected static bool Active(string path)
    {
        GameObject go = GameObject.Find(path);
        // A missing object counts as inactive.
        return null != go && go.activeInHierarchy;
    }

    public void Dispose()
    {
        Player.Reset();
        // Output goes back to stdout so later writes do not reach the captured writer.
        Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });
        // A file still held open may block the delete, and that is ignored.
        try { Directory.Delete(m_dir, true); } catch (IOException) { }
    }
}
