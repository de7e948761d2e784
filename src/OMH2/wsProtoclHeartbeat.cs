using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Heartbeat: the time from the request to its answer is the connection's round trip.
    /// </summary>
    public class wsProtoclHeartbeat : wsProtoclBase
    {
        public static float roundTrip = 0;
        private float m_sendTime = 0;

        public override byte[] GetRequest(params object[] args)
        {
            proHeartbeat pro = new proHeartbeat();
            pro.Uid = DataCenter.Save().GetUUID();
            m_sendTime = Time.realtimeSinceStartup;
            return GetByteArray<proHeartbeat>(pro, (int)Command.Type.Heartbeat);
        }

        public override bool SetRespone(byte[] data)
        {
            roundTrip = Time.realtimeSinceStartup - m_sendTime;
            return true;
        }
    }
}
