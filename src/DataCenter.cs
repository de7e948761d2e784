/// <summary>
/// The client's data: Save() what the account holds, State() the state of this run, Conf() the
/// config tables.
/// </summary>
public class DataCenter
{
    private static DataSave s_save = new DataSave();
    private static DataState s_state = new DataState();
    private static DataConf.ConfData s_conf;

    public static DataSave Save()
    {
        return s_save;
    }

    public static DataState State()
    {
        return s_state;
    }

    /// <summary>
    /// The tables are read on the first call.
    /// </summary>
    public static DataConf.ConfData Conf()
    {
        if (s_conf == null)
        {
            s_conf = new DataConf.ConfData();
        }
        return s_conf;
    }
}
