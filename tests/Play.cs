using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the start's scenes frame by frame and plays them as a player would.
/// </summary>
public static class Play
{
    /// <summary>
    /// The scene on a new device (its own data folder, so its own account), in the language.
    /// </summary>
    public static void Load(string scene = "UIGameLogin", LocalizationT.GameLanguages language = LocalizationT.GameLanguages.GameLanguages_eng, bool newDevice = true)
    {
        // A new game socket for each test, as at the game's start. The old one closes first: its
        // messages would otherwise make a new manager on the socket's thread while the world resets.
        FieldInfo socket = typeof(WebSocketInstance).GetField("m_instance", BindingFlags.NonPublic | BindingFlags.Static);
        ((WebSocketInstance)socket.GetValue(null))?.Close();
        socket.SetValue(null, null);
        EngineLoop.Reset();
        LocalizationT.Instance.Init(language);
        UIMenuState.m_islogin = false;
        UIAfficeMenu.type = 0;
        if (newDevice)
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", System.Guid.NewGuid().ToString("N"));
        Program.Setup();
        SceneManager.LoadScene(scene);
        Frames(2);
    }

    static bool s_servers;

    /// <summary>
    /// The stand-in servers, started once for the whole run.
    /// </summary>
    public static void StartServers()
    {
        if (!s_servers)
            Servers.Start(1);
        s_servers = true;
    }

    public static void Frames(int count = 1)
    {
        for (int i = 0; i < count; i++)
            EngineLoop.Frame(1f / 30);
    }

    /// <summary>
    /// Runs frames in real time until the condition holds; false after the timeout.
    /// </summary>
    public static bool Until(System.Func<bool> condition, float timeout = 10f)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > timeout)
                return false;
            Frames();
            System.Threading.Thread.Sleep(10);
        }
        return true;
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

    /// <summary>
    /// From the loading bar through the guest login English starts by itself and a new nickname
    /// to the main menu.
    /// </summary>
    public static void LoginAsGuest(string name = "Ann")
    {
        StartServers();
        Load();
        Assert.True(Until(() => Shown("InputName_Menu")), Commands.Show());
        Do("type NameField " + name);
        Do("click InputName_Menu/Button_Ok");
        Assert.True(Until(() => Shown("Main_Menu")));
    }

    public static string Text(string name)
    {
        return Commands.Find(name).GetComponent<UnityEngine.UI.Text>().text;
    }

    public static bool Shown(string name)
    {
        return Commands.Find(name) != null;
    }
}
