/*
 * Carries the friend-invitation protocol over the shared encrypted socket. Each public request
 * method builds a JSON object holding a moduleId and an integer msgType and sends it. Replies
 * arrive later, on their own, through OnResponseMessage. That method parses the text, branches on
 * moduleId and then on msgType, and hands the extracted fields to the matching public event.
 * Replies are never matched to the calls that caused them, and several reply kinds are only
 * logged.
 */
using System;
using System.Collections.Generic;
using LitJson;
using syrolor.account;

public class InventEventHandler : BaseEventHandler
{
    /// <summary>
    /// When true, each raw decrypted reply goes to Callback_ReciveFromServer before it is parsed.
    /// </summary>
    public bool isDebug = false;
    public String USERID = string.Empty;

    public InventEventHandler()
    {
        // socketInstance is already set here because the base constructor runs first. Each handler
        // instance adds its own subscription to the one shared socket, so two instances would both
        // handle every reply.
        socketInstance.InventMessageReceived += OnResponseMessage;
    }

    public delegate void OnLoginCallback(int success);
    public delegate void OnInventFriendsCallback(String url);
    public delegate void OnChangeFriendsInfoCallback(String userId, int online);
    public delegate void OnReciveMessageCallback(String sender, String content, long time);
    public delegate void OnGetFriendsListCallback(String friendsList);
    public delegate void OnReciveFromServerCallback(String data);

    public event OnLoginCallback Callback_Login;
    public event OnInventFriendsCallback Callback_InventFriends;
    public event OnChangeFriendsInfoCallback Callback_ChangeFriendsInfo;
    public event OnReciveMessageCallback Callback_ReciveMessageFromFriends;
    /// <summary>
    /// Subscribers get the friends array turned back into JSON text, not parsed objects.
    /// </summary>
    public event OnGetFriendsListCallback Callback_GetFriedsLists;
    public event OnReciveFromServerCallback Callback_ReciveFromServer;

    void OnResponseMessage(System.Object source, String message)
    {
        logMgr.Log("OnResponseMessage ------------- " + message);
        if(isDebug)
        {
            Callback_ReciveFromServer(message);
        }
        // Parsing comes after the debug forward, so in debug mode subscribers receive the raw text
        // even when parsing then fails.
        JsonData jsonData = JsonMapper.ToObject(message);
        // The value is read as text, so a moduleId sent as the number 105 or as the string "105"
        // both match ModuleId.InventFriends. A missing moduleId reads as an empty string, which
        // matches no branch, so the message is ignored.
        String moduleId = WebSocketUtils.getJsonString(jsonData, "moduleId");
        // A missing msgType reads as 0 before the cast.
        MessageType msgType = (MessageType)WebSocketUtils.getJsonInt(jsonData, "msgType");

        if (ModuleId.Login.Equals(moduleId)) // = = 登陆接口返回 = =
        {
            if (msgType == MessageType.Login)
            {
                int success = WebSocketUtils.getJsonInt(jsonData, "success");
                Callback_Login(success);
            }
        }
        else if (ModuleId.InventFriends.Equals(moduleId)) // = = 邀请好友接口 = =
        {
            if (msgType == MessageType.GetFriendsLists) // = = 获取好友列表返回 = =
            {
                JsonData friendsList = jsonData["friends"];
                logMgr.Log(" ---  " + friendsList.ToJson());

                int count = friendsList.Count;
                // The loop only logs each friend's userId and online flag and keeps nothing; the
                // whole array is delivered by the callback below.
                for (int i = 0; i < count; ++i)
                {
                    String userId = WebSocketUtils.getJsonString(friendsList[i], "userId");  // userId需要用来发私聊消息
                    int online = WebSocketUtils.getJsonInt(friendsList[i], "online");
                    logMgr.Log("Friends List : userId " + userId + " | online : " + online);
                }
                Callback_GetFriedsLists(friendsList.ToJson());

            }
            else if (msgType == MessageType.InventFriends) // = = 邀请好友接口返回 = =
            {
                int success = WebSocketUtils.getJsonInt(jsonData, "success");
                // Only a success value of exactly 1 raises the callback. Any other value,
                // including a missing field read as 0, raises nothing.
                if (success == 1)
                {
                    String url = WebSocketUtils.getJsonString(jsonData, "url");
                    logMgr.Log("InventFriends : url | " + url);
                    Callback_InventFriends(url);
                }
                else if (success == 0)
                {
                }
            }
            else if (msgType == MessageType.AcceptInvent) // = = 接受邀请返回 = =
            {
                logMgr.Log(message);

                int success = WebSocketUtils.getJsonInt(jsonData, "success");
                // An accepted invitation is only logged; no event is raised for it.
                if (success == 1)
                {
                    String userId = WebSocketUtils.getJsonString(jsonData, "userId");
                    int online = WebSocketUtils.getJsonInt(jsonData, "online");
                    String tag = WebSocketUtils.getJsonString(jsonData, "tag");
                    logMgr.Log("userId ： " + userId + " | online ： " + online + " | tag : " + tag);
                    logMgr.Log(message);
                }
                else if (success == 0)
                {
                    ErrorCode error = (ErrorCode)WebSocketUtils.getJsonInt(jsonData, "error");
                    if (error == ErrorCode.InventFail) { }
                    else if (error == ErrorCode.AlreadyFriends) { }
                }

            }
            else if (msgType == MessageType.RefuseInvent) // = = 拒绝邀请接收 = =
            {
            }
            else if (msgType == MessageType.ChangeFriendsInfo) // = = 好友信息变动返回 = =
            {
                String userId = WebSocketUtils.getJsonString(jsonData, "userId");
                // online is forwarded as the raw integer and is not mapped to a bool.
                int online = WebSocketUtils.getJsonInt(jsonData, "online");
                Callback_ChangeFriendsInfo(userId, online);
                logMgr.Log("ChangeFriendsInfo : " + message);
            }
            else if (msgType == MessageType.SendMessageToFriends) // = = 发送消息返回 = =
            {
                int success = WebSocketUtils.getJsonInt(jsonData, "success");
                if (success == 1)
                {
                }
                else if (success == 0)
                {
                    ErrorCode error = (ErrorCode)WebSocketUtils.getJsonInt(jsonData, "error");
                    if (error == ErrorCode.FriendsOffline) { }
                    else if (error == ErrorCode.NotFriends) { }
                }
            }
            else if (msgType == MessageType.ReceiveMessageFromFriends) // = = 接收详细消息 = =
            {
                String sender = WebSocketUtils.getJsonString(jsonData, "sender");
                String content = WebSocketUtils.getJsonString(jsonData, "content");
                // time is read as a 64-bit value, so numbers beyond int range fit; a missing time
                // gives 0.
                long time = WebSocketUtils.getJsonLong(jsonData, "time");
                logMgr.Log(message);
                Callback_ReciveMessageFromFriends(sender, content, time);
            }
            else if (msgType == MessageType.DeleteFriends) // = = 删除好友返回 = =
            {
                int success = WebSocketUtils.getJsonInt(jsonData, "success");
                // A successful deletion is only logged with the returned userId; no event is
                // raised.
                if (success == 1)
                {
                    String userId = WebSocketUtils.getJsonString(jsonData, "userId");
                    logMgr.Log("delete friends : " + userId + " success");
                }
                else if (success == 0)
                {
                    ErrorCode error = (ErrorCode)WebSocketUtils.getJsonInt(jsonData, "error");
                    if (error == ErrorCode.NotFriends) { } // 证明没有处在好友列表中
                }

            }
            else
            {

            }
        }
    }



