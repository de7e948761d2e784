/*
 * Holds the single WebSocketSharp connection to the game server. Creating the instance connects at
 * once, so url must be set before Instance is first read. Incoming binary messages are split into
 * records and each is passed to wsProtocalManager.DoRespone. Send keeps the last payload pending
 * until it goes out on an open socket, and OnOpen resends it after a reconnect. Close without
 * reconnect puts the state into quit, after which Send drops everything.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

using WebSocketSharp;

public class WebSocketInstance
{
	/// <summary>
	/// Read each time a new socket is created in wsShakeHandsAsync.
	/// </summary>
	public static string url = String.Empty;
	public delegate void OnCallback(OMH2.Command.Type cmdType,byte[] bytes);
	public delegate void OnErrorCallback (string Message);
	public event OnCallback onCallback;
	public event OnErrorCallback onErrorCallback;
	
	public enum WS_STATE
	{
		none = 0,
		connected = 1,
		error = 2,
		closed = 3,
		quit = 4
	}
	
	private WS_STATE m_wsState = WS_STATE.none;
	private static WebSocketInstance m_instance = null;
	private WebSocketSharp.WebSocket socket;
	private int nextId = 0;
	/// <summary>
	/// Holds at most one pending payload; a newer Send replaces it.
	/// </summary>
	private byte[] lastFaidRequestData = null;
	public string myUid = String.Empty;
	
	public WebSocketInstance() 
	{
		wsShakeHandsAsync();
	}
	
	public void OnOpen(System.Object sender,System.EventArgs e)
	{
		Debug.Log("OnOpen  lastFaidRequestData :"+lastFaidRequestData);
		m_wsState = WS_STATE.connected;
		if(lastFaidRequestData!=null)
		{
			Send(lastFaidRequestData);
		}
	}
	
	public void OnMessage(System.Object sender,MessageEventArgs args)
	{
        // This is called for every message, before the robot check below.
        OMH2.wsProtocalManager.Instance.DisableConnection();

        if (OMH2.RobotManager.Instance != null)
		{
			return;
		}
		if(OMH2.wsProtocalManager.Instance!=null)
		{
			byte[] dataBuff = args.RawData;
			// Message layout: byte 0 is a status code. A nonzero status is stored as errorCode and
			// the rest of the message is ignored.
			byte status = dataBuff[0];
			
			if(status != 0x00)
			{
				OMH2.wsProtocalManager.Instance.errorCode = status;
				return;
			}
			
			// Bytes 1 and 2 hold the server frame as an Int16 in BitConverter's platform byte
			// order; negative values are not stored.
			short serverFrame = BitConverter.ToInt16(dataBuff,1);
			if(serverFrame >= 0){
				DataCenter.State().serverFrameNum = serverFrame;
			}
			
			// Records start at offset 3. Each record is a 4-byte length, a 2-byte command and then
			// a payload of length minus 2 bytes; the length counts the command but not itself. For
			// example, length 10 at index 3 puts the command at 7, 8 payload bytes at 9, and the
			// next record at 17.
			int index = 3;
			int dataLen = dataBuff.Length;
			while(index < dataLen)
			{
				int reqLen = BitConverter.ToInt32(dataBuff, index);
				// A length past the buffer's end or not above zero stops parsing of the rest of
				// the message.
				if(reqLen > dataLen-index || reqLen <= 0)
				{
					Debug.LogError("--data breaked l : "+reqLen +" Length: "+ dataLen+ "  offset : " + index);
					break;
				}
				
				int cmdType = BitConverter.ToInt16 (dataBuff, index+4);
            
				byte[] protoBuff = new byte[reqLen - 2];
				Array.Copy (dataBuff, index + 4+2, protoBuff, 0, protoBuff.Length);
			
				OMH2.wsProtocalManager.Instance.DoRespone((OMH2.Command.Type)cmdType,protoBuff);
				
				index += reqLen + 4;
			}
		}else{
			Debug.Log("------OMH2.wsProtocalManager.Instance is null!!!!!");
		}
	}
	
	public void OnError(System.Object sender,WebSocketSharp.ErrorEventArgs args)
	{
		Debug.Log("OnError: " + args.Exception);
        m_wsState = WS_STATE.error;
        OMH2.wsProtocalManager.Instance.DisableConnection();
    }
	
	public void OnClose(System.Object sender,CloseEventArgs args)
	{
		Debug.Log("OnClose: " + args);
		// Close(true) drops the socket and may show the game's dialog, and the state then becomes
		// closed. The next Send therefore finds no socket and reconnects.
		Close(true);
		m_wsState = WS_STATE.closed;
	}
	
	public void Send(byte[] data)
	{
		//--quit game
		if(m_wsState == WS_STATE.quit){
			return;
		}
		
		// This is stored first so the payload survives a failed or pending send.
		lastFaidRequestData = data;
		
		// A new socket is created only when none exists. Outside a match, and when not already on
		// UIGameLogin, lobby players are cleared and the login scene is loaded.
		if(m_wsState!=WS_STATE.connected)
		{
			// The data stays pending until OnOpen resends it.
			if(socket == null)wsShakeHandsAsync();
			if(OMH2.GameLogic.Instance == null)
			{
				if(SceneManager.GetActiveScene().name != "UIGameLogin")
				{
					DataCenter.State().RemoveAllLobbyPlayer();
					SceneManager.LoadScene("UIGameLogin");
				}
                
			}
		}
		
		// A socket that opened in the reconnect above has resent the data already; OnClose may null
		// the field meanwhile, so the socket is read once.
		WebSocketSharp.WebSocket current = socket;
		if(current!=null){
			// The payload goes out only on an open socket while it is still pending, and it is
			// then cleared.
			if(current.ReadyState == WebSocketState.Open && lastFaidRequestData != null){
				current.Send(data);
				lastFaidRequestData = null;
			}
		}else{
			Debug.Log("-----------socket is null--------------.");
		}
		nextId++;
	}
	
	public void Send(string action,LitJson.JsonData request)
	{}
	
	
	/// <summary>
	/// The first read creates the instance, and that starts the connection.
	/// </summary>
	public static WebSocketInstance Instance
	{
		get{
			//是否已经创建实例
			if(m_instance == null)
			{
				m_instance = new WebSocketInstance();

            }
            return m_instance;
		}
	}
	
	
	/// <summary>
	/// This resets nextId and replaces the socket. Handlers are attached before Connect so that
	/// events raised while connecting reach this instance.
	/// </summary>
	public void wsShakeHandsAsync()
	{
		nextId = 0;
		
		socket = new WebSocketSharp.WebSocket(url);
		socket.OnOpen    += OnOpen;
		socket.OnMessage += OnMessage;
		socket.OnClose   += OnClose;
		socket.OnError   += OnError;
		socket.Connect();
		if(socket!=null)
		{
			Debug.Log("socket ok!!!!");
		}else
		{
			Debug.Log("socket error!!!!");
		}
	}
	
	/// <summary>
	/// This does nothing when there is no socket. Without reconnect, the state becomes quit and
	/// Send stops sending; DisableConnection is called in both cases.
	/// </summary>
	public void Close(bool reconnect = false)
	{
		if(socket!=null){
			socket.Close();
			socket = null;
			if (!reconnect)
			{
				m_wsState = WS_STATE.quit;
			}else if (OMH2.GameLogic.Instance != null)
			{
				OMH2.wsProtocalManager.Instance.ShowDialog();
			}
            OMH2.wsProtocalManager.Instance.DisableConnection();
        }
	}
	
	public WS_STATE State
	{
		get{
			return m_wsState;
		}
	}
    public bool IsWebSocketConnecting
    {
        get{
			// Unlike State, this reads the socket's own ready state.
			return socket!=null && socket.ReadyState == WebSocketState.Open;
		}
	}
}
