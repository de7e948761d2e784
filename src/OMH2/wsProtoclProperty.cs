/*
 * Sends the sender's UUID and the position's x and z, dropping height. On receipt, only a living
 * remote character gets a new move target at its own current height, and a moving one switches to
 * the MovePosition AI state.
 */
using UnityEngine;

namespace OMH2
{
    /// <summary>
    /// The position a player's client sends now and then; the other clients move that character
    /// toward it.
    /// </summary>
    public class wsProtoclProperty : wsProtoclBase
    {
        public override byte[] GetRequest(params object[] args)
        {
            proProperty pro = new proProperty();
            pro.Uid = DataCenter.Save().GetUUID();
            Vector3 position = (Vector3)args[0];
            pro.X = position.x;
            pro.Z = position.z;
            return GetByteArray<proProperty>(pro, (int)Command.Type.Property);
        }

        public override bool SetRespone(byte[] data)
        {
            if (GameLogic.Instance == null)
            {
                // With no match logic yet, the answer is kept for retry while a game has started
                // and dropped otherwise. Example: isGameStart true returns false, so Update
                // requeues it.
                return !wsProtocalManager.Instance.isGameStart;
            }
            proProperty res = GetObject<proProperty>(data);
            Character character;
            // Unknown UUIDs, the local player and dead characters are skipped, but the answer
            // still counts as handled.
            if (GameLogic.Instance.allPlayer.TryGetValue(res.Uid, out character) && !character.isLocalPlayer && character.Alive())
            {
                Vector3 position = character.GetTransform().position;
                character.MoveTargetPosition = new Vector3(res.X, position.y, res.Z);
                if (character.isMove)
                {
                    character.ChangeAIState("MovePosition");
                }
            }
            return true;
        }
    }
}
