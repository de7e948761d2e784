using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using LitJson;
using syrolor.account;

/// <summary>
/// Drives InventEventHandler against the account server (start the servers first). The account
/// socket is one per process, so one process is one user: alice logs in and invites, then starts
/// this program again as bob with the invitation's token. Bob accepts, they exchange a message and
/// bob leaves; alice sees him go offline, deletes him and sends him a message, which is refused.
/// </summary>
public static class FriendsExample
{
    static string s_user;
    static readonly BlockingCollection<string> s_seen = new BlockingCollection<string>();

    /// <summary>
    /// No arguments: alice. USER TOKEN: that user, accepting the invitation.
    /// </summary>
    public static int Main(string[] args)
    {
        s_user = args.Length > 0 ? args[0] : "alice";
        UnityEngine.Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
        UnityEngine.Debug.writer = Console.Error;
        InventEventHandler handler = new InventEventHandler();
        handler.Callback_Login += success => Seen("Login success " + success);
        handler.Callback_GetFriedsLists += friends => Seen("GetFriedsLists " + friends);
        handler.Callback_InventFriends += url => Seen("InventFriends " + url);
        handler.Callback_ChangeFriendsInfo += (userId, online) => Seen("ChangeFriendsInfo " + userId + " online " + online);
        handler.Callback_ReciveMessageFromFriends += (sender, content, time) => Seen("ReciveMessageFromFriends " + sender + ": " + content + " (time " + time + ")");
        handler.Callback_ReciveFromServer += data => Seen("ReciveFromServer " + data);
        try
        {
            if (args.Length > 1)
                Invited(handler, args[1]);
            else
                Inviter(handler);
        }
        catch (Exception e)
        {
            Console.WriteLine("[" + s_user + "] " + e.Message + " (are the servers running? dotnet run --project stubs/Server)");
            return 1;
        }
        return 0;
    }

    static void Inviter(InventEventHandler handler)
    {
        Call("Login");
        handler.Login(s_user);
        Wait("Login");
        Call("GetFriendsList");
        handler.GetFriendsList();
        Wait("GetFriedsLists");
        Call("SendInventFriends");
        handler.SendInventFriends();
        string url = Wait("InventFriends");
        Process invited = Start("bob", url.Substring(url.IndexOf("token=") + 6));
        Wait("ChangeFriendsInfo bob online 1");
        Call("GetFriendsList");
        handler.GetFriendsList();
        Wait("GetFriedsLists");
        Call("SendMessageToFriends bob");
        handler.SendMessageToFriends("bob", "hello bob");
        Wait("ReciveMessageFromFriends bob");
        Wait("ChangeFriendsInfo bob online 0");
        invited.WaitForExit();

        // The answers that have no callback are seen raw.
        handler.isDebug = true;
        Call("DeleteFriends bob");
        handler.DeleteFriends("bob");
        Wait("ReciveFromServer");
        Call("SendMessageToFriends bob, no longer a friend");
        handler.SendMessageToFriends("bob", "still there?");
        string answer = Wait("ReciveFromServer").Substring("ReciveFromServer ".Length);
        Console.WriteLine("[" + s_user + "] refused: " + (ErrorCode)WebSocketUtils.getJsonInt(JsonMapper.ToObject(answer), "error"));
    }

    static void Invited(InventEventHandler handler, string token)
    {
        Call("Login");
        handler.Login(s_user);
        Wait("Login");
        handler.isDebug = true;
        Call("AcceptInvent " + token);
        handler.AcceptInvent(token);
        string accepted = Wait("ReciveFromServer").Substring("ReciveFromServer ".Length);
        handler.isDebug = false;
        string inviter = WebSocketUtils.getJsonString(JsonMapper.ToObject(accepted), "userId");
        Call("GetFriendsList");
        handler.GetFriendsList();
        Wait("GetFriedsLists");
        Wait("ReciveMessageFromFriends " + inviter);
        handler.isDebug = true;
        Call("SendMessageToFriends " + inviter);
        handler.SendMessageToFriends(inviter, "hi " + inviter + ", bye");
        Wait("ReciveFromServer");
        Console.WriteLine("[" + s_user + "] leaves");
    }

    /// <summary>
    /// This program again as the given user.
    /// </summary>
    static Process Start(string user, string token)
    {
        ProcessStartInfo start = new ProcessStartInfo(Environment.ProcessPath);
        if (Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet")
            start.ArgumentList.Add(typeof(FriendsExample).Assembly.Location);
        start.ArgumentList.Add(user);
        start.ArgumentList.Add(token);
        return Process.Start(start);
    }

    static void Call(string what)
    {
        Console.WriteLine("[" + s_user + "] > " + what);
    }

    /// <summary>
    /// A callback, on the socket's thread.
    /// </summary>
    static void Seen(string line)
    {
        Console.WriteLine("[" + s_user + "] " + line);
        s_seen.Add(line);
    }

    /// <summary>
    /// The next callback starting with the text; other callbacks before it are passed over.
    /// </summary>
    static string Wait(string start)
    {
        string line;
        while (s_seen.TryTake(out line, 10000))
        {
            if (line.StartsWith(start))
                return line;
        }
        throw new TimeoutException("no " + start + " within 10 s");
    }
}
