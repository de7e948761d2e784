/*
 * Lazily creates a persistent singleton that, on Awake, points the socket at the configured URL
 * and registers one protocol object per command type. Socket-thread callbacks only set flags or
 * append to a locked queue. Update reads and clears those flags on the main thread: m_answered
 * from DisableConnection, m_showDialog from ShowDialog, and errorCode. From them it closes the
 * waiting overlay and shows notices. Two coroutines also send through SendRequest: the periodic
 * position sender and the store purchase.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// Sends each command through its protocol and the game socket. Answers arrive on the socket's
    /// thread: DoRespone queues them and Update applies them on the main thread, keeping an answer
    /// whose protocol is not ready for the next frame.
    /// </summary>
    public class wsProtocalManager : MonoBehaviour
    {
        private static wsProtocalManager m_instance = null;

        /// <summary>
        /// The first access builds a host GameObject that survives scene loads and adds this
        /// component, whose Awake then fills the protocol table before the instance is returned.
        /// </summary>
        public static wsProtocalManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    GameObject host = new GameObject("wsProtocalManager");
                    m_instance = host.AddComponent<wsProtocalManager>();
                    DontDestroyOnLoad(host);
                }
                return m_instance;
            }
        }

        /// <summary>
        /// Cleared by the battle result protocol. The Property protocol reads it when no match
        /// logic exists, to decide whether to keep an answer for later.
        /// </summary>
        public bool isGameStart = false;

        /// <summary>
        /// The status byte of a refused frame; shown to the player as a notice.
        /// </summary>
        public int errorCode = 0;

        /// <summary>
        /// A single instance per command type, reused for every request and answer. Per-protocol
        /// fields, such as the heartbeat's send time, therefore carry over from request to answer.
        /// </summary>
        private Dictionary<Command.Type, wsProtoclBase> m_protocols = new Dictionary<Command.Type, wsProtoclBase>();
        /// <summary>
        /// Shared with the socket thread; every read and write happens inside a lock on this list.
        /// </summary>
        private List<KeyValuePair<Command.Type, byte[]>> m_respones = new List<KeyValuePair<Command.Type, byte[]>>();
        /// <summary>
        /// SendRequest sets m_waiting, and DisableConnection turns it into m_answered. Update
        /// consumes m_answered exactly once to close the waiting overlay.
        /// </summary>
        private bool m_waiting = false;
        private bool m_answered = false;
        private bool m_showDialog = false;
        private Coroutine m_property;
        /// <summary>
        /// Seconds between position sends; 0.2 gives about five sends per second.
        /// </summary>
        private float m_propertyInterval = 0.2f;

        void Awake()
        {
            // The URL is assigned here from config, before any request can go out through
            // SendRequest.
            WebSocketInstance.url = TAConfig.Instance.game_socket;
            m_protocols[Command.Type.Heartbeat] = new wsProtoclHeartbeat();
            m_protocols[Command.Type.Login] = new wsProtoclLogin();
            m_protocols[Command.Type.SetUserName] = new wsProtoclSetUserName();
            m_protocols[Command.Type.GetAvatarInfos] = new wsProtoclGetAvatarInfos();
            m_protocols[Command.Type.SelectAvatar] = new wsProtoclSelectAvatar();
            m_protocols[Command.Type.BuyAvatar] = new wsProtoclBuyAvatar();
            m_protocols[Command.Type.DailyAward] = new wsProtoclDailyAward();
            m_protocols[Command.Type.GetLeaderboard] = new wsProtoclGetLeaderboard();
            m_protocols[Command.Type.VerifyIAP] = new wsProtoclVerifyIAP();
            m_protocols[Command.Type.Search] = new wsProtoclSearch();
            m_protocols[Command.Type.ListPlayers] = new wsProtoclListPlayers();
            m_protocols[Command.Type.CountdownGameStart] = new wsProtoclCountdownGameStart();
            m_protocols[Command.Type.Start] = new wsProtoclStart();
            m_protocols[Command.Type.TellServerToEnterGame] = new wsProtoclTellServerToEnterGame();
            // UpdateHp and UpdateDef share one class; the constructor argument picks which command
            // each instance serves.
            m_protocols[Command.Type.UpdateHp] = new wsProtoclUpdateHp(Command.Type.UpdateHp);
            m_protocols[Command.Type.UpdateDef] = new wsProtoclUpdateHp(Command.Type.UpdateDef);
            m_protocols[Command.Type.Property] = new wsProtoclProperty();
            m_protocols[Command.Type.GetBattleStatis] = new wsProtoclGetBattleStatis();
            m_protocols[Command.Type.GameMove] = new wsProtoclGameMove();
            m_protocols[Command.Type.GameIsFire] = new wsProtoclGameIsFire();
            m_protocols[Command.Type.GameAddHp] = new wsProtoclGameAddHp();
            m_protocols[Command.Type.GameAddMp] = new wsProtoclGameAddMp();
            m_protocols[Command.Type.GameResurge] = new wsProtoclGameResurge();
            m_protocols[Command.Type.GameIsMelee] = new wsProtoclGameIsMelee();
            m_protocols[Command.Type.GameIsShoot] = new wsProtoclGameIsShoot();
            m_protocols[Command.Type.GameIsShootOnce] = new wsProtoclGameIsShootOnce();
            m_protocols[Command.Type.GameIsMeleeOnce] = new wsProtoclGameIsMeleeOnce();
            m_protocols[Command.Type.GameIsAiming] = new wsProtoclGameIsAiming();
            m_protocols[Command.Type.GameUseItem] = new wsProtoclGameUseItem();
            m_protocols[Command.Type.GameGetItem] = new wsProtoclGameGetItem();
            m_protocols[Command.Type.GameDropItem] = new wsProtoclGameDropItem();
            m_protocols[Command.Type.GameChangeItem] = new wsProtoclGameChangeItem();
            m_protocols[Command.Type.GameSelectEmoji] = new wsProtoclGameSelectEmoji();
            m_protocols[Command.Type.GameDeadInfo] = new wsProtoclGameDeadInfo();
        }

        public void SendRequest(Command.Type type, params object[] args)
        {
            wsProtoclBase protocol;
            // An unregistered type is logged and nothing is sent, and m_waiting stays unchanged.
            if (!m_protocols.TryGetValue(type, out protocol))
            {
                Debug.LogError("No protocol for " + type);
                return;
            }
            // The flag is set before sending, so a reply that arrives at once finds a pending
            // request in DisableConnection.
            m_waiting = true;
            WebSocketInstance.Instance.Send(protocol.GetRequest(args));
        }

        /// <summary>
        /// While the local player lives in a match, its position goes to the server now and then.
        /// </summary>
        public void StartUpdateGameProperty()
        {
            // Any earlier loop is stopped first, so only one position sender runs at a time.
            StopUpdateGameProperty();
            m_property = StartCoroutine(UpdateGameProperty());
        }

        public void StopUpdateGameProperty()
        {
            StopCoroutine(m_property);
            m_property = null;
        }

        private IEnumerator UpdateGameProperty()
        {
            // The condition is checked before each send, so the loop ends when the match logic or
            // the player disappears or the player dies, and then clears m_property.
            while (GameLogic.Instance != null && GameLogic.Instance.player != null && GameLogic.Instance.player.Alive())
            {
                // The Vector3 travels boxed in the params array, and the Property protocol casts
                // args[0] back to Vector3.
                SendRequest(Command.Type.Property, GameLogic.Instance.player.GetTransform().position);
                yield return new WaitForSeconds(m_propertyInterval);
            }
            m_property = null;
        }

        /// <summary>
        /// Buys a product from the store; the store answers on the next frame, and a paid
        /// purchase's receipt goes to the server.
        /// </summary>
        public void StartBuyIap(string productId, float price)
        {
            StartCoroutine(BuyIap(productId, price));
        }

        private IEnumerator BuyIap(string productId, float price)
        {
            // Waits one frame before calling the store.
            yield return null;
            string receipt = Billing.Purchase(productId, price);
            // A null receipt means nothing was bought, so the overlay closes without contacting
            // the server.
            if (receipt == null)
            {
                UIGamePublicControl.Instance.ConcentClose();
            }
            else
            {
                SendRequest(Command.Type.VerifyIAP, receipt);
            }
        }

        /// <summary>
        /// Runs on the socket thread and only appends under the lock; no protocol code runs here.
        /// </summary>
        public void DoRespone(Command.Type type, byte[] data)
        {
            lock (m_respones)
            {
                m_respones.Add(new KeyValuePair<Command.Type, byte[]>(type, data));
            }
        }

        /// <summary>
        /// A message, an error or a close has come: the wait for an answer is over.
        /// </summary>
        public void DisableConnection()
        {
            // Only an outstanding request produces m_answered, so traffic with nothing pending
            // never closes the overlay.
            if (m_waiting)
            {
                m_waiting = false;
                m_answered = true;
            }
        }

        /// <summary>
        /// The connection broke during a game: the player is told and sent back to the login.
        /// </summary>
        public void ShowDialog()
        {
            m_showDialog = true;
        }

        void Update()
        {
            if (m_answered)
            {
                m_answered = false;
                UIGamePublicControl.Instance.ConcentClose();
            }
            List<KeyValuePair<Command.Type, byte[]>> respones;
            // The queue is copied and emptied under the lock, so SetRespone runs outside it and
            // the socket thread can keep adding answers meanwhile.
            lock (m_respones)
            {
                respones = new List<KeyValuePair<Command.Type, byte[]>>(m_respones);
                m_respones.Clear();
            }
            List<KeyValuePair<Command.Type, byte[]>> waiting = new List<KeyValuePair<Command.Type, byte[]>>();
            foreach (KeyValuePair<Command.Type, byte[]> respone in respones)
            {
                wsProtoclBase protocol;
                if (!m_protocols.TryGetValue(respone.Key, out protocol))
                {
                    // An answer with no registered protocol is dropped for good, not retried.
                    Debug.LogError("No protocol for " + respone.Key);
                }
                else if (!protocol.SetRespone(respone.Value))
                {
                    // False from SetRespone means the protocol is not ready, so the answer is kept
                    // for the next frame.
                    waiting.Add(respone);
                }
            }
            lock (m_respones)
            {
                // Deferred answers go back in front, keeping arrival order. Example: with A and B
                // queued, A deferred and C arriving during the pass, the queue becomes A, C.
                m_respones.InsertRange(0, waiting);
            }

            // The code is shown once and reset to zero. Example: errorCode 5 is formatted into the
            // localized error text, then cleared so the next frame shows nothing.
            if (errorCode != 0)
            {
                ShowNotice(StringFormat.LocalizationStringFormat("common_error_0001", errorCode).Text);
                errorCode = 0;
            }
            if (m_showDialog)
            {
                // Cleared before showing, so one ShowDialog call produces exactly one disconnect
                // notice.
                m_showDialog = false;
                ShowNotice(LocalizationT.Instance.GetText("common_disconnect_0001"));
            }
        }

        private void ShowNotice(string text)
        {
            NoticeControl.Instance.SetData(LocalizationT.Instance.GetText("common_notice_0001"), text);
            NoticeControl.Instance.Show();
        }
    }
}
