using System;
using System.Net.Http;
using LitJson;

public class Notice
{
    public string title;
    public string content;
}

/// <summary>
/// Reads the server's notices over HTTP.
/// </summary>
public class UIhttpTools
{
    private static HttpClient s_client = new HttpClient() { Timeout = TimeSpan.FromSeconds(3) };

    /// <summary>
    /// The notice of the type (1 notice, 2 server down) in the language; false when there is none
    /// or the server does not answer.
    /// </summary>
    public static bool GetServerNotice(int type, string language, out Notice data)
    {
        data = null;
        try
        {
            HttpResponseMessage response = s_client.GetAsync(TAConfig.Instance.notice_url + "?type=" + type + "&language=" + Uri.EscapeDataString(language)).Result;
            if (!response.IsSuccessStatusCode)
            {
                return false;
            }
            data = JsonMapper.ToObject<Notice>(response.Content.ReadAsStringAsync().Result);
            return true;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log("GetServerNotice: " + e.Message);
            return false;
        }
    }
}
