using System.Collections.Generic;

/// <summary>
/// The state of this run, as the server's replies set it: the match's config and players, the
/// shop's products, the last battle's result and the zone countdown.
/// </summary>
public class DataState
{
    public class CustomConfig
    {
        public Defined.GameMode gameMode;
        /// <summary>
        /// In Flag mode, whether a hit interrupts picking up.
        /// </summary>
        public bool interruptPickUp;
    }

    public class BattleStatistic
    {
        public int rank;
        public int kill;
    }

    /// <summary>
    /// The frame number of the server's last frame.
    /// </summary>
    public short serverFrameNum;
    public CustomConfig customConfig = new CustomConfig();
    /// <summary>
    /// The most players a match holds.
    /// </summary>
    public int playerNumMax;
    /// <summary>
    /// The players waiting in the match's lobby, as ListPlayers sends them.
    /// </summary>
    public List<OMH2.proListPlayers.PlayerInfo> lobbyPlayers = new List<OMH2.proListPlayers.PlayerInfo>();
    /// <summary>
    /// The coin packs, one entry per pack in each list: the product id, its price for billing, its
    /// price text and its gold.
    /// </summary>
    public List<string> productIdList = new List<string>();
    public List<float> productPriceList = new List<float>();
    public List<string> productIdMoneyList = new List<string>();
    public List<string> productGoldList = new List<string>();
    public BattleStatistic battleStatistic = new BattleStatistic();
    /// <summary>
    /// Seconds until the zone next shrinks; the battle HUD counts it down.
    /// </summary>
    public int survivalNextSpreadTime;
    public OMH2.proGetLeaderboard leaderboard;
    public OMH2.proStart startInfo;

    public void RemoveAllLobbyPlayer()
    {
        lobbyPlayers.Clear();
    }
}
