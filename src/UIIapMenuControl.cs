/*
 * Builds a four-slot shop panel, fills the slots from DataCenter, and sends each slot click either
 * to the ad content or to an in-app purchase request. SetEvent wires the back button and creates
 * the entries with fixed icons and indexes 0 to 3. It then has the UIContent instantiate that many
 * children. SetData overwrites gold and button text and pushes each entry to its child through
 * ISetIapData. SetEvent calls SetData only when productGoldList already has entries; otherwise the
 * slots keep their placeholder values until SetData is called.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIIapMenuControl : UIPanelControl
{

    /// <summary>
    /// Offer entries in slot order; each entry's index equals its position, which SetData and
    /// ClickButton rely on to map slot i to product list entry i - 1.
    /// </summary>
    List<IapData> m_IapData = new List<IapData>();

    public string buttonKey;

    public GameObject m_content;

    public override void SetEvent()
    {
        var btnBack = UIEventManger.Instance[panelName]["Button_Back"].GetComponent<UIEventButton>();
        btnBack.onButtonClick += CloseMenu;

        // Slot 0 is the ad offer: its button text is the buttonKey with m_buttonLocal true, and
        // SetData fills its gold and cooldown from the save data rather than the product lists.
        var iapData = new IapData();
        iapData.onOk += ClickButton;
        iapData.iconName = "icon_tv_big";
        iapData.cdTime = 0;
        iapData.index = 0;
        iapData.gold = "500";
        iapData.m_buttonLocal = true;
        iapData.buttonText = buttonKey;

        m_IapData.Add(iapData);

        iapData = new IapData();
        iapData.onOk += ClickButton;
        iapData.iconName = "icon_60coin";
        iapData.cdTime = 0;
        iapData.index = 1;
        iapData.gold = string.Empty;
        iapData.m_buttonLocal = false;
        iapData.buttonText = string.Empty;
        m_IapData.Add(iapData);

        iapData = new IapData();
        iapData.onOk += ClickButton;
        iapData.iconName = "icon_coinbag";
        iapData.cdTime = 0;
        iapData.index = 2;
        iapData.gold = string.Empty;
        iapData.m_buttonLocal = false;
        iapData.buttonText = string.Empty;
        m_IapData.Add(iapData);

        iapData = new IapData();
        iapData.onOk += ClickButton;
        iapData.iconName = "icon_coinbagplus";
        iapData.cdTime = 0;
        iapData.index = 3;
        iapData.gold = string.Empty;
        iapData.m_buttonLocal = false;
        iapData.buttonText = string.Empty;
        m_IapData.Add(iapData);

        UIContent content = m_content.GetComponent<UIContent>();
        content.InstantiateNum(m_IapData.Count);

        if (DataCenter.State().productGoldList.Count > 0)
        {
            SetData();
        }

    }
    public void SetData()
    {

        m_IapData[0].cdTime = DataCenter.Save().AdTime;
        m_IapData[0].gold = DataCenter.Save().AdGold;
        // Product list entry i lands in slot i + 1, so with four entries in m_IapData these loops
        // need lists of at most three items.
        for (int i = 0; i < DataCenter.State().productGoldList.Count; i++)
        {
            m_IapData[i + 1].gold = DataCenter.State().productGoldList[i];
        }

        for (int i = 0; i < DataCenter.State().productIdMoneyList.Count; i++)
        {
            m_IapData[i + 1].buttonText = DataCenter.State().productIdMoneyList[i];
        }

        UIContent content = m_content.GetComponent<UIContent>();
        for (int i = 0; i < m_IapData.Count; i++)
        {
            // Execute runs the handler synchronously, so capturing the loop variable i still hands
            // each child its own entry.
            ExecuteEvents.Execute<ISetIapData>(content[i], null, (evt, t) => { evt.SetData(m_IapData[i]); });
        }
    }

    void Update()
    {

    }

    void CloseMenu(GameObject obj)
    {
        Close(-1);
        ResetScroll();
        Debug.Log("CloseMenu");
    }

    /// <summary>
    /// Scrolls the offers back to the top.
    /// </summary>
    public void ResetScroll()
    {
        GetComponentInChildren<ScrollRect>().verticalNormalizedPosition = 1;
    }

    /// <summary>
    /// Slot 0 opens the ad content; any other slot buys the product at position index - 1, e.g.
    /// slot 2 sends productIdList[1] and productPriceList[1].
    /// </summary>
    void ClickButton(GameObject obj)
    {
        var slot = obj.GetComponent<UIIapData>();
        Debug.Log("iap ClickButton " + slot.index);
        if (slot.index == 0)
        {
            TapjoyControl.Instance.ShowContent();
        }
        else
        {
            int number = slot.index - 1;
            OMH2.wsProtocalManager.Instance.StartBuyIap(DataCenter.State().productIdList[number], DataCenter.State().productPriceList[number]);
            UIGamePublicControl.Instance.ConcentOpen();
        }
    }

}
