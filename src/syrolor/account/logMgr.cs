/// <summary>
/// The account code's log: writes through Unity's Debug.Log.
/// </summary>
public class logMgr
{
    public static void Log(string message)
    {
        UnityEngine.Debug.Log(message);
    }
}
