/*
 * Formats a localized entry's Text with string.Format, so table strings can hold placeholders like
 * {0} that are filled from caller arguments.
 */
using UnityEngine;

public class StringFormat
{

    public static string Format(string formatString, params object[] args)
    {
        return string.Format(formatString, args);
    }
    public static TextInfo LocalizationStringFormat(string key, params object[] args)
    {
        TextInfo ret = LocalizationT.Instance.Get(key);
        if (args != null)
        {
            ret.Text = Format(ret.Text, args);
        }

        return ret;
    }
}
