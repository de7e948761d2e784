using System;
using System.Collections.Generic;
using Defined;
using LitJson;
using UnityEngine;

namespace DataConf
{
    /// <summary>
    /// The config tables in Resources/Configs, each a JSON array of rows: avatars and roles by
    /// index, items and weapons by their ItemType, animations by weapon and action.
    /// </summary>
    public class ConfData
    {
        private List<Conf_AvatarData> m_avatars;
        private List<ItemData> m_items;
        private List<WeaponData> m_weapons;
        private List<AnimationData> m_animations;
        private List<Conf_RoleData> m_roles;

        public ConfData()
        {
            // The tables name their enum values; LitJson reads an enum only from a number.
            JsonMapper.RegisterImporter<string, ItemType>(s => (ItemType)Enum.Parse(typeof(ItemType), s));
            JsonMapper.RegisterImporter<string, WeaponOperationType>(s => (WeaponOperationType)Enum.Parse(typeof(WeaponOperationType), s));

            m_avatars = Load<Conf_AvatarData>("Avatar");
            m_items = Load<ItemData>("Item");
            m_weapons = Load<WeaponData>("Weapon");
            m_animations = Load<AnimationData>("Animation");
            m_roles = Load<Conf_RoleData>("Role");
        }

        private static List<T> Load<T>(string name)
        {
            return JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>("Configs/" + name).text);
        }

        public Conf_AvatarData GetAvatarData(int index)
        {
            return m_avatars[index];
        }

        public int GetAvatarDataSize()
        {
            return m_avatars.Count;
        }

        /// <summary>
        /// The item of an ItemType value below Weapon; null for any other.
        /// </summary>
        public ItemData GetItemData(int type)
        {
            return m_items.Find(data => (int)data.type == type);
        }

        public List<ItemData> GetItemsData()
        {
            return m_items;
        }

        /// <summary>
        /// The weapon of an ItemType value from Weapon on; null for any other.
        /// </summary>
        public WeaponData GetWeaponData(int type)
        {
            return m_weapons.Find(data => (int)data.type == type);
        }

        public List<WeaponData> GetWeaponsData()
        {
            return m_weapons;
        }

        /// <summary>
        /// The animation a weapon ("fist" for bare hands) plays for an action; null if it has none.
        /// </summary>
        public AnimationData GetAnimationData(string weapon, string action)
        {
            return m_animations.Find(data => data.weapon == weapon && data.action == action);
        }

        public Conf_RoleData GetConfHeroData(int index)
        {
            return m_roles[index];
        }
    }

    /// <summary>
    /// One avatar (skin). name and description are language keys; description takes value, which
    /// is the avatar's bonus (a fraction shows as a percent). The skin shop fills costGold and
    /// costChicken from the account's prices.
    /// </summary>
    public class Conf_AvatarData
    {
        /// <summary>
        /// The Spine skin; empty for the default skin.
        /// </summary>
        public string skinName = string.Empty;
        public string iconFileName;
        public string name;
        public string description;
        public float value;
        public string costGold = string.Empty;
        public string costChicken = string.Empty;
    }

    /// <summary>
    /// One item. nameKey and description are language keys; description takes value (a fraction
    /// shows as a percent) and duration.
    /// </summary>
    public class ItemData
    {
        public ItemType type;
        public string nameKey;
        public string description;
        /// <summary>
        /// The item's prefab and its icon under UI/UIRes/Item.
        /// </summary>
        public string fileName;
        public float value;
        public float duration;
        /// <summary>
        /// Goes to GameItem.weight, which nothing reads yet; the table leaves it 0.
        /// </summary>
        public int weight;

        /// <summary>
        /// The name of the item's object.
        /// </summary>
        public string name
        {
            get { return type.ToString(); }
        }
    }

    /// <summary>
    /// One weapon. A melee weapon's ammunition is its durability.
    /// </summary>
    public class WeaponData
    {
        public ItemType type;
        public string m_weaponNameKey;
        /// <summary>
        /// The icon under UI/UIRes/Weapon.
        /// </summary>
        public string m_iconFileName;
        public float m_damage;
        public float m_attackRange;
        public float m_attackWidth;
        /// <summary>
        /// Seconds between two attacks.
        /// </summary>
        public float m_firingCoolDown;
        public int m_maxAmmunition;
        /// <summary>
        /// How far the weapon is heard.
        /// </summary>
        public float soundRange;
        /// <summary>
        /// Nonzero when the weapon keeps firing while held.
        /// </summary>
        public int m_continueFire;
        public WeaponOperationType m_operationType;

        /// <summary>
        /// The name of the weapon's object.
        /// </summary>
        public string m_weaponName
        {
            get { return type.ToString(); }
        }
    }

    /// <summary>
    /// The Spine animation of a weapon's action; with count above 1 the animation has variants
    /// named animName + "01", "02" and so on.
    /// </summary>
    public class AnimationData
    {
        public string weapon;
        public string action;
        public string animName;
        public int count;
    }

    /// <summary>
    /// One hero role: its walk speed, its bare-hand attack (damage, seconds between two swings,
    /// reach), how far it looks for a target, how long it stays invulnerable after spawning, and
    /// the range of its hero skill.
    /// </summary>
    public class Conf_RoleData
    {
        public float moveSpeed;
        public float damage;
        public float frequency;
        public float attackRange;
        public float lockTargetRange;
        public float guardRange;
        public float godTime;
        public float range;
    }
}
