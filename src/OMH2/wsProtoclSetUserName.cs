/*
 * Sends the chosen name with the player's id; on the answer the name the server returned is saved,
 * the waiting overlay and the name-input panel close, and the main menu opens.
 */
namespace OMH2
{
    /// <summary>
    /// The new account's nickname; once the server has it, the main menu opens.
    /// </summary>
    public class wsProtoclSetUserName : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proSetUserName pro = new proSetUserName();
            pro.Uid = DataCenter.Save().GetUUID();
            // args[0] must be a string or null; any other type throws on the cast.
            pro.userName = (string)args[0];
            return GetByteArray<proSetUserName>(pro, (int)Command.Type.SetUserName);
        }

        public override bool SetRespone(byte[] data)
        {
            proSetUserName res = GetObject<proSetUserName>(data);
            DataCenter.Save().userName = res.userName;
            UIGamePublicControl.Instance.ConcentClose();
            UIEventManger.Instance["InputName_Menu"].GetComponent<UIPanelControl>().Close(-1);
            wsProtoclLogin.OpenMainMenu();
            return true;
        }
    }
}
