/*
 * Declares Command.Type, a nested enumeration that gives a fixed integer to each named request or
 * event, from matchmaking and rooms through flags, avatars and purchases to in-game actions. The
 * values run 1 through 72 without gaps, and TestZip sits apart at 100.
 */
namespace OMH2
{
    public class Command
    {
        /// <summary>
        /// Because the enum is named Type, the bare name Type inside Command means this enum rather
        /// than System.Type, and code outside writes Command.Type.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// Every value is assigned explicitly, so reordering or inserting members leaves the
            /// existing numbers unchanged, while editing a number changes which member any integer
            /// cast to this enum maps to.
            /// </summary>
            Search             = 1,
            Operate            = 2,
            Leave              = 3,
            LeaveGame          = 4,
            EndSearch          = 5,
            Heartbeat          = 6,
            OccupyEnter        = 7,
            OccupyExit         = 8,
            GetCustomDefaultConfig = 9,
            GameMode           = 10,
            CreateRoom         = 11,
            JoinRoom           = 12,
            GetRoomList        = 13,
            BeginPickupFlag    = 14,
            BeginPutbackFlag   = 15,
            PickupFlag         = 16,
            PutdownFlag        = 17,
            PutbackFlag        = 18,
            TakeFlagToBase     = 19,
            SelectHero         = 20,
            EnterFreeGame      = 21,
            CreateItem         = 22,
            PlayerDead         = 23,
            BoxBreak           = 24,
            Property           = 25,
            GetAvatarInfos     = 26,
            BuyAvatar          = 27,
            SelectAvatar       = 28,
            Login              = 29,
            SetUserName        = 30,
            GetBattleStatis    = 31,
            GetIAPInfos        = 32,
            VerifyIAP          = 33,
            AdAward            = 34,
            GetPlayerInfos     = 35,
            GetLeaderboard     = 36,
            ListPlayers        = 37,
            CountdownGameStart = 38,
            Start              = 39,
            Supply             = 40,
            Bombing            = 41,
            Spread             = 42,
            GameMove           = 43,
            GameIsFire         = 44,
            GameAddHp          = 45,
            GameAddMp          = 46,
            GameResurge        = 47,
            GameIsMelee        = 48,
            GameIsShoot        = 49,
            GameIsShootOnce    = 50,
            GameIsMeleeOnce    = 51,
            GameIsAiming       = 52,
            GameUseItem        = 53,
            GameGetItem        = 54,
            GameDropItem       = 55,
            GameSelectEmoji    = 56,
            GameDeadInfo       = 57,
            Hit                = 58,
            EnterRadite        = 59,
            ExitRadite         = 60,
            EnterPoision       = 61,
            ExitPoision        = 62,
            UpdateHp           = 63,
            UpdateDef          = 64,
            BombingDamage      = 65,
            TellServerToBattleStart = 66,
            TellServerToEnterGame   = 67,
            Reconnection       = 68,
            Error              = 69,
            GameChangeItem     = 70,
            DailyAward         = 71,
            GameWinner         = 72,

            /// <summary>
            /// The values 73 to 99 are unused; casting an int in that gap to Command.Type yields an
            /// unnamed value rather than an error, so a switch over this enum needs a default case
            /// to catch it.
            /// </summary>
            TestZip = 100,
        };
    }
}
