/*
 * Static helpers that read typed fields out of LitJson objects and turn objects into log text.
 * Each getter returns a default of an empty string, 0 or false when the object is null or lacks
 * the key; otherwise it converts the text form of the value.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LitJson;

public class WebSocketUtils
{

	public WebSocketUtils()
	{
	}

	public static String getJsonString(JsonData data, String name)
	{
		String str = String.Empty;
		if (data != null && data.Keys.Contains(name))
		{
			str = data[name].ToString();
		}
		return str;
    }

    public static int getJsonInt(JsonData data, String name)
    {
		int value = 0;
		if (data != null && data.Keys.Contains(name))
		{
			// Text that is not an integer, such as "1.5" or "abc", makes Convert.ToInt32 throw a
			// FormatException.
			value = Convert.ToInt32(data[name].ToString());
		}
		return value;
	}

    public static Int64 getJsonLong(JsonData data, String name)
    {
        Int64 value = 0;
        if (data != null && data.Keys.Contains(name))
        {
            value = Convert.ToInt64(data[name].ToString());
        }
        return value;
    }


	public static bool getJsonBool(JsonData data, String name)
	{
		bool value = false;
		if (data != null && data.Keys.Contains(name))
		{
			// Only the exact text "1" counts as true; "0", "yes" or any other value gives false.
			value = "1".Equals(data[name].ToString());
		}
		return value;
	}

    public static String jsonToString(JsonData data)
    {
        StringBuilder builder = new StringBuilder();
        ICollection<String> keys = data.Keys;
        if(keys.Count <= 0)
        {
            return builder.ToString();
        }

        // Every value is quoted as a string, so {a:1} becomes {"a":"1"}. The ", " after the last
        // pair is removed below.
        builder.Append("{");
        foreach(String key in keys)
        {
            builder.Append("\"");
            builder.Append(key);
            builder.Append("\"");
            builder.Append(":");
            builder.Append("\"");
            builder.Append(data[key].ToString());
            builder.Append("\"");
            builder.Append(", ");
        }
        if(builder.Length > 2)
        {
            builder.Remove(builder.Length - 2, 2);
        }
        builder.Append("}");
        return builder.ToString();
    }
}
