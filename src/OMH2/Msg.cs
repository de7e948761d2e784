/*
 * Declares the protobuf-net message contracts: each ProtoContract class is encoded member by
 * member under its ProtoMember number, so those numbers, not property names or declaration order,
 * decide which bytes land in which property. Every top-level contract has an int Error and a
 * string Uid, but their numbers differ from class to class. Six contracts nest an item class that
 * travels as a repeated sub-message inside a List, and proGetCustomDefaultConfig embeds a whole
 * proBase. A Name on ProtoMember only renames the field in a generated schema; changing or reusing
 * a number makes earlier bytes decode into the wrong member.
 */
using ProtoBuf;

namespace OMH2
{
    /// <summary>
    /// Puts cmd at 1, error at 2 and uid at 3; proHeartbeat, proSearch, proLeave and proLeaveGame
    /// put error at 1, so their bytes decoded as proBase would surface the error code as Cmd.
    /// </summary>
    [ProtoContract()]
    public class proBase
    {
        [ProtoMember(1,  Name = @"cmd")]
        public int Cmd { get; set; }

        /// <summary>
        /// As with every int here, 0 is protobuf-net's implicit default and is not written, so a
        /// reader cannot tell an explicit 0 from an absent field.
        /// </summary>
        [ProtoMember(2,  Name = @"error")]
        public int Error { get; set; }

