namespace OMH2
{
    /// <summary>
    /// Looks for a match: the server puts the player in a room; the waiting overlay stays until
    /// the match starts.
    /// </summary>
    public class wsProtoclSearch : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proSearch pro = new proSearch();
            pro.Uid = DataCenter.Save().GetUUID();
            return GetByteArray<proSearch>(pro, (int)Command.Type.Search);
        }

        public override bool SetRespone(byte[] data)
        {
            GetObject<proSearch>(data);
            DataCenter.State().RemoveAllLobbyPlayer();
            UIGamePublicControl.Instance.ConcentOpen();
            return true;
        }
    }
}
