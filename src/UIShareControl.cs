/*
 * Fills a share screen once at Start. It sets the current avatar's Spine skin, falling back to
 * "default" when the configured name is empty, and shows the saved user name. The battle rank
 * appears as two texts over the maximum player count, for example "3" and "/50".
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class UIShareControl : MonoBehaviour
{
    public GameObject player;
    private SkeletonGraphic skeleton;
    public Text playerText;
    public Text rankText;
    public Text rankMaxText;

    // Use this for initialization
    void Start()
    {
        skeleton = player.GetComponent<SkeletonGraphic>();
        int index = DataCenter.Save().CurAvatar;
        string skinName = DataCenter.Conf().GetAvatarData(index).skinName;
        if (!skinName.Equals(string.Empty))
        { 
            skeleton.Skeleton.SetSkin(skinName);
            skeleton.Skeleton.SetToSetupPose();
        }
        else
        {
            skeleton.Skeleton.SetSkin("default");
            skeleton.Skeleton.SetToSetupPose();
        }

        playerText.text = DataCenter.Save().userName;
        rankText.text = DataCenter.State().battleStatistic.rank.ToString();
        rankMaxText.text = "/" + DataCenter.State().playerNumMax.ToString();


    }
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
