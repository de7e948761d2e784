// Part of the stand-in servers: a WebSocketSharp session that takes the messages a client sends
// while the session is still opening.
using System.Reflection;
using System.Threading;
using WebSocketSharp;
using WebSocketSharp.Server;

public class OpeningBehavior : WebSocketBehavior
{
    /// <summary>
    /// WebSocketSharp-netstandard 1.0.1 hands a message that arrives while a session opens to
    /// Delegate.BeginInvoke, which .NET Core does not support, and drops the session. So the session
    /// stays Connecting while it opens (its messages wait in their queue), and is set Open once
    /// WebSocket.open has passed that point; the fields are that version's.
    /// </summary>
    protected override void OnOpen()
    {
        WebSocket socket = Context.WebSocket;
        BindingFlags hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        FieldInfo state = typeof(WebSocket).GetField("_readyState", hidden);
        FieldInfo inMessage = typeof(WebSocket).GetField("_inMessage", hidden);
        object forState = typeof(WebSocket).GetField("_forState", hidden).GetValue(socket);
        state.SetValue(socket, WebSocketState.Connecting);
        ThreadPool.QueueUserWorkItem(_ =>
        {
            SpinWait.SpinUntil(() => !(bool)inMessage.GetValue(socket), 1000);
            lock (forState)
            {
                if ((WebSocketState)state.GetValue(socket) == WebSocketState.Connecting)
                {
                    state.SetValue(socket, WebSocketState.Open);
                }
            }
            typeof(WebSocket).GetMethod("message", hidden).Invoke(socket, null);
        });
    }
}
