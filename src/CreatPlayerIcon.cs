/*
 * On start, registers the player object as icon slot 0 with the IconRenderCamera. It then clones
 * that object once for each remaining avatar entry, sets each clone's skin and a looping "mb_sby"
 * animation, and registers the clone under its avatar index.
 */
using UnityEngine;
using Spine.Unity;
using Spine;
using System.Collections.Generic;

public class CreatPlayerIcon : MonoBehaviour
{
	public GameObject player;
	/// <summary>
	/// Holds the clones made in Start.
	/// </summary>
	List<GameObject> playerIcons = new List<GameObject>();

	// Use this for initialization
	void Start () {
		IconRenderCamera iconCamera =	gameObject.GetComponent<IconRenderCamera>();
		iconCamera.Set(0,player);

		int avatarCount = DataCenter.Conf().GetAvatarDataSize();

		// Starts at 1 because slot 0 is the original player; with 4 avatars, the clones fill slots
		// 1 to 3.
		for (int i = 1; i < avatarCount; i++) {
			GameObject _playerIcon = Instantiate (player,gameObject.transform);
			SkeletonAnimation _ske = _playerIcon.GetComponentInChildren<SkeletonAnimation> ();
			_ske.Skeleton.SetSkin (DataCenter.Conf().GetAvatarData(i).skinName);
			_ske.state.SetAnimation (0, "mb_sby", true);
			_ske.skeleton.SetToSetupPose ();


			iconCamera.Set(i,_playerIcon);

			playerIcons.Add (_playerIcon);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