        /// <summary>
        /// protobuf-net compares a member against its DefaultValue to decide whether to write it,
        /// so a Uid equal to the declared default is left off the wire.
        /// </summary>
        [ProtoMember(3,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Uid { get; set; }
    } 

    /// <summary>
    /// Has the same two numbers and types as proSearch, proLeave and proLeaveGame, so bytes of any
    /// one decode cleanly as another; only the type chosen by the reader tells them apart.
    /// </summary>
    [ProtoContract()]
    public class proHeartbeat
    {
        [ProtoMember(1, Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(2, Name = @"uid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proSearch
    {
        [ProtoMember(1,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(2,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Uid { get; set; }
    }

    /// <summary>
    /// Fields 1 to 11 hold game-mode settings, 12 and 13 the usual error and uid, and 14 a nested
    /// proBase with its own cmd, error and uid.
    /// </summary>
    [ProtoContract()]
    public class proGetCustomDefaultConfig
    {
        /// <summary>
        /// A member without a Name keeps its property name in a generated schema; false here, like
        /// 0 in the numeric settings below, is the implicit default and is not written.
        /// </summary>
        [ProtoMember(1)]
        public bool showFPS { get; set; }

        [ProtoMember(2)]
        public bool showLatency { get; set; }

        [ProtoMember(3)]
        public int gameMode { get; set; }

        [ProtoMember(4)]
        public int playerNum { get; set; }

        /// <summary>
        /// The float settings are 32-bit protobuf floats, written as fixed four-byte fields when
        /// nonzero; the contract states no unit for them.
        /// </summary>
        [ProtoMember(5)]
        public float occupyTime { get; set; }

        [ProtoMember(6)]
        public bool needFlagInBase { get; set; }

        [ProtoMember(7)]
        public bool interruptPickUp { get; set; }

        [ProtoMember(8)]
        public float pickUpTime { get; set; }

        [ProtoMember(9)]
        public float flagBackTime { get; set; }

        [ProtoMember(10)]
        public float gameTime { get; set; }

        [ProtoMember(11)]
        public int scoreToWin { get; set; }

        /// <summary>
        /// This Error and the Uid below are separate from the error and uid carried inside Base, so
        /// a sender can set one pair without the other.
        /// </summary>
        [ProtoMember(12,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(13,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }

        /// <summary>
        /// Travels as a length-delimited sub-message; with no initializer, Base stays null after
        /// decoding if the sender did not include it.
        /// </summary>
        [ProtoMember(14,  Name = @"base")]
        public proBase Base { get; set; }
    }

    [ProtoContract()]
    public class proAdAward
    {
        /// <summary>
        /// getGold at 1 and Gold at 2 are separate fields, so setting one never fills the other.
        /// </summary>
        [ProtoMember(1)]
        public int getGold { get; set; }

        [ProtoMember(2, Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(3,  Name = @"chicken")]
        public int Chicken { get; set; }

        /// <summary>
        /// Declared long, so it can exceed int range; the same name is a long in proLogin,
        /// proGetPlayerInfos and proGetIAPInfos too, but at different numbers in each.
        /// </summary>
        [ProtoMember(4)]
        public long ADAwardCdTime { get; set; }

        [ProtoMember(5,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(6,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    /// <summary>
    /// Carries the widest set of fields here: name, avatar and ownership flags, both currencies,
    /// ad-award and daily counters, purchase listings, then error and uid, with deviceId and
    /// dailyCollectAward added at 15 and 16.
    /// </summary>
    [ProtoContract()]
    public class proLogin
    {
        [ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string userName { get; set; }

        [ProtoMember(2)]
        public int curAvatar { get; set; }

        /// <summary>
        /// IsPacked writes the whole bool array as one length-delimited block instead of one tagged
        /// entry per element, which shrinks long arrays.
        /// </summary>
        [ProtoMember(3,  Name = @"isHave", IsPacked = true)]
        public bool[] isHaves { get; set; }

        [ProtoMember(4, Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(5,  Name = @"chicken")]
        public int Chicken { get; set; }

        [ProtoMember(6)]
        public long ADAwardCdTime { get; set; }

        [ProtoMember(7)]
        public int ADAwardGold { get; set; }

        [ProtoMember(8)]
        public int dailyGetGold { get; set; }

        [ProtoMember(9)]
        public int maxDailyGetGold { get; set; }

        [ProtoMember(10)]
        public int dailyGetChicken { get; set; }

        [ProtoMember(11)]
        public int maxDailyGetChicken { get; set; }

        /// <summary>
        /// With no initializer, a message carrying no entries can leave this list null after
        /// decoding, so readers should check before iterating.
        /// </summary>
        [ProtoMember(12)]
        public System.Collections.Generic.List<proLogin.IapInfos> iapInfos { get; set; }

        [ProtoMember(13,  Name = @"error")]
        public int Error { get; set; }
        
        [ProtoMember(14,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
        
        /// <summary>
        /// Its number follows error and uid although it is a later field; only the number matters,
        /// so new members must take numbers not yet used in this class.
        /// </summary>
        [ProtoMember(15)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string deviceId { get; set; }
        
        [ProtoMember(16)]
        public int dailyCollectAward { get; set; }
        
        /// <summary>
        /// Same numbers and types as proGetIAPInfos.IAPInfos, so an entry encoded as one decodes
        /// unchanged as the other.
        /// </summary>
        [ProtoContract()]
        public class IapInfos
        {
            [ProtoMember(1, Name = @"id")]
            [global::System.ComponentModel.DefaultValue("")]
            public string Id { get; set; }

            [ProtoMember(2,  Name = @"price")]
            public float Price { get; set; }

            [ProtoMember(3,  Name = @"gold")]
            public int Gold { get; set; }

            [ProtoMember(4,  Name = @"description")]
            [global::System.ComponentModel.DefaultValue("")]
            public string Description { get; set; }
        }

    }

    [ProtoContract()]
    public class proJoin
    {
        /// <summary>
        /// Unlike most contracts here, uid is field 2 and error comes last at 5.
        /// </summary>
        [ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string roomId { get; set; }

        [ProtoMember(2,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValue("")]
        public string Uid { get; set; }

        [ProtoMember(3)]
        [global::System.ComponentModel.DefaultValue("")]
        public string userName { get; set; }

        [ProtoMember(4)]
        public int curAvatar { get; set; }

        [ProtoMember(5,  Name = @"error")]
        public int Error { get; set; }
    }

    [ProtoContract()]
    public class proListPlayers
    {
        [ProtoMember(1,  Name = @"max")]
        public int Max { get; set; }

        /// <summary>
        /// Each player is a nested PlayerInfo; Max at 1 and atLeastPlayerCount at 5 are plain ints
        /// sent alongside the list.
        /// </summary>
        [ProtoMember(2)]
        public System.Collections.Generic.List<proListPlayers.PlayerInfo> allPlayers { get; set; }

        [ProtoMember(3,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(4,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }

        [ProtoMember(5)]
        public int atLeastPlayerCount { get; set; }

        /// <summary>
        /// Holds uid, userName and curAvatar, the same values proJoin carries, but at 1 to 3 rather
        /// than 2 to 4, so proJoin bytes do not line up with this layout.
        /// </summary>
        [ProtoContract()]
        public class PlayerInfo
        {
            [ProtoMember(1, Name = @"uid")]
            [global::System.ComponentModel.DefaultValue("")]
            public string Uid { get; set; }

            [ProtoMember(2)]
            [global::System.ComponentModel.DefaultValue("")]
            public string userName { get; set; }

            [ProtoMember(3)]
            public int curAvatar { get; set; }
        }

    }

    /// <summary>
    /// Holds the same currency and daily counters as proLogin but renumbered 1 to 7, so moving
    /// values between the two means copying member by member.
    /// </summary>
    [ProtoContract()]
    public class proGetPlayerInfos
    {
        [ProtoMember(1,  Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(2,  Name = @"chicken")]
        public int Chicken { get; set; }

        [ProtoMember(3)]
        public long ADAwardCdTime { get; set; }

        [ProtoMember(4)]
        public int dailyGetGold { get; set; }

        [ProtoMember(5)]
        public int maxDailyGetGold { get; set; }

        [ProtoMember(6)]
        public int dailyGetChicken { get; set; }

        [ProtoMember(7)]
        public int maxDailyGetChicken { get; set; }

        [ProtoMember(8,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(9,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proLeave
    {
        [ProtoMember(1,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(2,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proLeaveGame
    {
        [ProtoMember(1,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(2,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    /// <summary>
    /// targetId and killerId are independent string fields; nothing in the contract requires them
    /// to differ or to match any Uid.
    /// </summary>
    [ProtoContract()]
    public class proPlayerDead
    {
        [ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string targetId { get; set; }

        [ProtoMember(2)]
        [global::System.ComponentModel.DefaultValue("")]
        public string killerId { get; set; }

        [ProtoMember(3,  Name = @"alive")]
        public int Alive { get; set; }

        [ProtoMember(4,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(5,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proBoxBreak
    {
        /// <summary>
        /// X and Z are floats at 1 and 2, the same numbers and types proProperty uses for its X and
        /// Z.
        /// </summary>
        [ProtoMember(1,  Name = @"x")]
        public float X { get; set; }

        [ProtoMember(2,  Name = @"z")]
        public float Z { get; set; }

        /// <summary>
        /// The Name is itemList while the property is itemLists; only the schema name differs, and
        /// the binary encoding uses field 3 either way.
        /// </summary>
        [ProtoMember(3,  Name = @"itemList")]
        public System.Collections.Generic.List<proBoxBreak.ItemInfo> itemLists { get; set; }

        [ProtoMember(4,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(5,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }

        /// <summary>
        /// Each item carries its own X and Z, separate from the box's position in the outer
        /// message.
        /// </summary>
        [ProtoContract()]
        public class ItemInfo
        {
            [ProtoMember(1,  Name = @"type")]
            public int Type { get; set; }

            [ProtoMember(2,  Name = @"id")]
            public int Id { get; set; }

            [ProtoMember(3,  Name = @"x")]
            public float X { get; set; }

            [ProtoMember(4, Name = @"z")]
            public float Z { get; set; }
        }

    }

    /// <summary>
    /// Three floats at 1 to 3 plus error and uid; a position or distance of exactly 0 is omitted on
    /// the wire and reads back as 0.
    /// </summary>
    [ProtoContract()]
    public class proProperty
    {
        [ProtoMember(1,  Name = @"x")]
        public float X { get; set; }

        [ProtoMember(2,  Name = @"z")]
        public float Z { get; set; }

        [ProtoMember(3,  Name = @"dis")]
        public float Dis { get; set; }

        [ProtoMember(4,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(5,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proGetAvatarInfos
    {
        /// <summary>
        /// avatarSellInfos and isHaves are independent repeated fields; the contract does not tie
        /// their lengths or indexes together.
        /// </summary>
        [ProtoMember(1)]
        public System.Collections.Generic.List<proGetAvatarInfos.AvatarSellInfos> avatarSellInfos { get; set; }

        [ProtoMember(2,  Name = @"isHave", IsPacked = true)]
        public bool[] isHaves { get; set; }

        [ProtoMember(3)]
        public int curAvatar { get; set; }

        [ProtoMember(4,  Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(5,  Name = @"chicken")]
        public int Chicken { get; set; }

        [ProtoMember(6,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(7,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }

        /// <summary>
        /// Two int costs at 1 and 2 are followed by four floats at 3 to 6; a zero cost is not
        /// written and decodes as 0.
        /// </summary>
        [ProtoContract()]
        public class AvatarSellInfos
        {
            [ProtoMember(1)]
            public int costGold { get; set; }

            [ProtoMember(2)]
            public int costChicken { get; set; }

            [ProtoMember(3,  Name = @"discount")]
            public float Discount { get; set; }

            [ProtoMember(4,  Name = @"value")]
            public float Value { get; set; }

            [ProtoMember(5,  Name = @"interval")]
            public float Interval { get; set; }

            [ProtoMember(6,  Name = @"duration")]
            public float Duration { get; set; }
        }

    }

    /// <summary>
    /// Holds curAvatar, isHaves, Gold and Chicken like proGetAvatarInfos, but curAvatar is 1 here
    /// instead of 3 and the currencies are 3 and 4 instead of 4 and 5.
    /// </summary>
    [ProtoContract()]
    public class proBuyAvatar
    {
        [ProtoMember(1)]
        public int curAvatar { get; set; }

        [ProtoMember(2,  Name = @"isHave", IsPacked = true)]
        public bool[] isHaves { get; set; }

        [ProtoMember(3,  Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(4,  Name = @"chicken")]
        public int Chicken { get; set; }

        [ProtoMember(5,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(6,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proSelectAvatar
    {
        [ProtoMember(1)]
        public int curAvatar { get; set; }

        [ProtoMember(2,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(3,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proSetUserName
    {
        [ProtoMember(1)]
        [global::System.ComponentModel.DefaultValue("")]
        public string userName { get; set; }

        [ProtoMember(2,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(3,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proGetBattleStatis
    {
        /// <summary>
        /// Rank and Kill occupy 1 and 2, pushing the currency and daily counters to 3 to 8, numbers
        /// that differ from proLogin and proGetPlayerInfos.
        /// </summary>
        [ProtoMember(1,  Name = @"rank")]
        public int Rank { get; set; }

        [ProtoMember(2,  Name = @"kill")]
        public int Kill { get; set; }

        [ProtoMember(3,  Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(4,  Name = @"chicken")]
        public int Chicken { get; set; }

        [ProtoMember(5)]
        public int dailyGetGold { get; set; }

        [ProtoMember(6)]
        public int maxDailyGetGold { get; set; }

        [ProtoMember(7)]
        public int dailyGetChicken { get; set; }

        [ProtoMember(8)]
        public int maxDailyGetChicken { get; set; }

        [ProtoMember(9,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(10,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proGetIAPInfos
    {
        /// <summary>
        /// Pairs the nested IAPInfos list with ADAwardCdTime at 2.
        /// </summary>
        [ProtoMember(1, Name = @"infos")]
        public System.Collections.Generic.List<proGetIAPInfos.IAPInfos> Infos { get; set; }

        [ProtoMember(2)]
        public long ADAwardCdTime { get; set; }

        [ProtoMember(3,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(4,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }

        [ProtoContract()]
        public class IAPInfos
        {
            [ProtoMember(1,  Name = @"id")]
            [global::System.ComponentModel.DefaultValue("")]
            public string Id { get; set; }

            [ProtoMember(2,  Name = @"price")]
            public float Price { get; set; }

            [ProtoMember(3,  Name = @"gold")]
            public int Gold { get; set; }

            [ProtoMember(4,  Name = @"description")]
            [global::System.ComponentModel.DefaultValue("")]
            public string Description { get; set; }
        }

    }

    [ProtoContract()]
    public class proVerifyIAP
    {
        /// <summary>
        /// Numbers 1 to 3 match proAdAward in name and type, but field 4 here is the string
        /// verifyText where proAdAward has the long ADAwardCdTime.
        /// </summary>
        [ProtoMember(1)]
        public int getGold { get; set; }

        [ProtoMember(2,  Name = @"gold")]
        public int Gold { get; set; }

        [ProtoMember(3,  Name = @"chicken")]
        public int Chicken { get; set; }

        [ProtoMember(4)]
        [global::System.ComponentModel.DefaultValue("")]
        public string verifyText { get; set; }

        [ProtoMember(5,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(6,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

    [ProtoContract()]
    public class proGetLeaderboard
    {
        /// <summary>
        /// myRank is a long, while the other personal stats and each entry's Score are ints.
        /// </summary>
        [ProtoMember(1)]
        public long myRank { get; set; }

        [ProtoMember(2)]
        public int myScore { get; set; }

        [ProtoMember(3)]
        public int myGameTimes { get; set; }

        [ProtoMember(4)]
        public int myKills { get; set; }

        [ProtoMember(5)]
        public int myWinTimes { get; set; }

        [ProtoMember(6,  Name = @"leaderboard")]
        public System.Collections.Generic.List<proGetLeaderboard.LeaderboardInfo> Leaderboards { get; set; }

        [ProtoMember(7,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(8,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }

        [ProtoContract()]
        public class LeaderboardInfo
        {
            /// <summary>
            /// Entries name the player userId rather than Uid; the outer message still has its own
            /// Uid at 8.
            /// </summary>
            [ProtoMember(1)]
            [global::System.ComponentModel.DefaultValue("")]
            public string userId { get; set; }

            [ProtoMember(2)]
            [global::System.ComponentModel.DefaultValue("")]
            public string userName { get; set; }

            [ProtoMember(3,  Name = @"score")]
            public int Score { get; set; }
        }

    }

    [ProtoContract()]
    public class proCountdownGameStart
    {
        /// <summary>
        /// Time is a plain int whose unit the contract does not state.
        /// </summary>
        [ProtoMember(1,  Name = @"time")]
        public int Time { get; set; }

        [ProtoMember(2,  Name = @"error")]
        public int Error { get; set; }

        [ProtoMember(3,  Name = @"uid")]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string Uid { get; set; }
    }

  
}
