/*
 * Pickups that wrap a scene object and its sprite, carry data-driven value, duration and weight,
 * and apply their effect to a Player in UseItem. Initialize must run before the transform or
 * sprite accessors return anything. UseItem copies value and duration, raises them by avatar
 * bonuses, and then, by item type, sends a server request, changes the shield offline, adds a
 * buff, refills ammunition or spawns a copy of the character as a dummy. Dispose destroys the
 * minimap indicator and then the item object.
 */
using UnityEngine;

namespace OMH2
{
    //道具基类
    public class GameItem
    {
        /// <summary>
        /// Null until Initialize; it holds the object passed in, which the caller has already
        /// instantiated.
        /// </summary>
        protected GameObject m_gameObject;
        protected Transform m_transform;
        protected Sprite m_sprite;
        /// <summary>
        /// Fixed at construction; GameItemManager uses it as the dictionary key, and pickup
        /// requests send it to the server.
        /// </summary>
        private int m_id;

        public GameItem(int id)
        {
            m_id = id;
        }
        public Defined.ItemType type { get; set; }
        public string name { get; set; }
        public float value { get; set; }
        public float duration { get; set; }
        public int weight { get; set; }
        /// <summary>
        /// Dispose destroys this indicator's object, so it must be set before Dispose is called.
        /// </summary>
        public MinimapIndicate minimapIndicate { get; set; }

        /// <summary>
        /// The object must have a child named "model", or the .gameObject access below throws;
        /// Sprite stays null when that child has no SpriteRenderer.
        /// </summary>
        public virtual void Initialize(GameObject prefab)
        {
            m_gameObject = prefab;
            m_transform = m_gameObject.transform;

            GameObject model = m_gameObject.transform.Find("model").gameObject;
            SpriteRenderer renderer = model.GetComponent<SpriteRenderer>();
            if (renderer != null)
            {
                m_sprite = renderer.sprite;
            }
            model.AddComponent<GameObject2DLookAtCamera>();
        }

        public GameObject GetGameObject
        {
            get { return m_gameObject; }
        }

        public Transform GetTransform
        {
            get { return m_transform; }
        }

        public Sprite Sprite
        {
            get { return m_sprite; }
        }

        public int Id
        {
            get { return m_id; }
        }

        public bool isWeapon
        {
            // Relies on enum order: every type at or after Weapon counts as a weapon.
            get { return type >= Defined.ItemType.Weapon; }
        }

        public bool isMeleeWeapon
        {
            get
            {
                // True for two enum ranges, Weapon through RocketLauncher and MeleeWeaponBegin
                // through MeleeWeaponEnd, so it depends on how the enum is ordered.
                return (type >= Defined.ItemType.Weapon && type <= Defined.ItemType.RocketLauncher) ||
                    (type >= Defined.ItemType.MeleeWeaponBegin && type <= Defined.ItemType.MeleeWeaponEnd);
            }
        }

        public virtual void UseItem(Player character)
        {
            // Bonuses change only these copies, so the stored value and duration stay the same for
            // later uses.
            float tempValue = value;
            float tempDuration = duration;
            if (character.avatarType == Defined.AvatarType.whiteBeard)
            {
                var data = DataCenter.Conf().GetAvatarData((int)Defined.AvatarType.whiteBeard);
                // Duration grows by the avatar fraction, e.g. duration 10 with data.value 0.2
                // becomes 12.
                tempDuration += tempDuration * data.value;
            }

            switch (type)
            {
                case Defined.ItemType.BloodBag:
                    // Only the local player asks the server for hp; no hp changes here, though
                    // every client plays the effect.
                    if (character.isLocalPlayer)
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.UpdateHp, (int)tempValue);
                    }
                    character.PlayerEffect("LightGreen");
                    break;
                case Defined.ItemType.Armor:
                    if (character.avatarType == Defined.AvatarType.screwBrain)
                    {
                        var data = DataCenter.Conf().GetAvatarData((int)Defined.AvatarType.screwBrain);
                        // Value grows by the avatar fraction, e.g. 50 with 0.3 becomes 65, then
                        // the cast below truncates it to an int.
                        tempValue += tempValue * data.value;
                    }

