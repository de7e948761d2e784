/*
 * Checks the configuration tables against the code that reads them. Each item type must have one
 * row on the correct side of the Weapon marker. GameItem's melee flag must match the ranged list.
 * Every name and description key must exist in both language tables and use only the format
 * arguments its callers pass. The constructor points Resources.root at the Resources folder in the
 * build output before loading DataCenter.Conf.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DataConf;
using Defined;
using LitJson;
using Xunit;

public class DataTests
{
    /// <summary>
    /// The ranged weapons; every other weapon row is expected to be melee.
    /// </summary>
    static readonly ItemType[] Ranged =
    {
        ItemType.Pistol, ItemType.AutomaticRifle, ItemType.Shotgun, ItemType.Sniper, ItemType.GrenadeLauncher, ItemType.MicroSubmachineGun
    };
    /// <summary>
    /// Enum values that mark ranges and have no table row.
    /// </summary>
    static readonly ItemType[] Markers = { ItemType.Weapon, ItemType.MeleeWeaponBegin, ItemType.MeleeWeaponEnd };

    ConfData conf;

    public DataTests()
    {
        UnityEngine.Resources.root = Path.Combine(AppContext.BaseDirectory, "Resources");
        conf = DataCenter.Conf();
    }

    static Dictionary<string, string> Language(string name)
    {
        // Each row of data holds a key, then its text; Add throws on a repeated key, so a
        // duplicate in the file fails the test.
        JsonData data = JsonMapper.ToObject(File.ReadAllText(Path.Combine(UnityEngine.Resources.root, "Configs/Language", name + ".json")))["data"];
        Dictionary<string, string> texts = new Dictionary<string, string>();
        for (int i = 0; i < data.Count; i++)
            texts.Add((string)data[i][0], (string)data[i][1]);
        return texts;
    }

    [Fact]
    public void EveryItemTypeHasOneRowInTheTableItsSideOfWeaponPicks()
    {
        foreach (ItemType type in Enum.GetValues(typeof(ItemType)))
        {
            if (Markers.Contains(type))
                continue;
            // GameItemManager.CreateItem reads weapons from Weapon on, items below it.
            if (type >= ItemType.Weapon)
                Assert.Equal(type, conf.GetWeaponData((int)type).type);
            else
                Assert.Equal(type, conf.GetItemData((int)type).type);
        }
        // A count of distinct types equal to the row count means no type has two item rows.
        Assert.Equal(conf.GetItemsData().Count, conf.GetItemsData().Select(d => d.type).Distinct().Count());
        Assert.All(conf.GetItemsData(), d => Assert.True(d.type < ItemType.Weapon));
        Assert.All(conf.GetWeaponsData(), d => Assert.True(d.type > ItemType.Weapon && !Markers.Contains(d.type)));
    }

    [Fact]
    public void GameItemsMeleeRangesHoldExactlyTheMeleeWeapons()
    {
        foreach (WeaponData weapon in conf.GetWeaponsData())
            Assert.Equal(!Ranged.Contains(weapon.type), new OMH2.GameItem(0) { type = weapon.type }.isMeleeWeapon);
    }

    [Fact]
    public void EveryKeyOfTheTablesIsInBothLanguagesAndTakesOnlyTheArgumentsPassed()
    {
        // Avatar descriptions get the value; item descriptions the value and the duration.
        List<(string key, int args)> keys = new List<(string, int)>();
        for (int i = 0; i < conf.GetAvatarDataSize(); i++)
        {
            keys.Add((conf.GetAvatarData(i).name, 0));
            keys.Add((conf.GetAvatarData(i).description, 1));
        }
        keys.AddRange(conf.GetItemsData().SelectMany(d => new[] { (d.nameKey, 0), (d.description, 2) }));
        keys.AddRange(conf.GetWeaponsData().Select(d => (d.m_weaponNameKey, 0)));
        foreach (string language in new[] { "zhCN", "eng" })
        {
            Dictionary<string, string> texts = Language(language);
            foreach ((string key, int args) in keys)
            {
                Assert.True(texts.ContainsKey(key), language + " lacks " + key);
                // Every {n} must have n below the count of arguments passed: a key given no
                // arguments may have no placeholder, and an item description may use only {0} and
                // {1}.
                foreach (Match m in Regex.Matches(texts[key], @"\{(\d+)\}"))
                    Assert.True(int.Parse(m.Groups[1].Value) < args, language + " " + key);
            }
        }
    }
}
