namespace Defined
{
    /// <summary>
    /// Item and weapon types; the values travel over the wire and key Item.json and Weapon.json.
    /// The order is a rule: every item comes before Weapon and every weapon after it
    /// (GameItemManager.CreateItem picks the weapon table by type >= Weapon), and the melee weapons
    /// are exactly those from Weapon to RocketLauncher and from MeleeWeaponBegin to MeleeWeaponEnd
    /// (GameItem.isMeleeWeapon).
    /// </summary>
    public enum ItemType
    {
        BloodBag,
        Armor,
        Bandage,
        RepairKits,
        Clip,
        Telescope,
        SpeedShoes,
        Excitant,
        Cheat,
        Silencer,
        Dummy,
        Box,
        HealPoint,

        Weapon,
        Sword,
        WoodStick,
        IronStick,
        RocketLauncher,

        Pistol,
        AutomaticRifle,
        Shotgun,
        Sniper,
        GrenadeLauncher,
        MicroSubmachineGun,

        MeleeWeaponBegin,
        CanJiaoJi,
        JinGuBang,
        GuangJian,
        RanSeQiang,
        MaoQiang,
        GangTieShouTao,
        HunDouLuo,
        NuNiaoPao,
        MeleeWeaponEnd
    }

    /// <summary>
    /// The match's mode, as the server's config and Start message send it.
    /// </summary>
    public enum GameMode
    {
        Survival,
        Flag
    }

    /// <summary>
    /// What took hp away; sent with hp changes and deaths. Killed carries the killer and the item.
    /// </summary>
    public enum HurtType
    {
        Killed,
        Bombing,
        CutDown,
        Poison,
        Radiation,
        Item,
        Others
    }

    public enum DialogType
    {
        GameFailed,
        PlayerCount3,
        PlayerCount8
    }

    /// <summary>
    /// Avatars with a bonus; the value is the avatar's index in Avatar.json, whose row holds the
    /// bonus.
    /// </summary>
    public enum AvatarType
    {
        whiteBeard = 1,
        screwBrain = 2
    }

    public enum BuffType
    {
        Heal,
        GuardRange,
        SlowDown,
        MeleeDamage,
        Cheat,
        Silenser
    }

    /// <summary>
    /// How a ranged weapon aims: Normal fires straight along the aim, Snipe aims a long line,
    /// AreaFiring aims at a point, SectorFiring covers a sector.
    /// </summary>
    public enum WeaponOperationType
    {
        Normal,
        Snipe,
        AreaFiring,
        SectorFiring
    }

    /// <summary>
    /// What a skill or attack aims at, and so which indicator shows.
    /// </summary>
    public enum TargetType
    {
        None,
        Self,
        SelfArea,
        Opponent,
        MateSingle,
        RectBetweenSelfAndTarget,
        DrectionRect,
        DrectionSector,
        TargetArea
    }

    /// <summary>
    /// The side a character's animation faces: to the right (FlipX mirrors it), away from the
    /// camera, towards it, or at 45 degrees between.
    /// </summary>
    public enum ANIM_DIR
    {
        RIGHT,
        BACK,
        BACK45,
        FRONT,
        FRONT45
    }
}