                    if (character.isLocalPlayer)
                    {
                        wsProtocalManager.Instance.SendRequest(Command.Type.UpdateDef, (int)tempValue);
                    }
                    else if (Util.s_offlineMode)
                    {
                        character.shieldValue += tempValue;
                        character.shieldValue = Mathf.Min(character.shieldValue, character.defMax);
                    }
                    character.PlayerEffect("LightBlue");
                    break;
                case Defined.ItemType.Bandage:
                    // Unlike the other buffs, the third argument is a fixed 1.0 rather than the
                    // duration; when there is no buff manager the buff is dropped but the effect
                    // still plays.
                    Buff healBuff = new Buff(Defined.BuffType.Heal, tempValue, 1.0f, tempDuration, false);
                    healBuff.icon = Sprite;
                    var buffManager = character.GetBuffManager();
                    if(buffManager != null)
                    {
                        buffManager.AddBuff(healBuff);
                    }
                    character.PlayerEffect("LightGreen");
                    break;
                case Defined.ItemType.RepairKits:
                    if (character.avatarType == Defined.AvatarType.screwBrain)
                    {
                        var data = DataCenter.Conf().GetAvatarData((int)Defined.AvatarType.screwBrain);
                        tempValue += tempValue * data.value;
                    }

                    if (character.m_weaponManager.CurrentMeleeWeapon != null)
                    {
                        // Value is a fraction of the maximum ammunition, e.g. max 30 with value
                        // 0.5 adds 15; with no melee weapon nothing happens and no effect plays.
                        character.m_weaponManager.CurrentMeleeWeapon.AddAmmunition((int)(character.m_weaponManager.CurrentMeleeWeapon.m_maxAmmunition * tempValue));
                        character.PlayerEffect("LightBlue");
                    }
                    break;
                case Defined.ItemType.Clip:
                    if (character.avatarType == Defined.AvatarType.screwBrain)
                    {
                        var data = DataCenter.Conf().GetAvatarData((int)Defined.AvatarType.screwBrain);
                        tempValue += tempValue * data.value;
                    }

