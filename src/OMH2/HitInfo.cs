namespace OMH2
{
    /// <summary>
    /// What one blow carries: its damage, the seconds between two blows, whether it is a shot and
    /// the item that dealt it (reported to the server as the killer's item).
    /// </summary>
    public class HitInfo
    {
        public float damage;
        public float frequency;
        public bool isShoot;
        public Defined.ItemType itemType = Defined.ItemType.Weapon;

        public HitInfo()
        {
        }

        public HitInfo(HitInfo other)
        {
            damage = other.damage;
            frequency = other.frequency;
            isShoot = other.isShoot;
            itemType = other.itemType;
        }
    }

    /// <summary>
    /// How a character last got hurt, kept from the hp messages for its death announcement.
    /// </summary>
    public class DeadInfo
    {
        public Defined.HurtType deadType = Defined.HurtType.Others;
        public string killerID = string.Empty;
        public Defined.ItemType itemType;
    }
}
