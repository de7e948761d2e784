/*
 * The request carries no fields. The answer replaces gold, crystal and the daily award flag in the
 * save, closes the waiting overlay, and opens the reward menu with the amount granted as its text.
 */
namespace OMH2
{
    /// <summary>
    /// The award for a day's share: the new balances, and the reward popup.
    /// </summary>
    public class wsProtoclDailyAward : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proDailyAward pro = new proDailyAward();
            return GetByteArray<proDailyAward>(pro, (int)Command.Type.DailyAward);
        }

        public override bool SetRespone(byte[] data)
        {
            proDailyAward res = GetObject<proDailyAward>(data);
            DataSave save = DataCenter.Save();
            // Balances are replaced, not added to; the server sends totals.
            save.Money = res.Gold;
            save.Crystal = res.Chicken;
            save.dailyCollectAward = res.dailyCollectAward;
            UIGamePublicControl.Instance.ConcentClose();
            IapGetGoldMenuControl reward = UIEventManger.Instance["IapGetGold_Menu"].GetComponent<IapGetGoldMenuControl>();
            reward.Open(-1);
            reward.SetData(res.getGold.ToString());
            return true;
        }
    }
}
