/*
 * Runs the engine from a console. Options set the data folder and language, the scenes are
 * registered and UIGameLogin is loaded. The main thread then steps frames while a reader thread
 * feeds typed lines through a blocking queue. Each line goes to Commands.Execute with Run, so a
 * command can step frames itself. Then 0.3 s more runs and Commands.Show's result is printed.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: registers the scenes, loads UIGameLogin, runs frames and takes typed commands.
/// Options: --data DIR (the device's folder: PlayerPrefs and device id), --lang zh|en.
/// </summary>
public static class Program
{
    const float FrameTime = 1f / 30;

    public static int Main(string[] args)
    {
        // Options are read in pairs, so a last option with no value is ignored, and any --lang
        // value not starting with zh gives English.
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--data")
                Application.persistentDataPath = Path.GetFullPath(args[i + 1]);
            else if (args[i] == "--lang")
                Application.systemLanguage = args[i + 1].StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
        }
        UnityEngine.Debug.writer = Console.Error;
        Setup();
        SceneManager.LoadScene("UIGameLogin");

        BlockingCollection<string> lines = new BlockingCollection<string>();
        // The reader is a background thread, so a blocked ReadLine does not keep the process
        // alive; CompleteAdding at end of input lets the loop stop.
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
                lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Run(0.5f);
        Console.WriteLine(Commands.Show());
        while (!Application.isQuitting)
        {
            // Waits at most 33 ms, which is FrameTime in whole milliseconds; if no line comes and
            // input is still open, one frame runs.
            if (lines.TryTake(out string line, (int)(FrameTime * 1000)))
            {
                Console.WriteLine("> " + line);
                string answer = Commands.Execute(line, Run);
                if (answer != null)
                    Console.WriteLine(answer);
                if (Application.isQuitting)
                    break;
                Run(0.3f);
                Console.WriteLine(Commands.Show());
            }
            else if (lines.IsCompleted)
                break;
            else
                EngineLoop.Frame(FrameTime);
        }
        return 0;
    }

    /// <summary>
    /// What the project's build settings and Assets/Resources give Unity.
    /// </summary>
    public static void Setup()
    {
        Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
        SceneManager.Register("UIGameLogin", LoginScene.Load);
        SceneManager.Register("Battle", BattleScene.Load);
        BattleScene.Prefabs();
    }

    /// <summary>
    /// Runs frames in real time for the given seconds.
    /// </summary>
    static void Run(float seconds)
    {
        Stopwatch clock = Stopwatch.StartNew();
        for (int i = 0; i < Math.Max(1, (int)(seconds / FrameTime)); i++)
        {
            EngineLoop.Frame(FrameTime);
            // ahead is when frame i+1 is due minus the time spent so far; when running late there
            // is no sleep, and frames run back to back.
            int ahead = (int)((i + 1) * FrameTime * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0)
                Thread.Sleep(ahead);
        }
    }
}
