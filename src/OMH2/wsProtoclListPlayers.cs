/*
 * Sends an empty request. Each answer replaces the room's player list, records the room maximum,
 * and writes count against maximum into the overlay text, for example 3 and 8.
 */
namespace OMH2
{
    /// <summary>
    /// The players waiting in the room, shown on the waiting overlay.
    /// </summary>
    public class wsProtoclListPlayers : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            return GetByteArray<proListPlayers>(new proListPlayers(), (int)Command.Type.ListPlayers);
        }

        public override bool SetRespone(byte[] data)
        {
            proListPlayers res = GetObject<proListPlayers>(data);
            DataState state = DataCenter.State();
            // Cleared first, so players who left drop out instead of piling up.
            state.RemoveAllLobbyPlayer();
            state.lobbyPlayers.AddRange(res.allPlayers);
            state.playerNumMax = res.Max;
            UIGamePublicControl.Instance.GetComponentInChildren<LocalizationControl>().SetText("match_players_0001", state.lobbyPlayers.Count, res.Max);
            return true;
        }
    }
}
