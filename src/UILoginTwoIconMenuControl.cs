/*
 * Login panel variant whose SetEvent wires nothing, so no button handlers are attached.
 */
using cn.sharesdk.unity3d;
using UnityEngine;
using UnityEngine.UI;

public class UILoginTwoIconMenuControl : UILoginMenuControl
{

    public override void SetEvent()
    {

    }
}
