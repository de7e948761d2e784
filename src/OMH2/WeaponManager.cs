using System.Collections.Generic;
using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A character's weapons: one melee and one ranged weapon, and the one in use. Every client
    /// runs every character's attacks; only the local player's hits on players go to the server
    /// as GameAddHp, while boxes and decoys lose hp on each client.
    /// </summary>
    public class WeaponManager
    {
        /// <summary>
        /// Half a body's width, added to every hit shape so a shot grazing a body counts.
        /// </summary>
        private const float BodyRadius = 0.5f;

        /// <summary>
        /// Half the angle of a melee swing; a sector weapon covers 90 degrees.
        /// </summary>
        private const float MeleeHalfAngle = 60f;
        private const float SectorHalfAngle = 45f;

        private Character m_character;
        private Weapon m_currentRangedWeapon;
        private Weapon m_currentMeleeWeapon;

        public WeaponManager(Character character)
        {
            m_character = character;
        }

        public Character character
        {
            get { return m_character; }
        }

        public bool isLocalOwner
        {
            get { return m_character.isLocalPlayer; }
        }

        public Weapon CurrentRangedWeapon
        {
            get { return m_currentRangedWeapon; }
        }

        public Weapon CurrentMeleeWeapon
        {
            get { return m_currentMeleeWeapon; }
        }

        /// <summary>
        /// The weapon of the attack going on or last started; the input and the handlers set it.
        /// </summary>
        public Weapon CurrentUseWeapon { get; set; }

        /// <summary>
        /// Takes a picked-up weapon into its slot, melee or ranged; the weapon it replaces is
        /// destroyed. The weapon leaves the ground and the minimap, and the local player's HUD
        /// shows it.
        /// </summary>
        public void SetWeapon(Weapon weapon)
        {
            Weapon old = weapon.isMeleeWeapon ? m_currentMeleeWeapon : m_currentRangedWeapon;
            if (old != null)
            {
                RemoveWeapon(old);
            }
            weapon.owner = this;
            weapon.GetGameObject.SetActive(false);
            if (weapon.minimapIndicate != null)
            {
                weapon.minimapIndicate.GetGameObject().SetActive(false);
            }
            if (weapon.isMeleeWeapon)
            {
                m_currentMeleeWeapon = weapon;
            }
            else
            {
                m_currentRangedWeapon = weapon;
            }
            ShowOnHud(weapon, weapon.Sprite);
            weapon.RefreshHud();
        }

        /// <summary>
        /// Takes a held weapon away and destroys it: a broken melee weapon, or one replaced.
        /// </summary>
        public void RemoveWeapon(Weapon weapon)
        {
            if (weapon == m_currentMeleeWeapon)
            {
                m_currentMeleeWeapon = null;
            }
            else if (weapon == m_currentRangedWeapon)
            {
                m_currentRangedWeapon = null;
            }
            else
            {
                return;
            }
            if (CurrentUseWeapon == weapon)
            {
                weapon.FinishFireEffect();
                CurrentUseWeapon = null;
            }
            ShowOnHud(weapon, null);
            weapon.owner = null;
            weapon.Dispose();
        }

        /// <summary>
        /// A melee weapon's blow, in the swing sector along the facing; the MeleeDamage buff raises
        /// it.
        /// </summary>
        public void MeleeHit(Weapon weapon)
        {
            Vector3 origin = m_character.GetTransform().position;
            Vector3 direction = Flat(m_character.FaceDirection).normalized;
            float range = weapon.m_attackRange;
            Hit(origin, range, position => InSector(origin, direction, range, MeleeHalfAngle, position), false,
                weapon.m_damage * MeleeDamageScale(), (int)weapon.m_weaponType);
        }

        /// <summary>
        /// A shot: an area weapon hits everyone in the circle of its width at skillPosition, a
        /// sector weapon everyone in 90 degrees of its range, the others the first body on the
        /// line of its range and width. The local player hears other players' shots within their
        /// sound range.
        /// </summary>
        public void RangedHit(Weapon weapon)
        {
            Vector3 origin = m_character.GetTransform().position;
            Vector3 direction = Flat(m_character.FaceDirection).normalized;
            float range = weapon.m_attackRange;
            int itemType = (int)weapon.m_weaponType;
            switch (weapon.m_operationType)
            {
                case Defined.WeaponOperationType.AreaFiring:
                    Vector3 center = m_character.skillPosition;
                    float radius = weapon.m_attackWidth / 2;
                    Hit(center, radius, position => Flat(position - center).magnitude <= radius + BodyRadius, false, weapon.m_damage, itemType);
                    break;
                case Defined.WeaponOperationType.SectorFiring:
                    Hit(origin, range, position => InSector(origin, direction, range, SectorHalfAngle, position), false, weapon.m_damage, itemType);
                    break;
                default:
                    Hit(origin, range, position => OnLine(origin, direction, range, weapon.m_attackWidth, position), true, weapon.m_damage, itemType);
                    break;
            }

            Player listener = GameLogic.Instance.player;
            if (!isLocalOwner && listener != null && listener.Alive())
            {
                // A silencer shortens the range by its value: 0.5 halves it.
                float heard = weapon.soundRange * (1 - BuffValue(Defined.BuffType.Silenser));
                if (Flat(listener.GetTransform().position - origin).sqrMagnitude <= heard * heard)
                {
                    Minimap.Instance.ShowShootIndicate(origin);
                }
            }
        }

        /// <summary>
        /// Hits the living bodies whose position passes inside, within reach of center; only the
        /// nearest one when firstOnly. Players other than the character and not in god state are
        /// hit through the server by the local player; other objects lose hp here.
        /// </summary>
        private void Hit(Vector3 center, float reach, System.Func<Vector3, bool> inside, bool firstOnly, float damage, int itemType)
        {
            List<OMH2ActiveObject> targets = new List<OMH2ActiveObject>();
            Dictionary<OMH2ActiveObject, string> uids = new Dictionary<OMH2ActiveObject, string>();
            foreach (KeyValuePair<string, Character> pair in GameLogic.Instance.allPlayer)
            {
                Character target = pair.Value;
                uids[target] = pair.Key;
                if (target != m_character && target.Alive() && !target.isGod && inside(target.GetTransform().position))
                {
                    targets.Add(target);
                }
            }
            foreach (Collider collider in Physics.OverlapSphere(center, reach + BodyRadius, GameLayer.BitPlayer))
            {
                OMH2BindObject bind = collider.GetComponent<OMH2BindObject>();
                OMH2ActiveObject target = bind != null ? bind.GetObject() : null;
                if (target != null && target != m_character && !uids.ContainsKey(target) && !targets.Contains(target)
                    && target.Alive() && inside(target.GetTransform().position))
                {
                    targets.Add(target);
                }
            }
            if (firstOnly && targets.Count > 1)
            {
                Vector3 origin = m_character.GetTransform().position;
                targets.Sort((a, b) => Flat(a.GetTransform().position - origin).sqrMagnitude.CompareTo(Flat(b.GetTransform().position - origin).sqrMagnitude));
                targets.RemoveRange(1, targets.Count - 1);
            }

            int amount = Mathf.RoundToInt(damage);
            foreach (OMH2ActiveObject target in targets)
            {
                string uid;
                if (uids.TryGetValue(target, out uid))
                {
                    if (isLocalOwner)
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.GameAddHp, uid, -amount, Defined.HurtType.Killed, DataCenter.Save().GetUUID(), itemType);
                    }
                }
                else
                {
                    target.Hurt(amount, m_character);
                }
            }
        }

        private static bool InSector(Vector3 origin, Vector3 direction, float range, float halfAngle, Vector3 position)
        {
            Vector3 offset = Flat(position - origin);
            if (offset.magnitude > range + BodyRadius)
            {
                return false;
            }
            return offset.magnitude <= BodyRadius || Vector3.Angle(direction, offset) <= halfAngle;
        }

        private static bool OnLine(Vector3 origin, Vector3 direction, float range, float width, Vector3 position)
        {
            Vector3 offset = Flat(position - origin);
            float along = Vector3.Dot(offset, direction);
            if (along < -BodyRadius || along > range + BodyRadius)
            {
                return false;
            }
            return (offset - direction * along).magnitude <= width / 2 + BodyRadius;
        }

        private static Vector3 Flat(Vector3 v)
        {
            return new Vector3(v.x, 0, v.z);
        }

        private float MeleeDamageScale()
        {
            return 1 + BuffValue(Defined.BuffType.MeleeDamage);
        }

        private float BuffValue(Defined.BuffType type)
        {
            Player player = m_character as Player;
            BuffManager buffManager = player != null ? player.GetBuffManager() : null;
            return buffManager != null ? buffManager.GetValue(type) : 0;
        }

        private void ShowOnHud(Weapon weapon, Sprite sprite)
        {
            if (!isLocalOwner || UISurvivalModeManager.Instance == null)
            {
                return;
            }
            if (weapon.isMeleeWeapon)
            {
                UISurvivalModeManager.Instance.SetMeleeItem(sprite);
            }
            else
            {
                UISurvivalModeManager.Instance.SetShootItem(sprite);
            }
        }
    }
}
