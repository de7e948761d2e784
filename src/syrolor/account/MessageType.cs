namespace syrolor.account
{
    /// <summary>
    /// The msgType of an account socket message.
    /// </summary>
    public enum MessageType
    {
        Empty = 0,
        Login = 1,
        GetFriendsLists = 2,
        InventFriends = 3,
        AcceptInvent = 4,
        RefuseInvent = 5,
        ChangeFriendsInfo = 6,
        SendMessageToFriends = 7,
        ReceiveMessageFromFriends = 8,
        DeleteFriends = 9,
    }

    /// <summary>
    /// The error of an answer with success 0.
    /// </summary>
    public enum ErrorCode
    {
        InventFail = 1,
        AlreadyFriends = 2,
        NotFriends = 3,
        FriendsOffline = 4,
    }
}
