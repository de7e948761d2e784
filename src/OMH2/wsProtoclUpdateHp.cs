namespace OMH2
{
    /// <summary>
    /// A heal (UpdateHp) or an armor (UpdateDef) of the local player; the answer carries the hp
    /// and shield the server settled, within their maxima.
    /// </summary>
    public class wsProtoclUpdateHp : wsProtoclBase
    {
        private Command.Type m_type;

        public wsProtoclUpdateHp(Command.Type type)
        {
            m_type = type;
        }

        public override byte[] GetRequest(params object[] args)
        {
            proUpdateHp pro = new proUpdateHp();
            pro.Uid = DataCenter.Save().GetUUID();
            pro.Value = (int)args[0];
            return GetByteArray<proUpdateHp>(pro, (int)m_type);
        }

        public override bool SetRespone(byte[] data)
        {
            if (GameLogic.Instance == null)
            {
                return !wsProtocalManager.Instance.isGameStart;
            }
            proUpdateHp res = GetObject<proUpdateHp>(data);
            Character character;
            if (GameLogic.Instance.allPlayer.TryGetValue(res.Uid, out character))
            {
                character.hp = res.Hp;
                character.shieldValue = res.Def;
            }
            return true;
        }
    }
}
