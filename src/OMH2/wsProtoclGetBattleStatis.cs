namespace OMH2
{
    /// <summary>
    /// The match's result: rank, kills and the rewards, shown on the end of match panel.
    /// </summary>
    public class wsProtoclGetBattleStatis : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proGetBattleStatis pro = new proGetBattleStatis();
            pro.Uid = DataCenter.Save().GetUUID();
            return GetByteArray<proGetBattleStatis>(pro, (int)Command.Type.GetBattleStatis);
        }

        public override bool SetRespone(byte[] data)
        {
            proGetBattleStatis res = GetObject<proGetBattleStatis>(data);
            DataSave save = DataCenter.Save();
            // The answer holds the new balances; the reward row shows what the match earned, or
            // the daily limit once it is reached.
            int gold = res.Gold - save.Money;
            int crystal = res.Chicken - save.Crystal;
            if (gold == 0 && res.dailyGetGold >= res.maxDailyGetGold)
            {
                gold = -1;
            }
            if (crystal == 0 && res.dailyGetChicken >= res.maxDailyGetChicken)
            {
                crystal = -1;
            }
            save.Money = res.Gold;
            save.Crystal = res.Chicken;
            save.dailyGetGold = res.dailyGetGold;
            save.maxDailyGetGold = res.maxDailyGetGold;
            save.dailyGetChicken = res.dailyGetChicken;
            save.maxDailyGetChicken = res.maxDailyGetChicken;
            DataCenter.State().battleStatistic.rank = res.Rank;
            DataCenter.State().battleStatistic.kill = res.Kill;
            wsProtocalManager.Instance.isGameStart = false;
            UIGamePublicControl.Instance.ConcentClose();
            GameLogic.Instance.ShowResult(crystal, gold);
            return true;
        }
    }
}
