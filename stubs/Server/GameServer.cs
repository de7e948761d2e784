// Stand-in for the game server: one WebSocket session a client. Requests are
// [int32 length][int16 command][protobuf payload]; answers are frames of a status byte, a frame
// number and such records. Every answer comes from the request and the state kept here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using OMH2;
using ProtoBuf;
using WebSocketSharp;
using WebSocketSharp.Server;

public class GameServer : OpeningBehavior
{
    static readonly object s_lock = new object();
    static short s_frame = 0;
    static Dictionary<string, Account> s_accounts = new Dictionary<string, Account>();
    static AvatarPrice[] s_prices = LitJson.JsonMapper.ToObject<AvatarPrice[]>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "avatars.json")));
    const int StartGold = 1000, StartCrystal = 10, DailyAwards = 3, DailyAwardGold = 300, AdGold = 50;
    const int MaxDailyGold = 2000, MaxDailyCrystal = 20;

    /// <summary>
    /// The server's price of one skin; the list follows the avatar table's order.
    /// </summary>
    public class AvatarPrice
    {
        public int costGold;
        public int costChicken;
        public double discount;
    }

    /// <summary>
    /// What the server keeps of a player, by uid.
    /// </summary>
    public class Account
    {
        public string uid;
        public string userName = "";
        public int gold = StartGold;
        public int crystal = StartCrystal;
        public int curAvatar;
        public bool[] owned;
        public int dailyCollectAward = DailyAwards;
        public int dailyGetGold;
        public int dailyGetChicken;
        public int kills;
        public int wins;
    }

    /// <summary>
    /// The coin packs offered by the store.
    /// </summary>
    static readonly proLogin.IapInfos[] s_packs =
    {
        new proLogin.IapInfos { Id = "coins.small", Price = 0.99f, Gold = 600, Description = "$0.99" },
        new proLogin.IapInfos { Id = "coins.bag", Price = 4.99f, Gold = 3300, Description = "$4.99" },
        new proLogin.IapInfos { Id = "coins.chest", Price = 9.99f, Gold = 7000, Description = "$9.99" },
    };

    Account m_account;

    public static WebSocketServer Start(string url)
    {
        Uri address = new Uri(url);
        WebSocketServer server = new WebSocketServer("ws://" + address.Authority);
        server.AddWebSocketService<GameServer>(address.AbsolutePath);
        server.Start();
        return server;
    }

    protected override void OnMessage(MessageEventArgs e)
    {
        byte[] data = e.RawData;
        int index = 0;
        while (index + 6 <= data.Length)
        {
            int length = BitConverter.ToInt32(data, index);
            Command.Type cmd = (Command.Type)BitConverter.ToInt16(data, index + 4);
            byte[] payload = new byte[length - 2];
            Array.Copy(data, index + 6, payload, 0, payload.Length);
            lock (s_lock)
            {
                Answer(cmd, payload);
            }
            index += length + 4;
        }
    }

    void Answer(Command.Type cmd, byte[] payload)
    {
        switch (cmd)
        {
            case Command.Type.Heartbeat:
                Reply(cmd, new proHeartbeat { Uid = Read<proHeartbeat>(payload).Uid });
                break;
            case Command.Type.Login:
                Login(Read<proLogin>(payload));
                break;
            default:
                if (m_account == null)
                {
                    Refuse(1);
                    break;
                }
                AnswerAccount(cmd, payload);
                break;
        }
    }

    void Login(proLogin request)
    {
        if (string.IsNullOrEmpty(request.Uid))
        {
            Refuse(1);
            return;
        }
        if (!s_accounts.TryGetValue(request.Uid, out m_account))
        {
            m_account = new Account { uid = request.Uid, owned = s_prices.Select(p => p.costGold == 0 && p.costChicken == 0).ToArray() };
            s_accounts[request.Uid] = m_account;
        }
        Reply(Command.Type.Login, new proLogin
        {
            Uid = m_account.uid,
            userName = m_account.userName,
            curAvatar = m_account.curAvatar,
            isHaves = m_account.owned,
            Gold = m_account.gold,
            Chicken = m_account.crystal,
            ADAwardGold = AdGold,
            dailyGetGold = m_account.dailyGetGold,
            maxDailyGetGold = MaxDailyGold,
            dailyGetChicken = m_account.dailyGetChicken,
            maxDailyGetChicken = MaxDailyCrystal,
            dailyCollectAward = m_account.dailyCollectAward,
            iapInfos = s_packs.ToList(),
        });
    }

    /// <summary>
    /// The requests of a logged-in player; what the account cannot do is refused.
    /// </summary>
    void AnswerAccount(Command.Type cmd, byte[] payload)
    {
        Account a = m_account;
        switch (cmd)
        {
            case Command.Type.SetUserName:
                string name = (Read<proSetUserName>(payload).userName ?? "").Trim();
                if (name == "")
                {
                    Refuse(2);
                    break;
                }
                a.userName = name;
                Reply(cmd, new proSetUserName { userName = a.userName, Uid = a.uid });
                break;
            case Command.Type.GetAvatarInfos:
                Reply(cmd, new proGetAvatarInfos
                {
                    avatarSellInfos = s_prices.Select(p => new proGetAvatarInfos.AvatarSellInfos { costGold = p.costGold, costChicken = p.costChicken, Discount = (float)p.discount }).ToList(),
                    isHaves = a.owned,
                    curAvatar = a.curAvatar,
                    Gold = a.gold,
                    Chicken = a.crystal,
                    Uid = a.uid,
                });
                break;
            case Command.Type.SelectAvatar:
                int select = Read<proSelectAvatar>(payload).curAvatar;
                if (select < 0 || select >= a.owned.Length || !a.owned[select])
                {
                    Refuse(3);
                    break;
                }
                a.curAvatar = select;
                Reply(cmd, new proSelectAvatar { curAvatar = a.curAvatar, Uid = a.uid });
                break;
            case Command.Type.BuyAvatar:
                int buy = Read<proBuyAvatar>(payload).curAvatar;
                if (buy < 0 || buy >= a.owned.Length || a.owned[buy])
                {
                    Refuse(3);
                    break;
                }
                int gold = Convert.ToInt32(s_prices[buy].costGold * Math.Min(1, s_prices[buy].discount));
                if (a.gold < gold || a.crystal < s_prices[buy].costChicken)
                {
                    Refuse(4);
                    break;
                }
                a.gold -= gold;
                a.crystal -= s_prices[buy].costChicken;
                a.owned[buy] = true;
                Reply(cmd, new proBuyAvatar { curAvatar = a.curAvatar, isHaves = a.owned, Gold = a.gold, Chicken = a.crystal, Uid = a.uid });
                break;
            case Command.Type.DailyAward:
                if (a.dailyCollectAward <= 0)
                {
                    Refuse(5);
                    break;
                }
                a.dailyCollectAward--;
                a.gold += DailyAwardGold;
                Reply(cmd, new proDailyAward { getGold = DailyAwardGold, Gold = a.gold, Chicken = a.crystal, dailyCollectAward = a.dailyCollectAward });
                break;
            case Command.Type.VerifyIAP:
                // The stand-in store's receipts name the product bought.
                string receipt = Read<proVerifyIAP>(payload).verifyText ?? "";
                proLogin.IapInfos pack = s_packs.FirstOrDefault(p => "receipt:" + p.Id == receipt);
                if (pack == null)
                {
                    Refuse(6);
                    break;
                }
                a.gold += pack.Gold;
                Reply(cmd, new proVerifyIAP { getGold = pack.Gold, Gold = a.gold, Chicken = a.crystal, Uid = a.uid });
                break;
            case Command.Type.GetLeaderboard:
                List<Account> ranked = s_accounts.Values.OrderByDescending(x => x.wins).ThenByDescending(x => x.kills).ToList();
                Reply(cmd, new proGetLeaderboard
                {
                    myRank = ranked.IndexOf(a) + 1,
                    myScore = a.wins,
                    myKills = a.kills,
                    myWinTimes = a.wins,
                    Leaderboards = ranked.Take(10).Select(x => new proGetLeaderboard.LeaderboardInfo { userId = x.uid, userName = x.userName, Score = x.wins }).ToList(),
                    Uid = a.uid,
                });
                break;
            default:
                Console.WriteLine("game server: no answer for " + cmd);
                break;
        }
    }

    static T Read<T>(byte[] payload)
    {
        return Serializer.Deserialize<T>(new MemoryStream(payload));
    }

    void Reply<T>(Command.Type cmd, T pro)
    {
        Send(Frame(Record(cmd, pro)));
    }

    /// <summary>
    /// A frame whose status byte is the error, with no records.
    /// </summary>
    void Refuse(byte error)
    {
        Send(new byte[] { error, 0, 0 });
    }

    public static byte[] Record<T>(Command.Type cmd, T pro)
    {
        MemoryStream payload = new MemoryStream();
        Serializer.Serialize(payload, pro);
        MemoryStream record = new MemoryStream();
        record.Write(BitConverter.GetBytes((int)payload.Length + 2), 0, 4);
        record.Write(BitConverter.GetBytes((short)cmd), 0, 2);
        payload.WriteTo(record);
        return record.ToArray();
    }

    /// <summary>
    /// Status 0, the next frame number, then the records.
    /// </summary>
    public static byte[] Frame(params byte[][] records)
    {
        MemoryStream frame = new MemoryStream();
        frame.WriteByte(0);
        s_frame = (short)((s_frame + 1) & short.MaxValue);
        frame.Write(BitConverter.GetBytes(s_frame), 0, 2);
        foreach (byte[] record in records)
            frame.Write(record, 0, record.Length);
        return frame.ToArray();
    }
}
