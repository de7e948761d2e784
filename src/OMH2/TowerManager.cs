/*
 * Keeps a static TowerManager instance and, in Awake, copies the world positions of four named
 * scene markers into tower position fields. DoSpawnTowers calls the UNet command CmdSpawnTowers,
 * which runs on the server, instantiates red and blue base and tower prefabs from Resources at
 * those positions, and network-spawns each so clients receive them. Awake must run first so the
 * positions are set.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace OMH2
{
    public partial class TowerManager : NetworkBehaviour
    {
        private static TowerManager m_instance;
        private bool m_hasSpawnTowers;

        // 倒计时计时器
        private float m_startTimer = 10;
        private float m_startTimeCounter;

        private void Awake()
        {
            // Only the first instance to wake is stored; a later one still runs Awake, but
            // Instance keeps returning the first.
            if (m_instance == null)
            {
                m_instance = this;
            }

            // GameObject.Find returns null for a missing name, and reading transform then throws,
            // leaving the later positions unset.
            towerBaseRedPosition = GameObject.Find("TowerBaseRedPoint").transform.position;
            towerBaseBluePosition = GameObject.Find("TowerBaseBluePoint").transform.position;
            tower01RedPosition = GameObject.Find("Tower01RedPoint").transform.position;
            tower01BluePosition = GameObject.Find("Tower01BluePoint").transform.position;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public static TowerManager Instance
        {
            get
            {
                return m_instance;
            }
        }

        [Command]
        void CmdSpawnTowers()
        {
            GameObject TowerBaseRed = (GameObject)Instantiate(Resources.Load<GameObject>("Models/Tower/TowerBaseRed"), towerBaseRedPosition, Quaternion.identity);
            NetworkServer.Spawn(TowerBaseRed);

            GameObject TowerBaseBlue = (GameObject)Instantiate(Resources.Load<GameObject>("Models/Tower/TowerBaseBlue"), towerBaseBluePosition, Quaternion.identity);
            NetworkServer.Spawn(TowerBaseBlue);

            GameObject TowerRed = (GameObject)Instantiate(Resources.Load<GameObject>("Models/Tower/TowerRed"), tower01RedPosition, Quaternion.identity);
            NetworkServer.Spawn(TowerRed);

            GameObject TowerBlue = (GameObject)Instantiate(Resources.Load<GameObject>("Models/Tower/TowerBlue"), tower01BluePosition, Quaternion.identity);
            NetworkServer.Spawn(TowerBlue);
        }

        public void DoSpawnTowers()
        {
            CmdSpawnTowers();
        }
    }
}
