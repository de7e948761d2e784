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
    Room m_room;
    public static int s_players = 1;

    /// <summary>
    /// The game commands a player sends to its room; the server relays them with the sender's uid.
    /// </summary>
    static readonly Dictionary<Command.Type, Type> s_relayed = new Dictionary<Command.Type, Type>
    {
        { Command.Type.GameMove, typeof(proGameMove) }, { Command.Type.GameIsFire, typeof(proGameIsFire) },
        { Command.Type.GameIsMelee, typeof(proGameIsMelee) }, { Command.Type.GameIsMeleeOnce, typeof(proGameIsMeleeOnce) },
        { Command.Type.GameIsShoot, typeof(proGameIsShoot) }, { Command.Type.GameIsShootOnce, typeof(proGameIsShootOnce) },
        { Command.Type.GameIsAiming, typeof(proGameIsAiming) }, { Command.Type.GameUseItem, typeof(proGameUseItem) },
        { Command.Type.GameGetItem, typeof(proGameGetItem) }, { Command.Type.GameDropItem, typeof(proGameDropItem) },
        { Command.Type.GameChangeItem, typeof(proGameUseItem) }, { Command.Type.GameSelectEmoji, typeof(proGameSelectEmoji) },
        { Command.Type.GameResurge, typeof(proGameResurge) }, { Command.Type.GameAddMp, typeof(proGameAddMp) },
        { Command.Type.Property, typeof(proProperty) },
    };

    /// <summary>
    /// A match: who plays, and each fighter's hp, shield and fate.
    /// </summary>
    public class Room
    {
        public List<GameServer> members = new List<GameServer>();
        public Dictionary<string, Fighter> fighters = new Dictionary<string, Fighter>();
        public bool started;
        public int alive;
        public DateTime spreadAt;
    }

    public class Fighter
    {
        public int hp = 100, hpMax = 100, def, defMax = 100, kills, rank;
    }

    static Room s_waiting;
    const int StartCountdown = 3, SpreadSeconds = 60;

    public static WebSocketServer Start(string url)
    {
        Uri address = new Uri(url);
        WebSocketServer server = new WebSocketServer("ws://" + address.Authority);
        server.AddWebSocketService<GameServer>(address.AbsolutePath);
        // A busy client may answer the sweep's ping late; its session stays.
        server.KeepClean = false;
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
            case Command.Type.Search:
                Search();
                break;
            case Command.Type.TellServerToEnterGame:
                Reply(cmd, new proTellServerToEnterGame { Uid = a.uid, nextSpreadTime = m_room == null ? 0 : Math.Max(0, (int)(m_room.spreadAt - DateTime.Now).TotalSeconds) });
                break;
            case Command.Type.UpdateHp:
            case Command.Type.UpdateDef:
                Fighter me = MyFighter();
                if (me == null || me.hp <= 0)
                {
                    Refuse(7);
                    break;
                }
                int value = Read<proUpdateHp>(payload).Value;
                if (cmd == Command.Type.UpdateHp)
                    me.hp = Math.Max(0, Math.Min(me.hpMax, me.hp + value));
                else
                    me.def = Math.Max(0, Math.Min(me.defMax, me.def + value));
                Broadcast(Record(cmd, new proUpdateHp { Value = value, Hp = me.hp, Def = me.def, Uid = a.uid }));
                break;
            case Command.Type.GameAddHp:
                AddHp(Read<proGameAddHp>(payload));
                break;
            case Command.Type.GetBattleStatis:
                BattleStatis();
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
                Type type;
                if (m_room == null || !m_room.started || !s_relayed.TryGetValue(cmd, out type))
                {
                    Console.WriteLine("game server: no answer for " + cmd);
                    break;
                }
                object pro = Serializer.Deserialize(type, new MemoryStream(payload));
                type.GetProperty("Uid").SetValue(pro, a.uid);
                MemoryStream relayed = new MemoryStream();
                Serializer.Serialize(relayed, pro);
                Broadcast(RawRecord(cmd, relayed.ToArray()));
                break;
        }
    }

    /// <summary>
    /// Puts the player in the room that is filling; once enough players wait, the countdown and
    /// then the start go to all of them.
    /// </summary>
    void Search()
    {
        Leave();
        if (s_waiting == null)
            s_waiting = new Room();
        m_room = s_waiting;
        m_room.members.Add(this);
        Reply(Command.Type.Search, new proSearch { Uid = m_account.uid });
        Broadcast(Record(Command.Type.ListPlayers, new proListPlayers
        {
            Max = s_players,
            atLeastPlayerCount = s_players,
            allPlayers = m_room.members.Select(m => new proListPlayers.PlayerInfo { Uid = m.m_account.uid, userName = m.m_account.userName, curAvatar = m.m_account.curAvatar }).ToList(),
        }));
        if (m_room.members.Count < s_players)
            return;
        Room room = s_waiting;
        s_waiting = null;
        Broadcast(Record(Command.Type.CountdownGameStart, new proCountdownGameStart { Time = StartCountdown }));
        System.Threading.Tasks.Task.Delay(StartCountdown * 1000).ContinueWith(t =>
        {
            lock (s_lock)
            {
                StartMatch(room);
            }
        });
    }

    static void StartMatch(Room room)
    {
        room.started = true;
        room.alive = room.members.Count;
        room.spreadAt = DateTime.Now.AddSeconds(SpreadSeconds);
        proStart start = new proStart { Scene = "Battle", Mode = (int)Defined.GameMode.Survival, safeRange = 50, playerInfos = new List<proStart.PlayerStartInfo>() };
        for (int i = 0; i < room.members.Count; i++)
        {
            Fighter f = new Fighter();
            room.fighters[room.members[i].m_account.uid] = f;
            double angle = 2 * Math.PI * i / room.members.Count;
            start.playerInfos.Add(new proStart.PlayerStartInfo
            {
                Uid = room.members[i].m_account.uid,
                X = (float)(5 * Math.Cos(angle)),
                Z = (float)(5 * Math.Sin(angle)),
                Hp = f.hp, hpMax = f.hpMax, Def = f.def, defMax = f.defMax,
            });
        }
        byte[] frame = Frame(Record(Command.Type.Start, start));
        foreach (GameServer member in room.members)
            member.Send(frame);
    }

    Fighter MyFighter()
    {
        Fighter f = null;
        if (m_room != null && m_room.started)
            m_room.fighters.TryGetValue(m_account.uid, out f);
        return f;
    }

    /// <summary>
    /// Damage takes the shield first; the hp change goes to the room, and a fighter at 0 dies with
    /// the alive count told.
    /// </summary>
    void AddHp(proGameAddHp request)
    {
        Fighter target;
        if (m_room == null || !m_room.started || !m_room.fighters.TryGetValue(request.targetId ?? "", out target) || target.hp <= 0)
            return;
        int value = request.Value;
        if (value < 0 && target.def > 0)
        {
            int absorbed = Math.Min(target.def, -value);
            target.def -= absorbed;
            value += absorbed;
            Broadcast(Record(Command.Type.UpdateDef, new proUpdateHp { Value = -absorbed, Hp = target.hp, Def = target.def, Uid = request.targetId }));
        }
        value = Math.Max(-target.hp, Math.Min(target.hpMax - target.hp, value));
        target.hp += value;
        Broadcast(Record(Command.Type.GameAddHp, new proGameAddHp { targetId = request.targetId, Value = value, hurtType = request.hurtType, killerId = request.killerId, itemType = request.itemType, Uid = m_account.uid }));
        if (target.hp > 0)
            return;
        target.rank = m_room.alive;
        m_room.alive--;
        Fighter killer;
        if (request.hurtType == (int)Defined.HurtType.Killed && m_room.fighters.TryGetValue(request.killerId ?? "", out killer))
        {
            killer.kills++;
            s_accounts[request.killerId].kills++;
        }
        if (m_room.alive == 1)
        {
            string winner = m_room.fighters.First(f => f.Value.hp > 0).Key;
            m_room.fighters[winner].rank = 1;
            s_accounts[winner].wins++;
        }
        Broadcast(Record(Command.Type.GameDeadInfo, new proGameDeadInfo { targetId = request.targetId, deadType = request.hurtType, killerId = request.killerId, itemType = request.itemType, Alive = m_room.alive }));
    }

    /// <summary>
    /// The match's result for the player: rank and kills, and the gold and crystal they earn
    /// within the daily limits.
    /// </summary>
    void BattleStatis()
    {
        Fighter me = MyFighter();
        if (me == null || me.rank == 0)
        {
            Refuse(8);
            return;
        }
        Account a = m_account;
        int gold = Math.Min(MaxDailyGold - a.dailyGetGold, me.kills * 50 + (m_room.fighters.Count - me.rank + 1) * 20);
        int crystal = Math.Min(MaxDailyCrystal - a.dailyGetChicken, me.rank == 1 ? 2 : 0);
        a.gold += gold;
        a.dailyGetGold += gold;
        a.crystal += crystal;
        a.dailyGetChicken += crystal;
        Reply(Command.Type.GetBattleStatis, new proGetBattleStatis
        {
            Rank = me.rank, Kill = me.kills, Gold = a.gold, Chicken = a.crystal,
            dailyGetGold = a.dailyGetGold, maxDailyGetGold = MaxDailyGold, dailyGetChicken = a.dailyGetChicken, maxDailyGetChicken = MaxDailyCrystal, Uid = a.uid,
        });
        Leave();
    }

    void Leave()
    {
        if (m_room != null)
            m_room.members.Remove(this);
        m_room = null;
    }

    protected override void OnClose(CloseEventArgs e)
    {
        lock (s_lock)
        {
            Leave();
        }
    }

    void Broadcast(byte[] record)
    {
        byte[] frame = Frame(record);
        foreach (GameServer member in m_room.members.ToArray())
            member.Send(frame);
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
        return RawRecord(cmd, payload.ToArray());
    }

    static byte[] RawRecord(Command.Type cmd, byte[] payload)
    {
        MemoryStream record = new MemoryStream();
        record.Write(BitConverter.GetBytes(payload.Length + 2), 0, 4);
        record.Write(BitConverter.GetBytes((short)cmd), 0, 2);
        record.Write(payload, 0, payload.Length);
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
