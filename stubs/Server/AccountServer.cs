// Stand-in for the account server: the Login and friends messages of the account socket, answered
// from the users, friendships and invitation tokens it keeps in memory. Frames are binary JSON
// encrypted with XXTEA and the key of the client's settings, as SyrolorWebSocket sends them.
using System;
using System.Collections.Generic;
using System.Net;
using LitJson;
using syrolor.account;
using WebSocketSharp;
using WebSocketSharp.Server;

public class AccountServer : OpeningBehavior
{
    private class User
    {
        public string id;
        public AccountServer connection; // null while offline
        public SortedSet<string> friends = new SortedSet<string>();
    }

    private class Invitation
    {
        public User from;
        public string tag;
    }

    private static readonly object s_lock = new object();
    private static readonly Dictionary<string, User> s_users = new Dictionary<string, User>();
    private static readonly Dictionary<string, Invitation> s_invitations = new Dictionary<string, Invitation>();
    private static string s_key;
    private static string s_inviteUrl;

    private User m_user; // who logged in on this connection

    /// <summary>
    /// Listens at the url (ws://127.0.0.1:port/path) for frames encrypted with the key.
    /// </summary>
    public static void Start(string url, string key)
    {
        Uri uri = new Uri(url);
        s_key = key;
        s_inviteUrl = "http://" + uri.Authority + "/invite?token=";
        WebSocketServer server = new WebSocketServer(IPAddress.Parse(uri.Host), uri.Port);
        server.AddWebSocketService<AccountServer>(uri.AbsolutePath);
        // A busy client may answer the sweep's ping late; its session stays.
        server.KeepClean = false;
        server.Start();
    }

    protected override void OnMessage(MessageEventArgs e)
    {
        JsonData request = JsonMapper.ToObject(XXTEA.Decrypt(e.RawData, s_key));
        lock (s_lock)
        {
            Answer(request);
        }
    }

    protected override void OnClose(CloseEventArgs e)
    {
        lock (s_lock)
        {
            LogOut();
        }
    }

    private void Login(string userId)
    {
        JsonData login = Message(ModuleId.Login, MessageType.Login);
        login["success"] = userId.Length > 0 ? 1 : 0;
        if (userId.Length > 0)
        {
            User user;
            if (!s_users.TryGetValue(userId, out user))
            {
                user = new User { id = userId };
                s_users[userId] = user;
            }
            if (m_user != user)
            {
                LogOut();
            }
            m_user = user;
            user.connection = this;
        }
        Tell(this, login);
        if (userId.Length > 0)
        {
            TellFriends(m_user);
        }
    }

    /// <summary>
    /// The user of this connection goes offline, and its friends are told.
    /// </summary>
    private void LogOut()
    {
        if (m_user != null && m_user.connection == this)
        {
            m_user.connection = null;
            TellFriends(m_user);
        }
    }

    private void Answer(JsonData request)
    {
        MessageType msgType = (MessageType)WebSocketUtils.getJsonInt(request, "msgType");
        if (ModuleId.Login.Equals(WebSocketUtils.getJsonString(request, "moduleId")))
        {
            Login(WebSocketUtils.getJsonString(request, "userId"));
            return;
        }
        if (m_user == null)
        {
            return; // the friends messages need a user logged in on this connection
        }

        JsonData answer = Message(ModuleId.InventFriends, msgType);
        if (msgType == MessageType.GetFriendsLists)
        {
            JsonData friends = new JsonData();
            friends.SetJsonType(JsonType.Array);
            foreach (string id in m_user.friends)
            {
                JsonData friend = new JsonData();
                friend["userId"] = id;
                friend["online"] = Online(s_users[id]);
                friends.Add(friend);
            }
            answer["friends"] = friends;
        }
        else if (msgType == MessageType.InventFriends)
        {
            string token = Guid.NewGuid().ToString("N");
            s_invitations[token] = new Invitation { from = m_user, tag = WebSocketUtils.getJsonString(request, "tag") };
            answer["success"] = 1;
            answer["url"] = s_inviteUrl + token;
        }
        else if (msgType == MessageType.AcceptInvent)
        {
            Invitation invitation = TakeInvitation(request);
            if (invitation == null || invitation.from == m_user)
            {
                Fail(answer, ErrorCode.InventFail);
            }
            else if (m_user.friends.Contains(invitation.from.id))
            {
                Fail(answer, ErrorCode.AlreadyFriends);
            }
            else
            {
                User from = invitation.from;
                m_user.friends.Add(from.id);
                from.friends.Add(m_user.id);
                answer["success"] = 1;
                answer["userId"] = from.id;
                answer["online"] = Online(from);
                answer["tag"] = invitation.tag;
                Tell(from.connection, Change(m_user));
            }
        }
        else if (msgType == MessageType.RefuseInvent)
        {
            if (TakeInvitation(request) == null)
            {
                Fail(answer, ErrorCode.InventFail);
            }
            else
            {
                answer["success"] = 1;
            }
        }
        else if (msgType == MessageType.SendMessageToFriends)
        {
            string to = WebSocketUtils.getJsonString(request, "to");
            if (!m_user.friends.Contains(to))
            {
                Fail(answer, ErrorCode.NotFriends);
            }
            else if (s_users[to].connection == null)
            {
                Fail(answer, ErrorCode.FriendsOffline);
            }
            else
            {
                JsonData message = Message(ModuleId.InventFriends, MessageType.ReceiveMessageFromFriends);
                message["sender"] = m_user.id;
                message["content"] = WebSocketUtils.getJsonString(request, "content");
                message["time"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                Tell(s_users[to].connection, message);
                answer["success"] = 1;
            }
        }
        else if (msgType == MessageType.DeleteFriends)
        {
            string userId = WebSocketUtils.getJsonString(request, "userId");
            if (!m_user.friends.Remove(userId))
            {
                Fail(answer, ErrorCode.NotFriends);
            }
            else
            {
                s_users[userId].friends.Remove(m_user.id);
                answer["success"] = 1;
                answer["userId"] = userId;
            }
        }
        else
        {
            return; // no such friends message
        }
        Tell(this, answer);
    }

    private static Invitation TakeInvitation(JsonData request)
    {
        Invitation invitation;
        string token = WebSocketUtils.getJsonString(request, "token");
        if (s_invitations.TryGetValue(token, out invitation))
        {
            s_invitations.Remove(token);
        }
        return invitation;
    }

    private static JsonData Message(string moduleId, MessageType msgType)
    {
        JsonData message = new JsonData();
        message["moduleId"] = moduleId;
        message["msgType"] = (int)msgType;
        return message;
    }

    private static void Fail(JsonData answer, ErrorCode error)
    {
        answer["success"] = 0;
        answer["error"] = (int)error;
    }

    private static int Online(User user)
    {
        return user.connection != null ? 1 : 0;
    }

    /// <summary>
    /// ChangeFriendsInfo: the user's online state.
    /// </summary>
    private static JsonData Change(User user)
    {
        JsonData change = Message(ModuleId.InventFriends, MessageType.ChangeFriendsInfo);
        change["userId"] = user.id;
        change["online"] = Online(user);
        return change;
    }

    private static void TellFriends(User user)
    {
        foreach (string id in user.friends)
        {
            Tell(s_users[id].connection, Change(user));
        }
    }

    /// <summary>
    /// Sends to a connection; nothing when the user it stands for is offline.
    /// </summary>
    private static void Tell(AccountServer connection, JsonData message)
    {
        if (connection != null)
        {
            connection.Send(XXTEA.Encrypt(message.ToJson(), s_key));
        }
    }
}
