// Stand-in for the game's servers: one program serving the game socket, the account socket and the
// notices, at the addresses of the client's settings (Resources/TAConfig).
using System;
using System.IO;
using System.Threading;

public static class Servers
{
    /// <summary>
    /// Options: --players N, how many players a match waits for (1 by default).
    /// </summary>
    public static int Main(string[] args)
    {
        int players = 1;
        for (int i = 0; i + 1 < args.Length; i += 2)
            if (args[i] == "--players")
                players = int.Parse(args[i + 1]);
        Start(players);
        Console.WriteLine("servers ready: " + TAConfig.Instance.game_socket + " " + TAConfig.Instance.account_socket + " " + TAConfig.Instance.notice_url);
        // Runs until standard input closes or the process is stopped.
        while (Console.ReadLine() != null)
        {
        }
        Thread.Sleep(Timeout.Infinite);
        return 0;
    }

    /// <summary>
    /// Starts every server; the tests call it too.
    /// </summary>
    public static void Start(int players)
    {
        UnityEngine.Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
        GameServer.s_players = players;
        AccountServer.Start(TAConfig.Instance.account_socket, TAConfig.Instance.server_account_key);
        GameServer.Start(TAConfig.Instance.game_socket);
        NoticeServer.Start(TAConfig.Instance.notice_url, Path.Combine(AppContext.BaseDirectory, "notices.json"));
    }
}
