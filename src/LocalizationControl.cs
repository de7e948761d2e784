using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Localizes the Text it sits on: the scene's key when it starts, or the key and arguments set
/// later. While switched off it leaves the Text to plain text.
/// </summary>
[RequireComponent(typeof(Text))]
public class LocalizationControl : MonoBehaviour
{
    public string key;
    private bool m_set = false;

    void Start()
    {
        if (!m_set && !string.IsNullOrEmpty(key))
        {
            SetText(key);
        }
    }

    public void SetText(string key, params object[] args)
    {
        this.key = key;
        m_set = true;
        if (!enabled)
        {
            return;
        }
        if (args == null || args.Length == 0)
        {
            LocalizationText.SetText(GetComponent<Text>(), key);
        }
        else
        {
            LocalizationText.SetText(GetComponent<Text>(), key, args);
        }
    }

    public void SetActive(bool active)
    {
        enabled = active;
    }
}
