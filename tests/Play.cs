using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start's scenes frame by frame and plays them as a player would.
/// </summary>
public static class Play
{
    public static void Load(string scene = "UIGameLogin")
    {
        EngineLoop.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests");
        Program.Setup();
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    public static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Frame(1f / 30);
    }

    public static void Seconds(float seconds)
    {
        Frames((int)(seconds * 30));
    }

    /// <summary>
    /// A typed command; it must be taken as it is.
    /// </summary>
    public static void Do(string line)
    {
        Assert.Null(Commands.Execute(line, Seconds));
        Frames(2);
    }

    public static bool Shown(string name)
    {
        return Commands.Find(name) != null;
    }
}
