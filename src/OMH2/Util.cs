using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Battle flags and helpers shared by the battle scripts.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// Offline play (local moves, test items). Every battle here talks to the server, so it
        /// stays false: nothing in the program sets it.
        /// </summary>
        public static bool s_offlineMode = false;

        /// <summary>
        /// Set once the battle has started on the server; until then a server player holds no
        /// target, so it does not fire.
        /// </summary>
        public static bool s_serverJoinBattle = false;

        /// <summary>
        /// Seconds as minutes and seconds, "mm:ss": 75 gives "01:15". Negative times show "00:00".
        /// </summary>
        public static string TimeToText(float seconds)
        {
            int total = Mathf.Max(0, (int)seconds);
            return string.Format("{0:00}:{1:00}", total / 60, total % 60);
        }
    }
}
