/*
 * Sends the player's UUID. The answer rebuilds the save's price list in the server's order,
 * replaces ownership, the current skin and both balances, then closes the main menu and opens and
 * resets the skin shop.
 */
namespace OMH2
{
    /// <summary>
    /// Skin prices and ownership; the answer opens the skin shop in place of the main menu.
    /// </summary>
    public class wsProtoclGetAvatarInfos : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proGetAvatarInfos pro = new proGetAvatarInfos();
            pro.Uid = DataCenter.Save().GetUUID();
            return GetByteArray<proGetAvatarInfos>(pro, (int)Command.Type.GetAvatarInfos);
        }

        public override bool SetRespone(byte[] data)
        {
            proGetAvatarInfos res = GetObject<proGetAvatarInfos>(data);
            DataSave save = DataCenter.Save();
            // Cleared first, so a repeated request replaces the list instead of appending
            // duplicates.
            save.sellInfos.Clear();
            foreach (proGetAvatarInfos.AvatarSellInfos info in res.avatarSellInfos)
            {
                save.sellInfos.Add(new DataSave.SellInfo { costGold = info.costGold, costChicken = info.costChicken, discount = info.Discount });
            }
            // A missing ownership array becomes empty, so later reads never meet null.
            save.isHaves = res.isHaves ?? new bool[0];
            save.CurAvatar = res.curAvatar;
            save.Money = res.Gold;
            save.Crystal = res.Chicken;

            UIGamePublicControl.Instance.ConcentClose();
            UIPanelControl main = UIEventManger.Instance["Main_Menu"].GetComponent<UIPanelControl>();
            main.Close(-1);
            // Records the main menu as the panel the shop was opened from.
            UIEventManger.Instance.before_panel = main.panelName;
            UIChangeSkinMenuControl shop = UIEventManger.Instance["ChangeSkin_Menu"].GetComponent<UIChangeSkinMenuControl>();
            shop.Open(-1);
            shop.Reset();
            return true;
        }
    }
}
