/*
 * Skin shop screen. SetEvent builds one SkinData per configured avatar and instantiates the same
 * number of items in m_content. Reset then scrolls to the current avatar and pushes prices,
 * discounts and ownership from the save data to each item through ISetSkinData. The items'
 * callbacks lead back into SelectSkin, OpenInfo and CloseInfo. Choosing an owned skin sends a
 * SelectAvatar request, and choosing an affordable unowned skin sends BuyAvatar; otherwise an
 * error panel opens. buy_index remembers the skin being bought so that OpenSkinGet can show it
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using OMH2;
using System;

public class UIChangeSkinMenuControl : UIPanelControl
{
    public enum SkinState
    {
        skinSelect = 0,//skin正在被选择
        skinHave = 1,//skin已经拥有
        skinSell = 2,//skin未拥有-均价出售
        skinSale = 3,//skin未拥有-打折出售
        skinInfo = 4,//skin 未拥有-换装出售-查看状态
        skinNotSelect = 5
    }

    /// <summary>
    /// Per-item state handed to each skin item: the config entry, the three callbacks the item
    /// raises, and prices. gold and kill are the amounts actually charged, with gold already
    /// discounted; saleGold stays empty when there is no discount.
    /// </summary>
    public class SkinData
    {
        public DataConf.Conf_AvatarData avatarData;
        public ItemEvent onSelectSkin;
        public ItemEvent onCloseInfo;
        public ItemEvent onOpenInfo;
        public bool OpenInfo;
        public int index;
        public bool have;
        public string saleGold;
        public string saleKill;
        public int gold;
        public int kill;
    }

    private List<SkinData> m_skinData = new List<SkinData>();
    private int skin_Index;
    private int select_Index;
    public UIContent m_content;
    public Text playerGold;
    public Text playerKill;
    public HorizontalLayoutGroup layoutGroup;

    /// <summary>
    /// Index of the item whose info view is open, or -1 when none is open; OpenInfo and CloseInfo
    /// keep it in step with the OpenInfo flags.
    /// </summary>
    private int info_Index;
    private int buy_index;

    /// <summary>
    /// Must run before Reset or UpdateData, which index m_skinData and m_content by the same
    /// position i.
    /// </summary>
    public override void SetEvent()
    {
        UIEventButton eventButton = UIEventManger.Instance[panelName]["Button_BackMainMenu"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += CloseMenu;
        eventButton = UIEventManger.Instance[panelName]["Button_Iap"].GetComponent<UIEventButton>();
        eventButton.onButtonClick += OpenIap;

        info_Index = -1;

        DataSave save = DataCenter.Save();
        skin_Index = save.CurAvatar;
        int count = DataCenter.Conf().GetAvatarDataSize();
        m_content.InstantiateNum(count);
        Debug.Log("UIChangeSkinMenuControl InstantiateNum");

        // Clearing first makes a repeated call rebuild the list instead of appending a second set
        // of entries.
        m_skinData.Clear();

        for (int i = 0; i < count; i++)
        {
            SkinData data = new SkinData
            {
                avatarData = DataCenter.Conf().GetAvatarData(i),
                onSelectSkin = SelectSkin,
                onCloseInfo = CloseInfo,
                onOpenInfo = OpenInfo,
                index = i,
                have = false,
                saleGold = string.Empty,
                saleKill = string.Empty
            };
            m_skinData.Add(data);
        }
        Debug.Log("UIChangeSkinMenuControl SetEvent end");
    }

    /// <summary>
    /// Refreshes both balances every frame, so a purchase shows up without an explicit refresh.
    /// </summary>
    void Update()
    {

        playerGold.text = DataCenter.Save().Money.ToString();
        playerKill.text = DataCenter.Save().Crystal.ToString();
    }

    /// <summary>
    /// For each index, copies price and ownership from the save's sell info into the SkinData and
    /// its avatar config. It then pushes each entry to its item together with the current avatar
    /// index.
    /// </summary>
    public void UpdateData()
    {
        skin_Index = DataCenter.Save().CurAvatar;
        DataSave save = DataCenter.Save();
        for (int i = 0; i < m_skinData.Count; i++)
        {

            m_skinData[i].avatarData.costGold = save.GetSellInfo(i).costGold.ToString();
            m_skinData[i].avatarData.costChicken = save.GetSellInfo(i).costChicken.ToString();
            m_skinData[i].have = save.AvatarInfo(i);
            m_skinData[i].gold = save.GetSellInfo(i).costGold;
            m_skinData[i].kill = save.GetSellInfo(i).costChicken;

            // A discount below 1 scales only the gold price. For example, costGold 1000 with
            // discount 0.8 gives 800, which becomes both the sale label and the gold charged.
            // Convert.ToInt32 rounds halves to even, so 125 at 0.5 gives 62. The kill price is not
            // discounted.
            float percent = save.GetSellInfo(i).discount;
            if (percent < 1.0f)
            {
                float gold = save.GetSellInfo(i).costGold * percent;

                m_skinData[i].saleGold = System.Convert.ToInt32(gold).ToString();
                m_skinData[i].gold = System.Convert.ToInt32(gold);
            }
            else
            {
                m_skinData[i].saleGold = string.Empty;
            }

            // k is a per-iteration copy of i captured by the lambda, which Execute invokes on the
            // item's ISetSkinData handlers.
            int k = i;
            ExecuteEvents.Execute<ISetSkinData>(m_content[k], null, (h, t) =>
            {
                h.SetData(m_skinData[k], skin_Index);
            });
        }
    }

    /// <summary>
    /// Uses buy_index from the last BuyAvatar request sent by SelectSkin; before any purchase it is
    /// 0, the first skin.
    /// </summary>
    public void OpenSkinGet()
    {
        UIChangeSkinGetMenuControl panel = UIEventManger.Instance["ChangeSkin_GetMenu"].GetComponent<UIChangeSkinGetMenuControl>();
        panel.Open(-1);
        panel.SetData(m_skinData[buy_index]);
    }

    /// <summary>
    /// Centres the current avatar's item in the viewport, assuming items 250 wide plus the layout
    /// spacing, then clamps the position. For example, with spacing 50, a viewport 1000 wide and
    /// skin_Index 3, pos.x is -900 + 500 - 125 = -525. With skin_Index 0 it would be 375, which is
    /// clamped to 0.
    /// </summary>
    private void InitPos()
    {
        int count = DataCenter.Conf().GetAvatarDataSize();

        ScrollRect scroll = GetComponentInChildren<ScrollRect>();
        Vector2 pos = scroll.content.anchoredPosition;
        RectTransform viewPort = scroll.viewport;
        float imageWidth = 250 + layoutGroup.spacing;


        // The 125 subtracted is half an item's width, so the item's centre, not its left edge,
        // lands on the viewport's centre.
        pos.x = -skin_Index * imageWidth + viewPort.rect.width/2 - 125;


        // max is the most negative allowed position. With 10 items of width 300 in a 1000-wide
        // viewport whose offsetMax.x is 0, max is -(3000 - 1000) = -2000.
        float max = -(count * imageWidth - viewPort.rect.width + viewPort.offsetMax.x);

        if (pos.x > 0)
            pos.x = 0;
        else if (pos.x < max)
            pos.x = max;

        scroll.content.anchoredPosition = pos;
    }

    /// <summary>
    /// Reopens the panel UIEventManger recorded as before_panel and refreshes it; that panel must
    /// carry a UIMainMenuControl.
    /// </summary>
    void CloseMenu(GameObject obj)
    {
        Close(-1);
        UIMainMenuControl panel = UIEventManger.Instance[UIEventManger.Instance.before_panel].GetComponent<UIMainMenuControl>();
        panel.Open(-1);
        panel.UpdateData();
        
        Debug.Log(" UIChangeSkinMenClose");
    }

    /// <summary>
    /// Gold is checked before Crystal, so a player short of both sees error 0. Both limits are
    /// compared against the already-discounted prices in m_skinData. ConcentOpen is called before
    /// each server request.
    /// </summary>
    void SelectSkin(GameObject obj)
    {
        Debug.Log(" SelectSkin");

        
        UISkinButton button = obj.GetComponent<UISkinButton>();
        if (button.have)
        {
            UIGamePublicControl.Instance.ConcentOpen();
            wsProtocalManager.Instance.SendRequest(Command.Type.SelectAvatar, button.index);
        }
        else
        {
            if (DataCenter.Save().Money < m_skinData[button.index].gold)
            {
                UIChangeSkinErrorMenuControl panel = UIEventManger.Instance["ChangeSkin_ErrorMenu"].GetComponent<UIChangeSkinErrorMenuControl>();
                panel.Open(-1);
                panel.SetData(0);
            }
            else if (DataCenter.Save().Crystal < m_skinData[button.index].kill)
            {
                UIChangeSkinErrorMenuControl panel = UIEventManger.Instance["ChangeSkin_ErrorMenu"].GetComponent<UIChangeSkinErrorMenuControl>();
                panel.Open(-1);
                panel.SetData(1);
            }
            else
            {
                UIGamePublicControl.Instance.ConcentOpen();

                // Stored so OpenSkinGet can later show the skin that was bought.
                buy_index = button.index;
                wsProtocalManager.Instance.SendRequest(Command.Type.BuyAvatar, buy_index);

            }
        }

    }

    /// <summary>
    /// Toggles the clicked item's info view and closes any other open view first. For example, with
    /// item 2 open, clicking item 5 closes 2, opens 5 and sets info_Index to 5; clicking item 5
    /// again closes it and sets info_Index to -1.
    /// </summary>
    void OpenInfo(GameObject obj)
    {
        UISkinButtonInfo button = obj.GetComponent<UISkinButtonInfo>();
        if (info_Index >= 0)
        {
            if (info_Index != button.index)
            {
                m_skinData[info_Index].OpenInfo = false;
                ExecuteEvents.Execute<ISetSkinData>(m_content[info_Index], null, (h, t) =>
                {
                    h.SetData(m_skinData[info_Index], skin_Index);
                });
                info_Index = -1;

            }
        }

        if (button.OpenInfo)
        {
            m_skinData[button.index].OpenInfo = false;
            ExecuteEvents.Execute<ISetSkinData>(m_content[button.index], null, (h, t) =>
            {
                h.SetData(m_skinData[button.index], skin_Index);
            });
            info_Index = -1;
        }

        else
        {
            m_skinData[button.index].OpenInfo = true;
            ExecuteEvents.Execute<ISetSkinData>(m_content[button.index], null, (h, t) =>
            {
                h.SetData(m_skinData[button.index], skin_Index);
            });
            info_Index = button.index;

        }
        Debug.Log(" OpenInfo");
    }
    /// <summary>
    /// Closes the item recorded in info_Index, whichever item raised the event; does nothing when
    /// info_Index is -1.
    /// </summary>
    void CloseInfo(GameObject obj)
    {
        if (info_Index >= 0)
        {
            m_skinData[info_Index].OpenInfo = false;
            ExecuteEvents.Execute<ISetSkinData>(m_content[info_Index], null, (h, t) =>
            {
                h.SetData(m_skinData[info_Index], skin_Index);
            });
            info_Index = -1;
        }

        Debug.Log(" CloseInfo");
    }

    /// <summary>
    /// Opens the shared one-button frame with no title, centred text and fixed localization keys
    /// for its text and button label.
    /// </summary>
    void OpenIap(GameObject obj)
    {
        UIOneButtonFrame panel = UIEventManger.Instance["UIOneButtonFrame"].GetComponent<UIOneButtonFrame>();
        panel.Open(-1);
        UIFrameData data = new UIFrameData();
        data.title = string.Empty;
        data.text = "mainpage_0008";
        data.buttonText = "options_boundaccount_logout_0003";
        data.okExit = true;
        data.textAnchor = TextAnchor.MiddleCenter;

        panel.SetData(data);
    }

    /// <summary>
    /// InitPos runs on skin_Index as last stored by SetEvent or UpdateData, because UpdateData
    /// reloads it from the save only afterwards.
    /// </summary>
    public void Reset()
    {
        InitPos();
        UpdateData();
    }
}
