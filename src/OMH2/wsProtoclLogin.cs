/*
 * Sends the saved UUID with the device identifier. The answer overwrites the account fields in the
 * save and rebuilds the four product lists in the state. It then marks the menu as logged in,
 * closes the overlay and the login panel, and picks the next panel by whether a name came back.
 * OpenMainMenu is static, callable without a protocol instance.
 */
using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Game login: the answer fills the account and the coin shop's products; a new account goes
    /// to the nickname panel, a known one to the main menu.
    /// </summary>
    public class wsProtoclLogin : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proLogin pro = new proLogin();
            pro.Uid = DataCenter.Save().GetUUID();
            pro.deviceId = SystemInfo.deviceUniqueIdentifier;
            return GetByteArray<proLogin>(pro, (int)Command.Type.Login);
        }

        public override bool SetRespone(byte[] data)
        {
            proLogin res = GetObject<proLogin>(data);
            DataSave save = DataCenter.Save();
            save.userName = res.userName;
            save.CurAvatar = res.curAvatar;
            // A missing ownership array becomes empty, so later reads never meet null.
            save.isHaves = res.isHaves ?? new bool[0];
            save.Money = res.Gold;
            save.Crystal = res.Chicken;
            save.AdTime = res.ADAwardCdTime;
            // The ad reward amount is kept as text.
            save.AdGold = res.ADAwardGold.ToString();
            save.dailyGetGold = res.dailyGetGold;
            save.maxDailyGetGold = res.maxDailyGetGold;
            save.dailyGetChicken = res.dailyGetChicken;
            save.maxDailyGetChicken = res.maxDailyGetChicken;
            save.dailyCollectAward = res.dailyCollectAward;

            DataState state = DataCenter.State();
            // The four lists are cleared together and filled in one loop, so they stay parallel:
            // product i's id, price, gold text and description all sit at index i.
            state.productIdList.Clear();
            state.productPriceList.Clear();
            state.productGoldList.Clear();
            state.productIdMoneyList.Clear();
            // A missing product list yields no products instead of a null error.
            foreach (proLogin.IapInfos info in res.iapInfos ?? new System.Collections.Generic.List<proLogin.IapInfos>())
            {
                state.productIdList.Add(info.Id);
                state.productPriceList.Add(info.Price);
                state.productGoldList.Add(info.Gold.ToString());
                state.productIdMoneyList.Add(info.Description);
            }

            UIMenuState.m_islogin = true;
            UIGamePublicControl.Instance.ConcentClose();
            UIEventManger.Instance[UIMenuState.m_panel_login].GetComponent<UIPanelControl>().Close(-1);
            // A null or empty name marks an account that still needs a nickname.
            if (string.IsNullOrEmpty(res.userName))
            {
                UIEventManger.Instance["InputName_Menu"].GetComponent<UIPanelControl>().Open(-1);
            }
            else
            {
                OpenMainMenu();
            }
            return true;
        }

        /// <summary>
        /// The main menu with the account's data; the server's notices show the first time.
        /// </summary>
        public static void OpenMainMenu()
        {
            UIMainMenuControl menu = UIEventManger.Instance["Main_Menu"].GetComponent<UIMainMenuControl>();
            menu.Open(-1);
            menu.UpdateData();
            UIAfficeMenu.CheckNotice();
        }
    }
}
