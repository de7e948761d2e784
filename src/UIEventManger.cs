/*
 * Singleton registry from panel names to UIEventPanels. Instance creates a host GameObject that
 * survives scene loads the first time it is read. Panels register by key and unregister on
 * destroy; the indexer throws for an unknown name, while GetUIEventPanel logs and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIEventManger : MonoBehaviour {
    private GameObject canvas = null;
    //索引器
    public UIEventPanel this[string name] {
        get { return m_panel[name]; }
    }
    public string current_panel { get; set; }
    public string before_panel { get; set; }
    public string NextScene { get; set; }

    private static UIEventManger m_instance = null;
    private Dictionary<string, UIEventPanel> m_panel = new Dictionary<string, UIEventPanel>();

    static public UIEventManger Instance {
        get {
            if(m_instance == null) {
                GameObject host = new GameObject();
                host.name = "UIEventManger";
                m_instance = host.AddComponent<UIEventManger>();
                DontDestroyOnLoad(host);
            }
            return m_instance;
        }
    }
    /// <summary>
    /// 重置ui面板
    /// </summary>
    public void ResetPanel() {
        foreach (var panel in m_panel) {
            // Every registered panel needs a CanvasGroup; alpha 0 with interaction and raycast
            // blocking off hides it while it stays active.
            CanvasGroup group = panel.Value.GetComponent<CanvasGroup>();
            group.alpha = 0;
            group.interactable = false;
            group.blocksRaycasts = false;
        }
    }
    //注册
    public void RegisterPanel(string key,UIEventPanel panel) {
        // A repeated key is ignored, so the panel registered first keeps the name.
        if(!m_panel.ContainsKey(key)) {
            m_panel.Add(key,panel);
        }
    }
    //注销
    public void UnRegisterPanel(string key) {
        m_panel.Remove(key);
    }

    public void UnRegisterAll() {
        m_panel.Clear();
    }

    //获取指定键值对
    public UIEventPanel GetUIEventPanel(string key) {
        if(m_panel.ContainsKey(key)) {
            return m_panel[key];
        }
        Debug.Log("not"+key);
        return null;
    }

    public Dictionary<string,UIEventPanel> GetUIEventPanel() {
        // Returns the registry's own dictionary, so changes made by a caller change the registry.
        return m_panel;
    }
}
