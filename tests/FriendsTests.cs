/*
 * Runs the account server's friend features end to end with two users. One is the process's
 * InventEventHandler, whose callbacks all feed a single queue as text lines; the other is a Peer
 * speaking the socket protocol directly. Wait takes lines until one starts with the expected
 * callback name, discarding the others, and throws once no line arrives for five seconds; Peer
 * matches answers by msgType on its own inbox in the same way. The handler and queue are static,
 * so the tests share them and each logs in first.
 */
using System;
using System.Collections.Concurrent;
using LitJson;
using syrolor.account;
using WebSocketSharp;
using Xunit;

/// <summary>
/// The friends API through InventEventHandler against the stand-in account server. The handler's
/// socket is one per process, so a second user is a raw client (Peer).
/// </summary>
public class FriendsTests
{
    static readonly InventEventHandler s_handler;
    /// <summary>
    /// Each line begins with the callback's name, which Wait matches on.
    /// </summary>
    static readonly BlockingCollection<string> s_seen = new BlockingCollection<string>();

    /// <summary>
    /// Once per run: the servers, and the handler with every callback queued.
    /// </summary>
    static FriendsTests()
    {
        Play.StartServers();
        s_handler = new InventEventHandler();
        s_handler.Callback_Login += success => s_seen.Add("Login " + success);
        s_handler.Callback_GetFriedsLists += friends => s_seen.Add("GetFriedsLists " + friends);
        s_handler.Callback_InventFriends += url => s_seen.Add("InventFriends " + url);
        s_handler.Callback_ChangeFriendsInfo += (userId, online) => s_seen.Add("ChangeFriendsInfo " + userId + " " + online);
        s_handler.Callback_ReciveMessageFromFriends += (sender, content, time) => s_seen.Add("ReciveMessageFromFriends " + sender + " " + content);
        s_handler.Callback_ReciveFromServer += data => s_seen.Add("ReciveFromServer " + data);
    }

    static string Key
    {
        get { return TAConfig.Instance.server_account_key; }
    }

    static InventEventHandler Login(string userId)
    {
        string line;
        // Lines left over from earlier tests are drained so they are not taken as answers.
        while (s_seen.TryTake(out line))
        {
        }
        s_handler.Login(userId);
        Assert.Equal("Login 1", Wait("Login"));
        return s_handler;
    }

    /// <summary>
    /// The next callback starting with the text.
    /// </summary>
    static string Wait(string start)
    {
        string line;
        while (s_seen.TryTake(out line, 5000))
            if (line.StartsWith(start))
                return line;
        throw new TimeoutException(start);
    }

    /// <summary>
    /// A second user on a raw socket: XXTEA-encrypted JSON, as the account server reads it.
    /// </summary>
    class Peer : IDisposable
    {
        readonly WebSocket m_socket = new WebSocket(TAConfig.Instance.account_socket);
        readonly BlockingCollection<JsonData> m_inbox = new BlockingCollection<JsonData>();

        public Peer(string userId)
        {
            // Every message is decrypted with the account key before JSON parsing and waits in the
            // inbox until Next takes it.
            m_socket.OnMessage += (sender, e) => m_inbox.Add(JsonMapper.ToObject(XXTEA.Decrypt(e.RawData, Key)));
            m_socket.Connect();
            Assert.Equal(1, (int)Send(MessageType.Login, "userId", userId)["success"]);
        }

        /// <summary>
        /// Sends the fields (name, value, ...) and waits for the answer.
        /// </summary>
        public JsonData Send(MessageType msgType, params string[] fields)
        {
            JsonData request = new JsonData();
            // Login goes to the login module; every other type goes to the friends module.
            request["moduleId"] = msgType == MessageType.Login ? ModuleId.Login : ModuleId.InventFriends;
            request["msgType"] = (int)msgType;
            // Fields come as name/value pairs, and a trailing name without a value is ignored.
            for (int i = 0; i + 1 < fields.Length; i += 2)
                request[fields[i]] = fields[i + 1];
            m_socket.Send(XXTEA.Encrypt(request.ToJson(), Key));
            return Next(msgType);
        }

