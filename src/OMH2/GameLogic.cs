using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace OMH2
{
    /// <summary>
    /// The battle scene's logic: places a player per entry of the server's Start, the local one
    /// by the account's uid, keeps them by uid, moves the camera and shows the match's result.
    /// Instance is set while it lives.
    /// </summary>
    public class GameLogic : MonoBehaviour
    {
        public enum CameraStateType
        {
            MoveToTarget,
            MoveToPosition,
        }

        private static GameLogic s_instance = null;

        public static GameLogic Instance
        {
            get { return s_instance; }
        }

        public Dictionary<string, Character> allPlayer = new Dictionary<string, Character>();
        public Player player;
        public int alivePlayerCount;
        public GameItemManager GameItemManager { get; private set; }

        public CameraStateType CameraState = CameraStateType.MoveToTarget;
        public Vector3 CameraMovePosition;
        public Transform CameraMoveTarget;
        public Camera battleCamera;
        public Vector3 cameraOffset = new Vector3(0, 12, -8);
        public float cameraSpeed = 5;

        public GameObject shootCancleButton;
        public Image putItemPreview;
        public bool showItemPreview;
        public bool changeItem;

        public GameObject resultPanel;
        public UIGameOverReward reward;

        void Awake()
        {
            s_instance = this;
            GameItemManager = new GameItemManager();
        }

        void Start()
        {
            proStart start = DataCenter.State().startInfo;
            foreach (proStart.PlayerStartInfo info in start.playerInfos)
            {
                proListPlayers.PlayerInfo lobby = DataCenter.State().lobbyPlayers.Find(p => p.Uid == info.Uid);
                GameObject body = Instantiate(Resources.Load<GameObject>("Prefabs/Player"), new Vector3(info.X, 0, info.Z), Quaternion.identity);
                Player one = new Player();
                one.Initialize(body);
                one.uid = info.Uid;
                one.name = lobby != null ? lobby.userName : info.Uid;
                body.name = one.name;
                one.isLocalPlayer = info.Uid == DataCenter.Save().GetUUID();
                one.avatarType = (Defined.AvatarType)(lobby != null ? lobby.curAvatar : 0);
                one.hpMax = info.hpMax;
                one.hp = info.Hp;
                one.defMax = info.defMax;
                one.shieldValue = info.Def;
                allPlayer[info.Uid] = one;
                if (one.isLocalPlayer)
                {
                    player = one;
                }
            }
            alivePlayerCount = allPlayer.Count;
            UISurvivalModeManager.Instance.UpdatePersonInfo(alivePlayerCount, allPlayer.Count);
            CameraMoveTarget = player.GetTransform();
            battleCamera.transform.position = CameraMoveTarget.position + cameraOffset;
            battleCamera.transform.LookAt(CameraMoveTarget.position);
            wsProtocalManager.Instance.SendRequest(Command.Type.TellServerToEnterGame);
            wsProtocalManager.Instance.StartUpdateGameProperty();
        }

        /// <summary>
        /// The camera follows its target, or glides to the aimed position.
        /// </summary>
        void LateUpdate()
        {
            Vector3 target = CameraState == CameraStateType.MoveToPosition || CameraMoveTarget == null
                ? CameraMovePosition : CameraMoveTarget.position;
            battleCamera.transform.position = Vector3.Lerp(battleCamera.transform.position, target + cameraOffset, cameraSpeed * Time.deltaTime);
        }

        public Camera GetCamera()
        {
            return battleCamera;
        }

        /// <summary>
        /// The failed dialog's way to the result: asks the server for the match's statistics and
        /// waits for them (ShowResult).
        /// </summary>
        public void RequestResult()
        {
            UIGamePublicControl.Instance.ConcentOpen();
            wsProtocalManager.Instance.SendRequest(Command.Type.GetBattleStatis);
        }

        /// <summary>
        /// The end of the match: the reward row (crystal and gold earned, -1 past the daily limit)
        /// and the share card.
        /// </summary>
        public void ShowResult(int crystal, int gold)
        {
            resultPanel.SetActive(true);
            reward.SetReward(crystal, gold);
        }

        /// <summary>
        /// Leaves the match for the main menu; the login scene logs in again by itself.
        /// </summary>
        public void BackToMenu()
        {
            wsProtocalManager.Instance.isGameStart = false;
            DataCenter.State().RemoveAllLobbyPlayer();
            SceneManager.LoadScene("UIGameLogin");
        }

        void OnDestroy()
        {
            s_instance = null;
        }
    }
}