    /**
    * 登陆
    * 参数 userId 账户 (必需)
    */
    public void Login(String userId)
    {
        // The id is stored before sending, so USERID holds it even if the login reply later
        // reports failure.
        USERID = userId;
        JsonData requestData = new JsonData();
        requestData["moduleId"] = ModuleId.Login;
        // msgType is sent as an int to match the way replies are decoded, with getJsonInt and then
        // a cast to MessageType. The moduleId and msgType pair routes the reply back into the
        // matching branch of OnResponseMessage.
        requestData["msgType"] = (int)MessageType.Login;
        requestData["userId"] = USERID;
        socketInstance.Send(requestData);
    }


    /**
     * 获取好友列表
     */
    public void GetFriendsList()
    {
        JsonData requestData = new JsonData();
        // No payload is sent beyond the routing pair. The list comes back as a GetFriendsLists
        // reply and reaches subscribers through Callback_GetFriedsLists.
        requestData["moduleId"] = ModuleId.InventFriends;
        requestData["msgType"] = (int)MessageType.GetFriendsLists;
        socketInstance.Send(requestData);
    }


    /**
     * 邀请好友
     */
    public void SendInventFriends()
    {
        JsonData requestData = new JsonData();
        requestData["moduleId"] = ModuleId.InventFriends;
        // When the reply reports success 1, its url goes to Callback_InventFriends.
        requestData["msgType"] = (int)MessageType.InventFriends;
        requestData["tag"] = "test";
        socketInstance.Send(requestData);
    }


    /**
     * 接受邀请
     */
    public void AcceptInvent(string token)
    {
        JsonData requestData = new JsonData();
        requestData["moduleId"] = ModuleId.InventFriends;
        requestData["msgType"] = (int)MessageType.AcceptInvent;
        // The token is passed on unchanged. The reply lands in the AcceptInvent branch, which only
        // logs it.
        requestData["token"] = token;
        socketInstance.Send(requestData);
    }

    /**
     * 拒绝邀请
     */
    public void RefuseInvent()
    {
        JsonData requestData = new JsonData();
        requestData["moduleId"] = ModuleId.InventFriends;
        requestData["msgType"] = (int)MessageType.RefuseInvent;
        requestData["token"] = "";
        socketInstance.Send(requestData);
    }

    /**
     * 发送消息
     */
    public void SendMessageToFriends(String friendsId, String content)
    {
        JsonData requestData = new JsonData();
        requestData["moduleId"] = ModuleId.InventFriends;
        requestData["msgType"] = (int)MessageType.SendMessageToFriends;
        // The recipient is sent under the key "to", while DeleteFriends names its target "userId".
        // The outcome comes back as a SendMessageToFriends reply, which raises no event.
        requestData["to"] = friendsId;
        requestData["content"] = content;
        socketInstance.Send(requestData);
    }

    /**
     *  删除好友 
     */
    public void DeleteFriends(String friendsId)
    {
        JsonData requestData = new JsonData();
        requestData["moduleId"] = ModuleId.InventFriends;
        requestData["msgType"] = (int)MessageType.DeleteFriends;
        requestData["userId"] = friendsId;
        socketInstance.Send(requestData);
    }
}
