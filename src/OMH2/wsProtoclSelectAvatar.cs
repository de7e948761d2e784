/*
 * Sends the skin index given as the first argument with the player's id; the worn skin is set from
 * the server's answer rather than from the request, and then the waiting overlay closes and the
 * skin menu redraws.
 */
namespace OMH2
{
    /// <summary>
    /// Wears an owned skin.
    /// </summary>
    public class wsProtoclSelectAvatar : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proSelectAvatar pro = new proSelectAvatar();
            pro.Uid = DataCenter.Save().GetUUID();
            // args[0] must be a boxed int, since unboxing any other type throws.
            pro.curAvatar = (int)args[0];
            return GetByteArray<proSelectAvatar>(pro, (int)Command.Type.SelectAvatar);
        }

        public override bool SetRespone(byte[] data)
        {
            proSelectAvatar res = GetObject<proSelectAvatar>(data);
            DataCenter.Save().CurAvatar = res.curAvatar;
            UIGamePublicControl.Instance.ConcentClose();
            UIEventManger.Instance["ChangeSkin_Menu"].GetComponent<UIChangeSkinMenuControl>().UpdateData();
            return true;
        }
    }
}
