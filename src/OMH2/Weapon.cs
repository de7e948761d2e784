using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A weapon: an item on the ground until a character picks it up, then the melee or ranged
    /// weapon of its WeaponManager. Its numbers come from the weapon table; a melee weapon's
    /// ammunition is its durability.
    /// </summary>
    public class Weapon : GameItem
    {
        public Defined.ItemType m_weaponType;
        public float m_damage;
        public float m_attackRange;
        public float m_attackWidth;
        public float m_firingCoolDown;
        public int m_maxAmmunition;
        public int m_ammunition;
        public float soundRange;
        public int m_continueFire;
        public Defined.WeaponOperationType m_operationType;

        /// <summary>
        /// The manager holding the weapon; null while it lies on the ground.
        /// </summary>
        public WeaponManager owner { get; set; }

        /// <summary>
        /// Time of the last attack or empty click; no attack is permitted within a cooldown of it.
        /// </summary>
        private float m_lastAttackTime = float.MinValue;

        public Weapon(DataConf.WeaponData data, int id) : base(id)
        {
            type = m_weaponType = data.type;
            m_damage = data.m_damage;
            m_attackRange = data.m_attackRange;
            m_attackWidth = data.m_attackWidth;
            m_firingCoolDown = data.m_firingCoolDown;
            m_maxAmmunition = data.m_maxAmmunition;
            m_ammunition = data.m_maxAmmunition;
            soundRange = data.soundRange;
            m_continueFire = data.m_continueFire;
            m_operationType = data.m_operationType;

            // Like an item's file name, the weapon's icon name also names its prefab.
            GameObject weaponObject = GameObject.Instantiate(FileManager.loadBattleItemFroemAB(data.m_iconFileName));
            weaponObject.name = data.m_weaponName;
            Initialize(weaponObject);
        }

        /// <summary>
        /// True once the cooldown since the last attack has passed and ammunition remains. An
        /// empty weapon clicks instead: the local player's clip text flashes, at most once a
        /// cooldown.
        /// </summary>
        public bool AttackPermit()
        {
            if (Time.time - m_lastAttackTime < m_firingCoolDown)
            {
                return false;
            }
            if (m_ammunition <= 0)
            {
                m_lastAttackTime = Time.time;
                if (owner != null && owner.isLocalOwner && UISurvivalModeManager.Instance != null)
                {
                    UISurvivalModeManager.Instance.PlayerClipEmptyEffect();
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Starts the cooldown. A melee weapon strikes here, spending one durability; a ranged
        /// weapon strikes in Fire, which its callers run next.
        /// </summary>
        public void StartAttack()
        {
            m_lastAttackTime = Time.time;
            if (isMeleeWeapon && owner != null)
            {
                --m_ammunition;
                owner.MeleeHit(this);
                RefreshHud();
                if (m_ammunition <= 0)
                {
                    // A melee weapon breaks when its durability is spent.
                    owner.RemoveWeapon(this);
                }
            }
        }

        /// <summary>
        /// Fires one shot: spends a bullet, hits what the operation type covers and shows the
        /// firing effect, which stays until FinishFireEffect.
        /// </summary>
        public void Fire()
        {
            if (owner == null || m_ammunition <= 0)
            {
                return;
            }
            --m_ammunition;
            owner.RangedHit(this);
            owner.character.PlayerEffect(FireEffect);
            RefreshHud();
        }

        public void FinishFireEffect()
        {
            if (owner != null)
            {
                owner.character.StopEffect(FireEffect);
            }
        }

        /// <summary>
        /// Refills up to the maximum: bullets for a gun, durability for a melee weapon.
        /// </summary>
        public void AddAmmunition(int count)
        {
            m_ammunition = Mathf.Min(m_ammunition + count, m_maxAmmunition);
            RefreshHud();
        }

        /// <summary>
        /// The effect under the character's Effects shown while firing.
        /// </summary>
        private const string FireEffect = "Fire";

        /// <summary>
        /// Shows the ammunition or durability on the HUD when the local player holds the weapon.
        /// </summary>
        public void RefreshHud()
        {
            if (owner == null || !owner.isLocalOwner || UISurvivalModeManager.Instance == null)
            {
                return;
            }
            if (isMeleeWeapon)
            {
                UISurvivalModeManager.Instance.SetMeleeDurability(m_ammunition, m_maxAmmunition);
            }
            else
            {
                UISurvivalModeManager.Instance.SetShootClip(m_ammunition, m_maxAmmunition);
            }
        }
    }
}
