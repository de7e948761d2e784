/*
 * The request carries the player's UUID. The answer object is stored whole as the state's
 * leaderboard, with no field copying, and the waiting overlay closes.
 */
namespace OMH2
{
    /// <summary>
    /// The leaderboard, kept in DataCenter.State().
    /// </summary>
    public class wsProtoclGetLeaderboard : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proGetLeaderboard pro = new proGetLeaderboard();
            pro.Uid = DataCenter.Save().GetUUID();
            return GetByteArray<proGetLeaderboard>(pro, (int)Command.Type.GetLeaderboard);
        }

        public override bool SetRespone(byte[] data)
        {
            DataCenter.State().leaderboard = GetObject<proGetLeaderboard>(data);
            UIGamePublicControl.Instance.ConcentClose();
            return true;
        }
    }
}
