/*
 * Applies a localized entry to a UGUI Text. It fetches the entry from LocalizationT, optionally
 * filling format arguments through StringFormat. It then sets the component's font, size, string
 * and color from the entry, substituting defaults for blank style fields.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class LocalizationText
{
    public static void SetText(Text text, string key)
    {
        // A null component or a null or empty key leaves the Text untouched.
        if (text == null || key == null || key.Equals(string.Empty))
        {
            return;
        }
        TextInfo info = LocalizationT.Instance.Get(key);
        SetText(text, info);
    }
    public static void SetText(Text text, string key, params object[] args)
    {
        if (text == null || key == null || key.Equals(string.Empty))
        {
            return;
        }
        TextInfo info = StringFormat.LocalizationStringFormat(key, args);
        SetText(text, info);
    }
    private static void SetText(Text text, TextInfo info)
    {
        // Defaults are written into info itself; Get builds a new object per call, so the stored
        // table entry is not replaced.
        if (string.IsNullOrEmpty(info.FontStyle))
        {
            info.FontStyle = "SUIGENER";
        }
        if (string.IsNullOrEmpty(info.FontSize))
        {
            info.FontSize = "36";
        }

        text.font = Resources.Load<Font>("Font/" + info.FontStyle);
        int font_size = 0;
        // A non-numeric size such as "large" logs the key and falls back to 36.
        if (!Int32.TryParse(info.FontSize, out font_size))
        {
            Debug.LogError("1111111111111 " + info.Key);
            text.fontSize = 36;
        }
        else
        {
            text.fontSize = font_size;
        }
        text.text = info.Text;
        char[] separator = { ',' };
        if (string.IsNullOrEmpty(info.FontColor))
        {
            text.color = Color.white;
        }
        else
        {
            // FontColor holds four comma-separated bytes in RGBA order, so "255,0,0,255" is opaque
            // red. Any other count of parts gives white, and a part outside 0-255 makes byte.Parse
            // throw.
            string[] colors = info.FontColor.Split(separator);
            if (colors.Length == 4)
            {
                text.color = new Color32(byte.Parse(colors[0]), byte.Parse(colors[1]), byte.Parse(colors[2]), byte.Parse(colors[3]));
            }
            else
            {
                text.color = Color.white;
            }
        }
    }
}
