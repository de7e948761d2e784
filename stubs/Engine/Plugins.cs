// Stand-ins for the plug-ins the scripts compile against: Spine's skeleton components (run the
// animations' time, draw nothing), DOTween (only the namespace the scripts import),
// EasyTouch's ETCJoystick (axes and the events the battle scene wires) and Tapjoy ads (no ad to show).
using UnityEngine;
using UnityEngine.Events;

namespace Spine
{
    public class Skeleton
    {
        public void SetSkin(string skinName) { }

        public void SetToSetupPose() { }
    }

    /// <summary>
    /// The stand-in has no skeleton data: every animation lasts animationEnd seconds.
    /// </summary>
    public class TrackEntry
    {
        public bool loop;
        public float trackTime;
        public float timeScale = 1f;
        public float animationEnd = 0.5f;

        public bool IsComplete { get { return trackTime >= animationEnd; } }
    }

    public class AnimationState
    {
        public TrackEntry current;

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            current = new TrackEntry { loop = loop };
            return current;
        }

        public void SetEmptyAnimation(int trackIndex, float mixDuration)
        {
            current = null;
        }

        public void Update(float delta)
        {
            if (current != null)
                current.trackTime += delta * current.timeScale;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        public Skeleton Skeleton = new Skeleton();
    }

    public class SkeletonAnimation : MonoBehaviour
    {
        public Skeleton skeleton = new Skeleton();
        public Spine.AnimationState state = new Spine.AnimationState();

        public Skeleton Skeleton { get { return skeleton; } }

        void Update()
        {
            state.Update(Time.deltaTime);
        }
    }
}

namespace DG.Tweening
{
    internal static class DOTween { }
}

public class ETCAxis
{
    public float axisValue;
}

/// <summary>
/// The on-screen joystick: the start moves and releases it, the scene wires its events.
/// </summary>
public class ETCJoystick : MonoBehaviour
{
    public class OnMoveStartHandler : UnityEvent { }
    public class OnMoveHandler : UnityEvent<Vector2> { }
    public class OnMoveEndHandler : UnityEvent { }
    public class OnTouchStartHandler : UnityEvent { }
    public class OnTouchUpHandler : UnityEvent { }

    public ETCAxis axisX = new ETCAxis();
    public ETCAxis axisY = new ETCAxis();
    public OnMoveStartHandler onMoveStart = new OnMoveStartHandler();
    public OnMoveHandler onMove = new OnMoveHandler();
    public OnMoveEndHandler onMoveEnd = new OnMoveEndHandler();
    public OnTouchStartHandler onTouchStart = new OnTouchStartHandler();
    public OnTouchUpHandler onTouchUp = new OnTouchUpHandler();
    bool m_touched, m_moved;

    /// <summary>
    /// The finger lands at the centre and drags to (x, y), each from -1 to 1; while it is off the
    /// centre, onMove comes every frame.
    /// </summary>
    public void Move(float x, float y)
    {
        if (!m_touched)
        {
            m_touched = true;
            onTouchStart.Invoke();
        }
        if (!m_moved)
        {
            m_moved = true;
            onMoveStart.Invoke();
            onMove.Invoke(Vector2.zero);
        }
        axisX.axisValue = x;
        axisY.axisValue = y;
        onMove.Invoke(new Vector2(x, y));
    }

    void Update()
    {
        if (m_moved)
            onMove.Invoke(new Vector2(axisX.axisValue, axisY.axisValue));
    }

    public void Release()
    {
        axisX.axisValue = axisY.axisValue = 0;
        if (m_moved)
            onMoveEnd.Invoke();
        if (m_touched)
            onTouchUp.Invoke();
        m_touched = m_moved = false;
    }
}

public class TapjoyControl
{
    static TapjoyControl s_instance = new TapjoyControl();

    public static TapjoyControl Instance { get { return s_instance; } }

    /// <summary>
    /// There is no ad network here, so no ad is ever ready.
    /// </summary>
    public bool GetAdEnable() { return false; }

    public void ShowContent() { Debug.Log("Tapjoy: no ad to show"); }
}
