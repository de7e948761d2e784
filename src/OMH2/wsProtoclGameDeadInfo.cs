using UnityEngine;

namespace OMH2
{
	/// <summary>
	/// Reports a character's death and, on reply, updates the survivor count, plays death effects
	/// and posts a kill announcement.
	/// </summary>
	public  class wsProtoclGameDeadInfo : wsProtoclBase{
		public override byte[] GetRequest (params object[] args)
		{
			proGameDeadInfo pro = new proGameDeadInfo();
			
			pro.Uid = DataCenter.Save().GetUUID();
			pro.targetId = args[0].ToString();
			
			// Arg order is target id, hurt type, then killer id and item type; the last two are
			// read only for Killed.
			Defined.HurtType type= (Defined.HurtType)args[1];
			pro.deadType=(int)type;
			if (type==Defined.HurtType.Killed)
			{
				pro.killerId=args[2].ToString();
				pro.itemType=(int)args[3];
			}
			
			return GetByteArray<proGameDeadInfo> (pro,(int)Command.Type.GameDeadInfo);
		}
		
		public override bool SetRespone (byte[] data)
		{
			if (GameLogic.Instance == null)
			{
				if(wsProtocalManager.Instance.isGameStart)
				{
					return false;
				}else
				{  
					return true;
				}
			}
			
			proGameDeadInfo res = GetObject<proGameDeadInfo>(data);
			
			string targetId=res.targetId;

			// The server's alive count replaces the local one before the UI and dialog checks
			// below.
			GameLogic.Instance.alivePlayerCount = res.Alive;

			UISurvivalModeManager.Instance.UpdatePersonInfo(GameLogic.Instance.alivePlayerCount, GameLogic.Instance.allPlayer.Count);

			// Three or fewer alive enables PlayerCount3 and four to eight enables PlayerCount8.
			// Above eight, no dialog is enabled: with 5 alive, only PlayerCount8 is enabled.
			if (GameLogic.Instance.alivePlayerCount <= 3)
			{
				GameLogic.Instance.player.dialogManager.SetDialogEnable(Defined.DialogType.PlayerCount3);
			}
			else if (GameLogic.Instance.alivePlayerCount <= 8)
			{
				GameLogic.Instance.player.dialogManager.SetDialogEnable(Defined.DialogType.PlayerCount8);
			}
			
			// The count and UI above are already updated even when the target is unknown here.
			if (!GameLogic.Instance.allPlayer.ContainsKey(targetId))
			{
				Debug.Log("---------DeadInfo error!!! : targetId : "+targetId);
				return true;
			}
			
			Character target = GameLogic.Instance.allPlayer[targetId];
			
			// A target already in the Death state is not killed again, but it still gets the
			// announcement and the cleanup below.
			if (target.GetCurrentAIState().name!="Death")
			{
				target.hp=0;
				target.OnDeath();
				if(target.objectType==Character.ObjectType.Player){
					Player player = (Player)target;
					player.dialogManager.SetDialogEnable(Defined.DialogType.GameFailed);
				}
			}
			
			Defined.HurtType type= (Defined.HurtType)res.deadType;
			// A killer no longer known here, e.g. one who left, gets no announcement.
			if (type==Defined.HurtType.Killed && GameLogic.Instance.allPlayer.ContainsKey(res.killerId))
			{
				Character killer = GameLogic.Instance.allPlayer[res.killerId];
				UIGameLogManager.Instance.SetTextWithLcalization(
					"bat_announce_0010",new string[]{killer.name,target.name}
				                );
				if (target.isLocalPlayer)
				{
					UIShowMessageBox.Instance.ShowMessageWithLcalization(
						"bat_screenwarning_0003",new string[]{killer.name}
					                );
				}
			}else{
				// Item deaths post no announcement, and hurt types not listed here post nothing.
				switch(type){
				case Defined.HurtType.Bombing:
					UIGameLogManager.Instance.SetTextWithLcalization(
						"bat_announce_0004",new string[]{target.name}
						);
					break;
				case Defined.HurtType.CutDown:
					UIGameLogManager.Instance.SetTextWithLcalization(
						"bat_announce_0007",new string[]{target.name}
						);
					break;
				case Defined.HurtType.Poison:
					UIGameLogManager.Instance.SetTextWithLcalization(
						"bat_announce_0008",new string[]{target.name}
						);
					break;
				case Defined.HurtType.Radiation:
					UIGameLogManager.Instance.SetTextWithLcalization(
						"bat_announce_0005",new string[]{target.name}
						);
					break;
				case Defined.HurtType.Item:
					break;
				case Defined.HurtType.Others:
					UIGameLogManager.Instance.SetTextWithLcalization(
						"bat_announce_0006",new string[]{target.name}
						);
					break;
				}
			}
			// Only the local player's death stops the periodic game-property updates.
			if (target.isLocalPlayer)
			{
				wsProtocalManager.Instance.StopUpdateGameProperty();
			}
			return true;
		}
		
	}
}