        public JsonData Next(MessageType msgType)
        {
            JsonData message;
            while (m_inbox.TryTake(out message, 5000))
                if ((int)message["msgType"] == (int)msgType)
                    return message;
            throw new TimeoutException(msgType.ToString());
        }

        public void Dispose()
        {
            m_socket.Close();
        }
    }

    [Fact]
    public void XxteaRoundTripsAndTheServerAnswersWithTheKey()
    {
        string text = "Hello World! 你好，中国！";
        // A fixed key and text pin the cipher's output, compared as Base64; the loop covers inputs
        // of one byte, four bytes, JSON and multibyte characters.
        Assert.Equal("QncB1C0rHQoZ1eRiPM4dsZtRi9pNrp7sqvX76cFXvrrIHXL6", Convert.ToBase64String(XXTEA.Encrypt(text, "1234567890")));
        foreach (string data in new[] { "a", "abcd", "{\"a\":12}", text })
            Assert.Equal(data, XXTEA.Decrypt(XXTEA.Encrypt(data, Key), Key));
        // Decrypting with a different key must not give the text back.
        Assert.NotEqual(text, XXTEA.Decrypt(XXTEA.Encrypt(text, Key), "another key"));
    }

    [Fact]
    public void FriendsInviteAcceptTalkLeaveAndDelete()
    {
        InventEventHandler handler = Login("ann");
        using (Peer ben = new Peer("ben"))
        {
            handler.SendInventFriends();
            string url = Wait("InventFriends");
            // The token is the part of the invite URL after "token="; the peer accepts with it,
            // and the answer names the inviter as online.
            JsonData accepted = ben.Send(MessageType.AcceptInvent, "token", url.Substring(url.IndexOf("token=") + 6));
            Assert.Equal("{\"moduleId\":\"105\",\"msgType\":4,\"success\":1,\"userId\":\"ann\",\"online\":1,\"tag\":\"test\"}", accepted.ToJson());
            Assert.Equal("ChangeFriendsInfo ben 1", Wait("ChangeFriendsInfo"));
            handler.GetFriendsList();
            Assert.Equal("GetFriedsLists [{\"userId\":\"ben\",\"online\":1}]", Wait("GetFriedsLists"));

            // The message time is checked as Unix milliseconds no more than five seconds after the
            // send.
            long before = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            handler.SendMessageToFriends("ben", "hi");
            JsonData received = ben.Next(MessageType.ReceiveMessageFromFriends);
            Assert.Equal("ann hi", received["sender"] + " " + received["content"]);
            Assert.InRange(WebSocketUtils.getJsonLong(received, "time"), before, before + 5000);
            Assert.Equal(1, (int)ben.Send(MessageType.SendMessageToFriends, "to", "ann", "content", "yo")["success"]);
            Assert.Equal("ReciveMessageFromFriends ben yo", Wait("ReciveMessageFromFriends"));
        }
        // Leaving the using block closes the peer's socket, and the handler then hears that friend
        // go offline.
        Assert.Equal("ChangeFriendsInfo ben 0", Wait("ChangeFriendsInfo"));
        handler.DeleteFriends("ben");
        handler.GetFriendsList();
        Assert.Equal("GetFriedsLists []", Wait("GetFriedsLists"));
    }

    [Fact]
    public void MessageToANonFriendAndABadTokenAreRefused()
    {
        InventEventHandler handler = Login("ann");
        handler.isDebug = true;
        handler.SendMessageToFriends("nobody", "hi");
        // With isDebug set, replies are awaited through Callback_ReciveFromServer, and this
        // refusal carries success 0 and the NotFriends error.
        Assert.Equal("ReciveFromServer {\"moduleId\":\"105\",\"msgType\":7,\"success\":0,\"error\":" + (int)ErrorCode.NotFriends + "}", Wait("ReciveFromServer"));
        handler.AcceptInvent("bad");
        Assert.Contains("\"error\":" + (int)ErrorCode.InventFail, Wait("ReciveFromServer"));
        // isDebug is cleared because the handler is shared with the other tests.
        handler.isDebug = false;
    }
}
