using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Syncs a character's moving flag and move direction. The request packs a bool and a Vector3.
	/// The reply sets both on the sending character.
	/// </summary>
	public  class wsProtoclGameMove : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameMove pro = new proGameMove();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.isMove = (bool)args[0];
			Vector3 dir = ((Vector3)args[1]);
			pro.dirX = dir.x;
			pro.dirY = dir.y;
			pro.dirZ = dir.z;
			
			return GetByteArray<proGameMove> (pro,(int)Command.Type.GameMove);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
					return true;
			}
			
			proGameMove res = GetObject<proGameMove>(data);
			
			string Uid=res.Uid;
			bool isMove=res.isMove;
			float dirX=res.dirX;
			float dirY=res.dirY;
			float dirZ=res.dirZ;

			// There is no Alive check here, so move updates reach dead characters too. The
			// direction is stored even when isMove is false.
			if (GameLogic.Instance.allPlayer != null
			    && (GameLogic.Instance.allPlayer).ContainsKey (Uid)) {
				Character character = GameLogic.Instance.allPlayer [Uid];
				character.isMove = isMove;
				character.MoveDirection = new Vector3 (dirX, dirY, dirZ);
			}
			
			return true;
		}
		
	}
}
