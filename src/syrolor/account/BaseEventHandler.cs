/*
 * Base class for handlers that use the shared SyrolorWebSocket; the constructor fetches the single
 * instance. Responses can be buffered in a dictionary keyed by MessageType and later taken out
 * with FetchData or FetchNextData. Only one response per type is held, because a newer one
 * replaces the older, and each fetch removes what it returns.
 */
using System;
using System.Collections.Generic;
using LitJson;
using syrolor.account;
using WebSocketSharp;

public class BaseEventHandler
{
    protected SyrolorWebSocket socketInstance;

    protected Dictionary<MessageType, JsonData> responseDatas;

    public BaseEventHandler()
    {
        socketInstance = SyrolorWebSocket.getInstance();
        responseDatas = new Dictionary<MessageType, JsonData>();
    }

    public void Send(JsonData data)
    {
        socketInstance.Send(data);
        // The log line is written after sending and uses jsonToString, which quotes every value,
        // so it can differ from the JSON actually sent.
        logMgr.Log("Send: " + WebSocketUtils.jsonToString(data));
    }

    protected void CallResopnseEvent(ResopnseHandler handler, JsonData respose)
    {
        if (handler != null)
        {
            handler(respose);
        }
    }

    public bool HasNextData()
    {
        return responseDatas != null && responseDatas.Count > 0;
    }

    /// <summary>
    /// 获取当前队列第一个数据（获取后会删除）
    /// </summary>
    /// <returns>数据或null.</returns>
    /// <param name="msgType">Message type.</param>
    public JsonData FetchNextData(out syrolor.account.MessageType msgType)
    {
        JsonData response = null;
        msgType = MessageType.Empty;

        if (HasNextData())
        {
            // This takes whichever key the dictionary enumerates first, which is not necessarily
            // the oldest response. Removing the key inside the loop works only because the loop
            // breaks before the enumerator moves on.
            foreach (var key in responseDatas.Keys)
            {
                msgType = key;
                response = responseDatas[key];

                RemoveResponseData(key);
                break;
            }
        }
        else
        {
            response = null;
        }

        return response;
    }

    /// <summary>
    /// 根据类型判断是否有数据
    /// </summary>
    /// <returns>true has data, false no data.</returns>
    public bool HasData(MessageType key)
    {
        if (responseDatas.ContainsKey(key))
            return true;
        else
            return false;
    }

    /// <summary>
    /// 根据类型获取数据（获取后会删除）
    /// </summary>
    /// <returns>数据或null.</returns>
    /// <param name="key">Key.</param>
    public JsonData FetchData(MessageType key)
    {
        JsonData data = null;

        if (HasData(key))
        {
            data = responseDatas[key];
            RemoveResponseData(key);
        }

        return data;
    }


    protected void AddResponseData(MessageType key, JsonData data)
    {
        // Removing the old entry first stops Add from throwing on a duplicate key, so the latest
        // response for a type wins.
        if (responseDatas.ContainsKey(key))
        {
            RemoveResponseData(key);
        }

        responseDatas.Add(key, data);
    }

    protected bool RemoveResponseData(MessageType key)
    {
        return responseDatas.Remove(key);
    }



    protected void OnMessage(System.Object sender,MessageEventArgs args)
    {
        string message = args.Data;
        JsonData jsonData = JsonMapper.ToObject(message);
        // A missing msgType reads as 0 before the cast, and the parsed object is buffered under
        // that value.
        syrolor.account.MessageType msgType = (syrolor.account.MessageType)WebSocketUtils.getJsonInt(jsonData, "msgType");

        AddResponseData(msgType, jsonData);
    }
}

namespace syrolor.account
{
    public class ModuleId
    {
        /// <summary>
        /// The values are strings because a reply's moduleId is read as text and compared with
        /// Equals.
        /// </summary>
        public const String Login = "1";  // 登陆接口
        public const String InventFriends = "105";  // 邀请好友接口
    }
}
