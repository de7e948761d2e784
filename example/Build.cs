using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the Unity editor would have saved: UI objects with the components and fields the scripts
/// look up.
/// </summary>
public static class Build
{
    public static GameObject Node(string name, Transform parent, params Type[] components)
    {
        GameObject go = new GameObject(name, new[] { typeof(RectTransform) }.Concat(components).ToArray());
        if (parent != null)
            go.transform.SetParent(parent, false);
        return go;
    }

    public static void Hide(GameObject go)
    {
        CanvasGroup group = go.GetComponent<CanvasGroup>();
        group.alpha = 0;
        group.interactable = false;
        group.blocksRaycasts = false;
    }

    /// <summary>
    /// A panel named for UIEventManger, hidden until opened.
    /// </summary>
    public static T Panel<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Node(name, parent, typeof(UIEventPanel), typeof(CanvasGroup));
        go.GetComponent<UIEventPanel>().panelName = name;
        T panel = go.AddComponent<T>();
        Hide(go);
        return panel;
    }

    public static Text Label(string name, Transform parent, string key = null)
    {
        GameObject go = Node(name, parent, typeof(Text));
        if (key != null)
            go.AddComponent<LocalizationControl>().key = key;
        return go.GetComponent<Text>();
    }

    /// <summary>
    /// A button the scripts find by uiID and listen to through UIEventButton.
    /// </summary>
    public static GameObject EventButton(string name, Transform parent, string key = null)
    {
        GameObject go = Node(name, parent, typeof(UIEventButton));
        go.AddComponent<UIEventElement>().uiID = name;
        if (key != null)
            Label("Text", go.transform, key);
        return go;
    }

    /// <summary>
    /// A button whose onClick the scene wires.
    /// </summary>
    public static Button SceneButton(string name, Transform parent, string key, UnityAction onClick)
    {
        GameObject go = Node(name, parent, typeof(Button));
        Label("Text", go.transform, key);
        go.GetComponent<Button>().onClick.AddListener(onClick);
        return go.GetComponent<Button>();
    }

    /// <summary>
    /// Scene wiring: close one panel and open another.
    /// </summary>
    public static UnityAction Switch(GameObject from, GameObject to)
    {
        return () =>
        {
            from.GetComponent<UIPanelControl>().Close(-1);
            to.GetComponent<UIPanelControl>().Open(-1);
        };
    }

    /// <summary>
    /// The notice popup and the waiting overlay every scene holds.
    /// </summary>
    public static void NoticeAndWaiting(Transform canvas)
    {
        NoticeControl notice = Node("NoticePopup", canvas, typeof(CanvasGroup)).AddComponent<NoticeControl>();
        notice.title = Label("Title", notice.transform);
        notice.notice = Label("Notice", notice.transform);
        notice.buttonOk = Node("Button_Ok", notice.transform, typeof(UIEventButton));
        Label("Text", notice.buttonOk.transform, "common_ok_0001");
        GameObject waiting = Node("Waiting", canvas, typeof(CanvasGroup), typeof(ConnectControl), typeof(UIGamePublicControl));
        Label("Text", waiting.transform, "common_waiting_0001");
    }
}
