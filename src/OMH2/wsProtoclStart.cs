using UnityEngine.SceneManagement;

namespace OMH2
{
    /// <summary>
    /// The match starts: its players and their places are kept for GameLogic, and the battle
    /// scene the server names is loaded.
    /// </summary>
    public class wsProtoclStart : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            return GetByteArray<proStart>(new proStart(), (int)Command.Type.Start);
        }

        public override bool SetRespone(byte[] data)
        {
            proStart res = GetObject<proStart>(data);
            DataState state = DataCenter.State();
            state.startInfo = res;
            state.customConfig.gameMode = (Defined.GameMode)res.Mode;
            state.playerNumMax = res.playerInfos.Count;
            wsProtocalManager.Instance.isGameStart = true;
            UIGamePublicControl.Instance.ConcentClose();
            SceneManager.LoadScene(res.Scene);
            return true;
        }
    }
}
