// Stand-in for the notice server: HTTP GET ?type=N&language=L answers the first notice of that
// type and language in notices.json as {"title", "content"}, or 404 when there is none.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using LitJson;

public static class NoticeServer
{
    public static HttpListener Start(string url, string noticesFile)
    {
        Uri address = new Uri(url);
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(address.GetLeftPart(UriPartial.Authority) + "/");
        listener.Start();
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; }
                Answer(context, address.AbsolutePath, noticesFile);
            }
        }) { IsBackground = true }.Start();
        return listener;
    }

    static void Answer(HttpListenerContext context, string path, string noticesFile)
    {
        string type = context.Request.QueryString["type"];
        string language = context.Request.QueryString["language"];
        JsonData notices = JsonMapper.ToObject(File.ReadAllText(noticesFile));
        JsonData notice = context.Request.Url.AbsolutePath != path ? null : notices.Cast<JsonData>().FirstOrDefault(n =>
            n["type"].ToString() == type && (string)n["language"] == language);
        if (notice == null)
        {
            context.Response.StatusCode = 404;
        }
        else
        {
            JsonData answer = new JsonData();
            answer["title"] = notice["title"];
            answer["content"] = notice["content"];
            byte[] body = Encoding.UTF8.GetBytes(answer.ToJson());
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
        }
        context.Response.Close();
    }
}
