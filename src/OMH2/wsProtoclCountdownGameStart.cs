namespace OMH2
{
    /// <summary>
    /// The room is full: the seconds until the match starts, on the waiting overlay.
    /// </summary>
    public class wsProtoclCountdownGameStart : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            return GetByteArray<proCountdownGameStart>(new proCountdownGameStart(), (int)Command.Type.CountdownGameStart);
        }

        public override bool SetRespone(byte[] data)
        {
            proCountdownGameStart res = GetObject<proCountdownGameStart>(data);
            UIGamePublicControl.Instance.GetComponentInChildren<LocalizationControl>().SetText("match_countdown_0001", res.Time);
            return true;
        }
    }
}
