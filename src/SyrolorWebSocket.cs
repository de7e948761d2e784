/*
 * Holds one shared WebSocket connection to the account server address set in TAConfig. Outgoing
 * JSON is serialized, encrypted with XXTEA using the configured key and sent as binary. Each
 * incoming frame is decrypted back to text and passed to the InventMessageReceived subscribers.
 * getInstance creates and connects the instance the first time it is called, and Connect replaces
 * the socket.
 */
using System;
using WebSocketSharp;
using WebSocketSharp.Net;
using LitJson;

public class SyrolorWebSocket
{
    public delegate void OnCallback(String moduleId, String msgType, JsonData response);
    /// <summary>
    /// The event belongs to this object rather than to the socket, so subscriptions survive Connect
    /// replacing the underlying WebSocket.
    /// </summary>
    public event MessageReceivedHandler InventMessageReceived;

    private static SyrolorWebSocket instance;
    private WebSocket socket;
    
    public SyrolorWebSocket()
    {
        InitWebSocket();
    }

    public void OnOpen(System.Object sender, EventArgs args)
    {
        logMgr.Log("OnOpen " + args.ToString());
    }

    public void OnMessage(System.Object sender, MessageEventArgs args)
    {
        logMgr.Log("OnMessage: " + args.RawData.Length);
        // Decryption uses the same config key as Send, so both directions share one key.
        string message = XXTEA.Decrypt(args.RawData, TAConfig.Instance.server_account_key);
        if (InventMessageReceived != null)
        {
            InventMessageReceived(sender, message);
        }
    }

    public void OnError(System.Object sender, ErrorEventArgs args)
    {
        logMgr.Log("OnError: " + args.Exception);
    }

    public void OnClose(System.Object sender, CloseEventArgs args)
    {
        logMgr.Log("OnClose: " + args.ToString());
    }

    public void Send(JsonData request)
    {
        logMgr.Log("Send: " + request.ToJson());
        byte[] postDatas = XXTEA.Encrypt(request.ToJson(), TAConfig.Instance.server_account_key);
        socket.Send(postDatas);
    }

    public static SyrolorWebSocket getInstance()
    {
        if (instance == null)
        {
            instance = new SyrolorWebSocket();
        }
        return instance;
    }



    public void Connect()
    {
        // The old socket is closed before InitWebSocket builds, wires and connects a new one.
        socket.Close();
        InitWebSocket();
    }

    private void InitWebSocket()
    {
        logMgr.Log("InitWebSocket " + TAConfig.Instance.account_socket);

        socket = new WebSocket(TAConfig.Instance.account_socket);

        socket.OnOpen += OnOpen;
        socket.OnMessage += OnMessage;
        socket.OnClose += OnClose;
        socket.OnError += OnError;

        socket.Connect();
    }
}