                    if (character.m_weaponManager.CurrentRangedWeapon != null)
                    {
                        // Same rule as RepairKits, applied to the current ranged weapon.
                        character.m_weaponManager.CurrentRangedWeapon.AddAmmunition((int)(character.m_weaponManager.CurrentRangedWeapon.m_maxAmmunition * tempValue));
                        character.PlayerEffect("LightBlue");
                    }
                    break;
                case Defined.ItemType.Telescope:
                    // Only the local player gets the buff and the effect.
                    if(character.isLocalPlayer)
                    {
                        Buff telescopeBuff = new Buff(Defined.BuffType.GuardRange, tempValue, tempDuration, tempDuration, false);
                        telescopeBuff.icon = Sprite;
                        var telescopeManager = character.GetBuffManager();
                        if (telescopeManager != null)
                        {
                            telescopeManager.AddBuff(telescopeBuff);
                        }
                        character.PlayerEffect("LightWhite");
                    }
                    break;
                case Defined.ItemType.SpeedShoes:
                    // The speed-up is a SlowDown buff with a negated value, e.g. value 0.3 becomes
                    // -0.3.
                    Buff speedBuff = new Buff(Defined.BuffType.SlowDown, tempValue * -1, tempDuration, tempDuration, false);
                    speedBuff.icon = Sprite;
                    var manager = character.GetBuffManager();
                    if(manager != null)
                    {
                        manager.AddBuff(speedBuff);
                    }
                    character.PlayerEffect("LightYellow");
                    break;
                case Defined.ItemType.Excitant:
                    Buff excitantBuff = new Buff(Defined.BuffType.MeleeDamage, tempValue, tempDuration, tempDuration, false);
                    excitantBuff.icon = Sprite;
                    var stimulantManager = character.GetBuffManager();
                    if(stimulantManager != null)
                    {
                        stimulantManager.AddBuff(excitantBuff);
                    }
                    character.PlayerEffect("LightYellow");
                    break;
                case Defined.ItemType.Cheat:
                    Buff cheatBuff = new Buff(Defined.BuffType.Cheat, tempValue, tempDuration, tempDuration, false);
                    cheatBuff.icon = Sprite;
                    var cheatManager = character.GetBuffManager();
                    if(cheatManager != null)
                    {
                        cheatManager.AddBuff(cheatBuff);
                    }
                    character.PlayerEffect("LightWhite");
                    break;
                case Defined.ItemType.Silencer:
                    Buff silenserBuff = new Buff(Defined.BuffType.Silenser, tempValue, tempDuration, tempDuration, false);
                    silenserBuff.icon = Sprite;
                    var silencerManager = character.GetBuffManager();
                    if(silencerManager != null)
                    {
                        silencerManager.AddBuff(silenserBuff);
                    }
                    character.PlayerEffect("LightWhite");
                    break;
                case Defined.ItemType.Dummy:
                    // Two units ahead of where the character faces.
                    Vector3 position = character.GetTransform().position + character.FaceDirection.normalized * 2.0f;
                    //以角色本身为base进行产生dummy
                    GameObject dummyGameObject = GameObject.Instantiate(character.GetGameObject());
                    dummyGameObject.name = "dummy";
                    if (character.isLocalPlayer)
                    {
                        // The clone keeps the local player's AudioListener, and a Unity scene
                        // should have only one, so it is removed from the copy.
                        var audioListener = dummyGameObject.GetComponent<AudioListener>();
                        GameObject.DestroyImmediate(audioListener);
                    }
                    PlayerDummy playerDummy = new PlayerDummy();
                    playerDummy.Initialize(dummyGameObject);
                    playerDummy.GetTransform().position = position;
                    // Damage and range use the raw value and duration, not the bonus-adjusted
                    // copies.
                    playerDummy.damage = value;
                    playerDummy.damageRange = duration;
                    playerDummy.name = character.name;
                    playerDummy.hpMax = character.hpMax;
                    playerDummy.hp = character.hp;
                    playerDummy.creater = character;
                    // Copies the character's hit info and then marks it as a shot that deals value
                    // damage from a Dummy item.
                    playerDummy.hitInfo = new HitInfo(character.GetHitInfo());
                    playerDummy.hitInfo.isShoot = true;
                    playerDummy.hitInfo.damage = value;
                    playerDummy.hitInfo.itemType = Defined.ItemType.Dummy;
                    DebugInfos debugInfos = dummyGameObject.GetComponent<DebugInfos>();
                    // DestroyImmediate strips the debug, face indicator, "cheat" child and color
                    // components from the clone at once; a missing "cheat" child throws.
                    GameObject.DestroyImmediate(debugInfos);
                    FaceIndicate faceIndicate = dummyGameObject.GetComponentInChildren<FaceIndicate>();
                    GameObject.DestroyImmediate(faceIndicate);
                    GameObject cheat = dummyGameObject.transform.Find("cheat").gameObject;
                    GameObject.DestroyImmediate(cheat);
                    ColorEffect colorEffect = dummyGameObject.GetComponentInChildren<ColorEffect>();
                    GameObject.DestroyImmediate(colorEffect);
                    // The cast avoids integer division, e.g. hp 60 of hpMax 100 gives 0.6 for the
                    // bar.
                    UIHpBarManager.Instance.CreateHpBarForDummy(playerDummy, (float)character.hp / character.hpMax, character.shieldValue / character.defMax, character.isLocalPlayer);
                    //动画
                    var idleData = DataCenter.Conf().GetAnimationData("fist", "Idle");
                    string animation = idleData.animName;
                    // When the data has more than one idle variant, the first numbered one is
                    // picked by appending "01".
                    if (idleData.count > 1)
                    {
                        animation += "01";
                    }
                    Spine.Unity.SkeletonAnimation anim = dummyGameObject.GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
                    anim.state.SetAnimation(0, animation, true);

                    var avatarData = DataCenter.Conf().GetAvatarData((int)character.avatarType);
                    // Only a non-empty skin name is applied; otherwise the skeleton keeps its
                    // current skin.
                    if (avatarData.skinName != string.Empty)
                    {
                        anim.Skeleton.SetSkin(avatarData.skinName);
                    }
                    // Turns on the clone's LightWhite effect under Effects and starts it emitting.
                    GameObject whiteEffect = dummyGameObject.transform.Find("Effects/LightWhite").gameObject;
                    whiteEffect.SetActive(true);
                    EffectBase effect = whiteEffect.GetComponent<EffectBase>();
                    effect.StartEmit();
                    break;
            }
        }

        public void Dispose()
        {
            // Both objects are destroyed; the item must also be removed from GameItemManager
            // separately, as GameItemTrigger does.
            GameObject.Destroy(minimapIndicate.gameObject);
            GameObject.Destroy(m_gameObject);
        }
    }
}
