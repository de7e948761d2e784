namespace OMH2
{
    /// <summary>
    /// The battle scene is up: the server answers with the seconds until the zone spreads.
    /// </summary>
    public class wsProtoclTellServerToEnterGame : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proTellServerToEnterGame pro = new proTellServerToEnterGame();
            pro.Uid = DataCenter.Save().GetUUID();
            return GetByteArray<proTellServerToEnterGame>(pro, (int)Command.Type.TellServerToEnterGame);
        }

        public override bool SetRespone(byte[] data)
        {
            DataCenter.State().survivalNextSpreadTime = GetObject<proTellServerToEnterGame>(data).nextSpreadTime;
            return true;
        }
    }
}
