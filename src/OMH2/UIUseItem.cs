/*
 * Handles one item slot button through pointer events, using shared selection state on GameLogic's
 * player: the selected slot index, the owning pointer id and the changeItem flag. Pressing selects
 * the slot and records the pointer, and holding for one second without dragging shows a
 * description tip. Releasing the pointer swaps items if it ended over another slot, drops the item
 * if it ended outside any slot, or otherwise does nothing. A click released within one second of
 * the press uses the item, either locally offline or by sending a request online.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace OMH2
{
    public class UIUseItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
    {
        RectTransform m_rectTransform;

        [SerializeField] GameObject tipsPanel;
        [SerializeField] int index;

        LocalizationControl m_tip;
        bool m_isPointerIn = false;
        float m_timeToShowTip = 1;
        float m_timer;
        bool m_pressed;
        bool m_showTip;

        #region TEMP

        float m_pressTime;
        bool m_moved;
        #endregion

        #region Messages

        void Awake()
        {
            m_rectTransform = gameObject.GetComponent<RectTransform>();

            // tip
            m_tip = tipsPanel.transform.Find("Tip").gameObject.GetComponent<LocalizationControl>();
            tipsPanel.SetActive(false);

            // The slot starts hidden until something else activates it.
            gameObject.SetActive(false);
        }

        void Update()
        {
            // An empty slot hides its icon every frame and skips tip timing.
            if (GameLogic.Instance.player.currentItem[index] == null)
            {
                UISurvivalModeManager.Instance.SetItemIcon(index, null);
                return;
            }

            if (m_pressed && !m_showTip)
            {
                m_timer += Time.deltaTime;
                if (m_timer >= m_timeToShowTip)
                {
                    m_showTip = true;
                    tipsPanel.SetActive(true);

                    DataConf.ItemData itemData = DataCenter.Conf().GetItemData((int)GameLogic.Instance.player.currentItem[index].type);

                    float v = itemData.value;
                    // Values of 1 or less are treated as fractions and shown as percentages, so
                    // 0.25 shows as 25, while 2 stays 2.
                    if (v <= 1)
                        v *= 100;

                    m_tip.SetText(itemData.description, v.ToString("G7"), itemData.duration.ToString());
                }
            }
        }

        #endregion

        #region Public Methods

        public void OnButtonUseItemClick()
        {
        }

        #endregion

        public void OnPointerDown(PointerEventData eventData)
        {
            // Only one slot can be selected at a time, and presses on other slots are ignored
            // until release resets the selection to -1.
            if (GameLogic.Instance.player.currentSelectItem != -1)
                return;

            m_moved = false;
            m_isPointerIn = true;
            m_pressed = true;
            m_timer = 0;
            m_pressTime = Time.timeSinceLevelLoad;
            GameLogic.Instance.player.currentSelectItem = index;
            // The pointer id is recorded so the other handlers ignore events from other fingers
            // during multi-touch.
            GameLogic.Instance.player.currentItemPointerId = eventData.pointerId;
			GameLogic.Instance.putItemPreview.sprite = 
				GameLogic.Instance.player.currentItem[index].Sprite;
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if(GameLogic.Instance.player.currentItemPointerId != eventData.pointerId)
                return;

            GameLogic.Instance.showItemPreview = false;

            GameLogic.Instance.player.currentSelectItem = -1;

			GameLogic.Instance.putItemPreview.gameObject.SetActive (false);
            m_pressed = false;
            m_moved = false;
            m_timer = 0;
            if (m_showTip)
            {
                m_showTip = false;
                tipsPanel.SetActive(false);
            }

            // The slot may have been emptied during the press. In that case only the press is
            // ended and nothing is used, swapped or dropped.
            if (GameLogic.Instance.player.currentItem[index] == null)
                return;

            // 使用物品和丢弃物品操作
            if (GameLogic.Instance.changeItem)
            {
                // 离线模式
                if (Util.s_offlineMode)
                {
                    GameLogic.Instance.player.ChangeItem();
                }
                else
                {
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameChangeItem, new object[0]);
                }
                GameLogic.Instance.changeItem = false;
            }
            else if(!m_isPointerIn)
            {
                // 离线模式
                if (Util.s_offlineMode)
                {
                    // 丢弃当前物品
                    GameLogic.Instance.player.DropItem(index);
                }
                else
                {
                    wsProtocalManager.Instance.SendRequest(Command.Type.GameDropItem, new object[] { 
                        index
                    });
                }
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (GameLogic.Instance.player.currentItem == null)
                return;

            if (GameLogic.Instance.player.currentItemPointerId != eventData.pointerId)
                return;

            // A drag stops the hold timer, so no tip appears while dragging. A tip already shown
            // stays visible until release.
            m_moved = true;
            m_pressed = false;
            m_timer = 0;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (GameLogic.Instance.player.currentItemPointerId != eventData.pointerId)
                return;

            // The click counts as a use only when released within m_timeToShowTip of the press.
            // For example, pressing at 3.0 and clicking at 3.6 uses the item, while clicking at
            // 4.2 does not.
            if (GameLogic.Instance.player.currentItem == null || Time.timeSinceLevelLoad - m_pressTime >= m_timeToShowTip)
                return;

            // 离线模式
            if (Util.s_offlineMode)
            {
                GameLogic.Instance.player.UseItem(index);
            }
            else
            {
                wsProtocalManager.Instance.SendRequest(Command.Type.GameUseItem, new object[] { 
                    index
                });
            }

            GameLogic.Instance.player.currentSelectItem = -1;
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            if (GameLogic.Instance.player.currentItemPointerId != eventData.pointerId)
                return;

            m_isPointerIn = true;

            GameLogic.Instance.showItemPreview = false;
            if (GameLogic.Instance.putItemPreview != null)
            {
                GameLogic.Instance.putItemPreview.gameObject.SetActive(false);
            }


            // Entering a different slot while another slot's item is held marks a swap, which
            // OnPointerUp then carries out.
            if (GameLogic.Instance.player.currentSelectItem != -1 && GameLogic.Instance.player.currentSelectItem != index)
            {
                GameLogic.Instance.changeItem = true;
            }
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            if (GameLogic.Instance.player.currentItemPointerId != eventData.pointerId)
                return;

            if (GameLogic.Instance.player.currentSelectItem != -1)
            {
                // Leaving the slot while an item is held turns on the world placement preview, and
                // entering a slot turns it off again.
                GameLogic.Instance.showItemPreview = true;
            }

            m_timer = 0;
            m_isPointerIn = false;
            // Leaving a slot cancels any pending swap, so only the slot under the pointer at
            // release can trigger a change.
            GameLogic.Instance.changeItem = false;
        }
    }
}
