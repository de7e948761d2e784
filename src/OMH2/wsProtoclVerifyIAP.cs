/*
 * Sends a store receipt with the player's id; from the answer the saved gold and crystal are set,
 * the waiting overlay closes and the reward popup opens showing the gold the purchase added.
 */
namespace OMH2
{
    /// <summary>
    /// A paid purchase's receipt: the server checks it and the coins come with the reward popup.
    /// </summary>
    public class wsProtoclVerifyIAP : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proVerifyIAP pro = new proVerifyIAP();
            pro.Uid = DataCenter.Save().GetUUID();
            pro.verifyText = (string)args[0];
            return GetByteArray<proVerifyIAP>(pro, (int)Command.Type.VerifyIAP);
        }

        public override bool SetRespone(byte[] data)
        {
            proVerifyIAP res = GetObject<proVerifyIAP>(data);
            // Money and Crystal are assigned, not added to, so the server's totals replace the
            // local balances.
            DataCenter.Save().Money = res.Gold;
            DataCenter.Save().Crystal = res.Chicken;
            UIGamePublicControl.Instance.ConcentClose();
            IapGetGoldMenuControl reward = UIEventManger.Instance["IapGetGold_Menu"].GetComponent<IapGetGoldMenuControl>();
            reward.Open(-1);
            reward.SetData(res.getGold.ToString());
            return true;
        }
    }
}
