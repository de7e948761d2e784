/*
 * Sends the player's UUID with the skin index to buy. The answer replaces ownership, the current
 * skin and both balances in the save, closes the waiting overlay, refreshes the skin shop and
 * opens its purchase view.
 */
namespace OMH2
{
    /// <summary>
    /// Buys a skin; the answer's balances and ownership refresh the shop and the bought skin shows.
    /// </summary>
    public class wsProtoclBuyAvatar : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proBuyAvatar pro = new proBuyAvatar();
            pro.Uid = DataCenter.Save().GetUUID();
            // args[0] must be a boxed int; any other type throws on this cast.
            pro.curAvatar = (int)args[0];
            return GetByteArray<proBuyAvatar>(pro, (int)Command.Type.BuyAvatar);
        }

        public override bool SetRespone(byte[] data)
        {
            proBuyAvatar res = GetObject<proBuyAvatar>(data);
            DataSave save = DataCenter.Save();
            // A missing ownership array becomes empty, so later reads never meet null.
            save.isHaves = res.isHaves ?? new bool[0];
            save.CurAvatar = res.curAvatar;
            save.Money = res.Gold;
            save.Crystal = res.Chicken;
            UIGamePublicControl.Instance.ConcentClose();
            UIChangeSkinMenuControl shop = UIEventManger.Instance["ChangeSkin_Menu"].GetComponent<UIChangeSkinMenuControl>();
            shop.UpdateData();
            shop.OpenSkinGet();
            return true;
        }
    }
}
