using System.Collections.Generic;

/// <summary>
/// The client's data: Save() what the account holds, State() the state of this run, Conf() the
/// config tables.
/// </summary>
public class DataCenter
{
    private static SaveData s_save = new SaveData();
    private static StateData s_state = new StateData();
    private static ConfData s_conf;

    public static SaveData Save()
    {
        return s_save;
    }

    public static StateData State()
    {
        return s_state;
    }

    public static ConfData Conf()
    {
        if (s_conf == null)
        {
            s_conf = new ConfData();
        }
        return s_conf;
    }

    /// <summary>
    /// The account: the login sets uid, requests read it through GetUUID().
    /// </summary>
    public class SaveData
    {
        public string uid = string.Empty;

        public string GetUUID()
        {
            return uid;
        }
    }

    public class StateData
    {
        public short serverFrameNum;

        public void RemoveAllLobbyPlayer()
        {
        }
    }

    public class ConfData
    {
    }
}
