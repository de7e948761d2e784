using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// A player of the match. GameLogic builds one per Start entry: new Player(), Initialize on a
    /// copy of the "player" prefab, then uid, name, hp, hpMax, shieldValue, defMax, isLocalPlayer,
    /// avatarType and the position. Besides a character it has two item slots (their icons on the
    /// HUD for the local player), buffs, an emoji over its head ("Emoji/&lt;n&gt;" children) and
    /// the local player's dialogs.
    /// </summary>
    public class Player : Character
    {
        public const int ItemSlotCount = 2;

        /// <summary>
        /// Seconds an emoji stays over the head.
        /// </summary>
        const float EmojiShowTime = 3f;

        /// <summary>
        /// How far behind the player a dropped item lands, out of reach of its pick-up trigger.
        /// </summary>
        const float DropDistance = 2f;

        BuffManager m_buffManager;
        Transform m_emoji;
        float m_emojiTimer;
        Defined.AvatarType m_avatarType;

        public GameItem[] currentItem = new GameItem[ItemSlotCount];
        public int currentSelectItem = -1;
        public int currentItemPointerId = -1;
        public DialogManager dialogManager { get; private set; }

        public override void Initialize(GameObject gameObject)
        {
            objectType = ObjectType.Player;
            base.Initialize(gameObject);
            m_emoji = m_transform.Find("Emoji");
            if (m_emoji != null)
            {
                m_emoji.gameObject.SetActive(false);
            }
            dialogManager = new DialogManager(this);
            m_buffManager = new BuffManager(this);
            SetStartGod(true);
        }

        public BuffManager GetBuffManager()
        {
            return m_buffManager;
        }

        /// <summary>
        /// The skin; setting it dresses both skeletons in the avatar's Spine skin.
        /// </summary>
        public Defined.AvatarType avatarType
        {
            get { return m_avatarType; }
            set
            {
                m_avatarType = value;
                string skin = DataCenter.Conf().GetAvatarData((int)value).skinName;
                if (skin != string.Empty)
                {
                    SkeletonAnimDown.Skeleton.Skeleton.SetSkin(skin);
                    SkeletonAnimUp.Skeleton.Skeleton.SetSkin(skin);
                }
            }
        }

        public override void Update(float deltaTime)
        {
            if (m_emojiTimer > 0)
            {
                m_emojiTimer -= deltaTime;
                if (m_emojiTimer <= 0)
                {
                    m_emoji.gameObject.SetActive(false);
                }
            }
            m_buffManager.Update(deltaTime);
            base.Update(deltaTime);
        }

        /// <summary>
        /// Death ends the running buffs.
        /// </summary>
        public override void OnDeath()
        {
            m_buffManager.Clear();
            base.OnDeath();
        }

        #region Items

        /// <summary>
        /// Takes an item off the ground. A weapon becomes the melee or ranged weapon in use; a
        /// heal point restores the full hp (the server settles the local player's hp) and is gone;
        /// any other item fills the first free slot, or stays on the ground when both are full.
        /// </summary>
        public override void GetItem(GameItem item)
        {
            GameItemManager itemManager = GameLogic.Instance.GameItemManager;
            if (item.isWeapon)
            {
                Weapon weapon = (Weapon)item;
                itemManager.DeleteItem(item.Id);
                m_weaponManager.SetWeapon(weapon);
                m_weaponManager.CurrentUseWeapon = weapon;
                return;
            }
            if (item.type == Defined.ItemType.HealPoint)
            {
                itemManager.DeleteItem(item.Id);
                if (isLocalPlayer)
                {
                    wsProtocalManager.Instance.SendRequest(Command.Type.UpdateHp, hpMax - hp);
                }
                PlayerEffect("LightGreen");
                item.Dispose();
                return;
            }
            int slot = System.Array.IndexOf(currentItem, null);
            if (slot < 0)
                return;
            itemManager.DeleteItem(item.Id);
            item.GetGameObject.SetActive(false);
            item.minimapIndicate.GetGameObject().SetActive(false);
            currentItem[slot] = item;
            ShowItemIcon(slot);
        }

        /// <summary>
        /// Uses the item of a slot (an empty slot does nothing): the upper body plays the skill
        /// clip, the item's effect applies and the item is spent.
        /// </summary>
        public override void UseItem(int index)
        {
            GameItem item = currentItem[index];
            if (item == null || !Alive())
                return;
            currentItem[index] = null;
            ShowItemIcon(index);
            ChangeAIState("UseItem", true);
            item.UseItem(this);
            item.Dispose();
        }

        /// <summary>
        /// Puts the item of a slot back on the ground behind the player, where anyone may pick it
        /// up under the same id.
        /// </summary>
        public override void DropItem(int index)
        {
            GameItem item = currentItem[index];
            if (item == null)
                return;
            currentItem[index] = null;
            ShowItemIcon(index);
            Vector3 back = FaceDirection.normalized * -DropDistance;
            back.y = 0;
            GameLogic.Instance.GameItemManager.CreateItem(item.type, item.Id, m_transform.position + back);
            item.Dispose();
        }

        /// <summary>
        /// Swaps the two slots.
        /// </summary>
        public override void ChangeItem()
        {
            GameItem first = currentItem[0];
            currentItem[0] = currentItem[1];
            currentItem[1] = first;
            ShowItemIcon(0);
            ShowItemIcon(1);
        }

        void ShowItemIcon(int index)
        {
            if (isLocalPlayer && UISurvivalModeManager.Instance != null)
            {
                UISurvivalModeManager.Instance.SetItemIcon(index, currentItem[index] != null ? currentItem[index].Sprite : null);
            }
        }

        #endregion

        /// <summary>
        /// Back to life after the server's Resurge (hp and shield already set): visible, Idle and
        /// invulnerable for a while.
        /// </summary>
        public void Resurgence()
        {
            Revive();
        }

        /// <summary>
        /// Shows emoji number n over the head ("Emoji/n") for a few seconds.
        /// </summary>
        public void SelectEmoji(int emoji)
        {
            if (m_emoji == null)
                return;
            for (int i = 0; i < m_emoji.childCount; i++)
            {
                Transform child = m_emoji.GetChild(i);
                child.gameObject.SetActive(child.name == emoji.ToString());
            }
            m_emoji.gameObject.SetActive(true);
            m_emojiTimer = EmojiShowTime;
        }
    }

    /// <summary>
    /// The local player's dialogs: children of the scene's "Dialogs" object named as
    /// Defined.DialogType (GameFailed, PlayerCount3, PlayerCount8). Each warning opens once per
    /// match; other players' calls open nothing.
    /// </summary>
    public class DialogManager
    {
        Player m_player;
        System.Collections.Generic.HashSet<Defined.DialogType> m_shown = new System.Collections.Generic.HashSet<Defined.DialogType>();

        public DialogManager(Player player)
        {
            m_player = player;
        }

        public void SetDialogEnable(Defined.DialogType type)
        {
            if (!m_player.isLocalPlayer || (type != Defined.DialogType.GameFailed && m_shown.Contains(type)))
                return;
            GameObject root = GameObject.Find("Dialogs");
            Transform dialog = root != null ? root.transform.Find(type.ToString()) : null;
            if (dialog == null)
            {
                Debug.Log("No dialog " + type);
                return;
            }
            m_shown.Add(type);
            dialog.gameObject.SetActive(true);
        }
    }
}
