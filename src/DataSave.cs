using System.Collections.Generic;

/// <summary>
/// The account as the game server last sent it: the login sets uid, requests read it through
/// GetUUID(); the replies set the rest.
/// </summary>
public class DataSave
{
    /// <summary>
    /// One avatar's price in the skin shop; a discount below 1 scales the gold price.
    /// </summary>
    public class SellInfo
    {
        public int costGold;
        public int costChicken;
        public float discount;
    }

    public string uid = string.Empty;
    public string userName = string.Empty;
    public int Money;
    /// <summary>
    /// The second currency, "chicken" in the protocol.
    /// </summary>
    public int Crystal;
    /// <summary>
    /// The index of the current avatar in Avatar.json.
    /// </summary>
    public int CurAvatar;
    /// <summary>
    /// Seconds before the ad reward can be taken again; the shop's ad row counts it down.
    /// </summary>
    public float AdTime;
    /// <summary>
    /// The ad reward's gold, as the shop's ad row shows it.
    /// </summary>
    public string AdGold = string.Empty;
    /// <summary>
    /// Daily awards left; the main menu shows the award button while it is above zero.
    /// </summary>
    public int dailyCollectAward;
    public int dailyGetGold;
    public int maxDailyGetGold;
    public int dailyGetChicken;
    public int maxDailyGetChicken;
    /// <summary>
    /// Prices and ownership by avatar index, as GetAvatarInfos answers them.
    /// </summary>
    public List<SellInfo> sellInfos = new List<SellInfo>();
    public bool[] isHaves = new bool[0];

    public string GetUUID()
    {
        return uid;
    }

    public SellInfo GetSellInfo(int index)
    {
        return sellInfos[index];
    }

    /// <summary>
    /// Whether the account owns the avatar; an index past the list is not owned.
    /// </summary>
    public bool AvatarInfo(int index)
    {
        return index < isHaves.Length && isHaves[index];
    }
}
