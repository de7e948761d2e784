/*
 * Drives the survival-mode HUD through a static instance that other components call. It shows clip
 * and durability text, weapon icons, item slot icons, the elapsed game clock, the spread
 * countdown, a radiation overlay, an emoji panel, a settings panel and a gas-mask durability
 * slider. Start sets the starting display and launches a once-per-second coroutine that refreshes
 * the clock and counts down the spread time held in DataCenter state. The public setters only
 * change widgets, apart from doSwitchButton, which sends a pick-up request when online.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

namespace OMH2
{
    public class UISurvivalModeManager : MonoBehaviour
    {
        [HideInInspector]
        public int switchWeaponId;

        [SerializeField] Text clipText;
        [SerializeField] Text timeText;
        [SerializeField] Text personInfoText;
        [SerializeField] Text durabilityText;
        [SerializeField] Image imgMeleeShow;
        [SerializeField] Image imgShootShow;
        [SerializeField] GameObject shootObject;
        [SerializeField] GameObject chatForbitObject;
        [SerializeField] GameObject emojiContentObject;
        [SerializeField] Text spreadTimeText;
        [SerializeField] GameObject raditionCover;
        [SerializeField] GameObject[] itemButton;
        public Image[] iconItem;
        [SerializeField] GameObject shootShow;
        [SerializeField] GameObject setMenu;

        /// <summary>
        /// The first instance to wake is kept, and later instances never replace it.
        /// </summary>
        static UISurvivalModeManager s_instance = null;

        float m_gameStartTime;

        bool m_bShowEmojiContent = false;

        Sprite m_defaultMeleeShowItem;

        private TextColorEffect m_clipColorEffect;

        [SerializeField] private UnityEngine.UI.Slider healPointSlider;

        CanvasGroup m_canvasSet;


        #region Messages

        void Awake()
        {
            if (s_instance == null)
            {
                s_instance = this;
            }
        }

        // Use this for initialization
        void Start()
        {
            // Elapsed time is measured against real time since startup, so the clock reads time
            // scale independently of the frame timing.
            m_gameStartTime = Time.realtimeSinceStartup;
            timeText.text = Util.TimeToText(0);
            StartCoroutine(UpdateTime());
            shootObject.SetActive(false);
            shootShow.SetActive(false);
            clipText.text = string.Empty;
            durabilityText.text = string.Empty;
            // The melee sprite set in the inspector is saved so SetMeleeItem(null) can restore it.
            m_defaultMeleeShowItem = imgMeleeShow.sprite;
            raditionCover.SetActive(false);

            // 处理子弹数量不足的损失血量特效的颜色组件
            m_clipColorEffect = clipText.GetComponent<TextColorEffect>();

            // 设置
            m_canvasSet = setMenu.GetComponent<CanvasGroup>();
            // The settings menu stays active but is made invisible and click-through; doSetBT and
            // doSetBackBT toggle the same three properties.
            m_canvasSet.alpha = 0;
            m_canvasSet.interactable = false;
            m_canvasSet.blocksRaycasts = false;

            healPointSlider.gameObject.SetActive(false);
        }

        #endregion

        #region Public Methods

        public static UISurvivalModeManager Instance
        {
            get
            {
                return s_instance;
            }
        }

        public void doSwitchButton()
        {
            // A value of -1 means there is no weapon to switch to. Online, the id is sent with
            // GameGetItem, and offline nothing happens.
            if (switchWeaponId != -1)
            {
                // 离线模式
                if (Util.s_offlineMode)
                {

                }
                else
                {
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameGetItem,
                        new object[] { switchWeaponId });
                }
            }
        }

        public void UpdateClip(int value)
        {
            clipText.text = "CLIP:" + value;
        }

        /// <summary>
        /// Each pass refreshes the clock and then, while the shared spread time is positive, lowers
        /// it by one and displays it. For example, 5 becomes 4, and at 0 the text stops changing.
        /// WaitForSeconds follows scaled time, so refreshes pause when the time scale is zero.
        /// </summary>
        IEnumerator UpdateTime()
        {
            while (true)
            {
                float time = Time.realtimeSinceStartup - m_gameStartTime;
                timeText.text = Util.TimeToText(time);

                if (DataCenter.State().survivalNextSpreadTime > 0)
                {
                    --DataCenter.State().survivalNextSpreadTime;
                    spreadTimeText.text = Util.TimeToText(DataCenter.State().survivalNextSpreadTime);
                }

                yield return new WaitForSeconds(1);
            }
        }

        public void UpdatePersonInfo(int count, int maxCount)
        {
            // Starting with string.Empty makes the whole expression string concatenation, so 3 and
            // 10 display as "3/10".
            personInfoText.text = string.Empty + count + "/" + maxCount;
        }

        public bool isEmojiContentVisiable
        {
            get { return m_bShowEmojiContent; }
        }

        public void doEmojiBT()
        {
            if (m_bShowEmojiContent)
            {
                emojiContentObject.SetActive(false);
            }
            else
            {
                emojiContentObject.SetActive(true); 
            }

            // The flag is flipped after the panel is set, so it always matches the panel's new
            // visibility.
            m_bShowEmojiContent = !m_bShowEmojiContent;
        }

        public void doSetBackBT()
        {
            m_canvasSet.alpha = 0;
            m_canvasSet.interactable = false;
            m_canvasSet.blocksRaycasts = false;
        }

        public void doSetBT()
        {
            m_canvasSet.alpha = 1;
            m_canvasSet.interactable = true;
            m_canvasSet.blocksRaycasts = true;
        }

        public void SetMeleeItem(Sprite sprite)
        {
            if (sprite == null)
            {
                imgMeleeShow.sprite = m_defaultMeleeShowItem;
                // A null sprite means the default melee weapon, which is shown with unlimited
                // durability.
                durabilityText.text = "∞";
            }
            else
            {
                imgMeleeShow.sprite = sprite;
            }
        }

        public void SetMeleeDurability(int durability, int maxDurability)
        {
            durabilityText.text = durability + "/" + maxDurability;
        }

        public void SetShootItem(Sprite sprite)
        {
            if (sprite == null)
            {
                clipText.text = string.Empty;
                // With no ranged weapon, the clip text is cleared and both shooting objects are
                // hidden.
                SetShootEnable(false);
            }
            else
            {
                imgShootShow.sprite = sprite;
                SetShootEnable(true);
            }
        }

        public void SetShootClip(int clip, int maxClip)
        {
            clipText.text = (clip) + "/" + (maxClip);
        }

        public void SetItemIcon(int index, Sprite sprite)
        {
            if (sprite == null)
            {
                // The index must be valid for both itemButton and iconItem. A null sprite hides
                // the button but leaves the old icon in place.
                itemButton[index].SetActive(false);
            }
            else
            {
                iconItem[index].sprite = sprite;
                itemButton[index].SetActive(true);
            }
        }

        public void SetShootEnable(bool enable)
        {
            shootObject.SetActive(enable);
            shootShow.SetActive(enable);
        }

        // 获取默认近战武器Sprite
        public Sprite GetDefaultMeleeImte
        {
            get { return m_defaultMeleeShowItem; }
        }

        // 设置辐射影响框是否可见
        public void SetRaditionCoverVisiable(bool visiable)
        {
            raditionCover.SetActive(visiable);
        }

        // 按键Z按下，子弹数量为空的提示
        public void PlayerClipEmptyEffect()
        {
            m_clipColorEffect.PlayEffect();
        }

        // 显示玩家防毒面具的耐久值
        public void ShowHealPointSlider(float value) {
            // The value is set before the slider is activated, so it appears already at the right
            // level.
            healPointSlider.value = value;
            healPointSlider.gameObject.SetActive(true);
        }

        // 不显示玩家防毒面具的耐久值
        public void DisableHealPointSlider() {
            healPointSlider.gameObject.SetActive(false);
        }

        #endregion

    }
}
