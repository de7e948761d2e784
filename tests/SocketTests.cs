using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using OMH2;
using UnityEngine;
using WebSocketSharp;
using Xunit;

public class SocketTests
{
    /// <summary>
    /// Stands in the protocol table for one command: keeps each answer once it is ready for it.
    /// </summary>
    class Recorder : wsProtoclBase
    {
        public List<byte[]> seen = new List<byte[]>();
        public bool ready = true;

        public override byte[] GetRequest(params object[] args)
        {
            return GetByteArray(new proHeartbeat(), (int)Command.Type.Heartbeat);
        }

        public override bool SetRespone(byte[] data)
        {
            if (ready)
                seen.Add(data);
            return ready;
        }
    }

    static Recorder Record(Command.Type type)
    {
        Recorder recorder = new Recorder();
        var protocols = (Dictionary<Command.Type, wsProtoclBase>)typeof(wsProtocalManager)
            .GetField("m_protocols", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(wsProtocalManager.Instance);
        protocols[type] = recorder;
        return recorder;
    }

    static void Receive(params byte[] frame)
    {
        WebSocketInstance.Instance.OnMessage(null, Args(frame));
    }

    /// <summary>
    /// A binary message as the socket library hands it on; it makes these itself (2 is its binary
    /// opcode).
    /// </summary>
    public static MessageEventArgs Args(byte[] frame)
    {
        Type opcode = typeof(MessageEventArgs).Assembly.GetType("WebSocketSharp.Opcode");
        return (MessageEventArgs)Activator.CreateInstance(typeof(MessageEventArgs),
            BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { Enum.ToObject(opcode, 2), frame }, null);
    }

    static byte[] Frame(byte status, short number, params byte[][] records)
    {
        MemoryStream frame = new MemoryStream();
        frame.WriteByte(status);
        frame.Write(BitConverter.GetBytes(number), 0, 2);
        foreach (byte[] record in records)
            frame.Write(record, 0, record.Length);
        return frame.ToArray();
    }

    static byte[] Record(int length, Command.Type cmd, params byte[] payload)
    {
        byte[] record = new byte[6 + payload.Length];
        BitConverter.GetBytes(length).CopyTo(record, 0);
        BitConverter.GetBytes((short)cmd).CopyTo(record, 4);
        payload.CopyTo(record, 6);
        return record;
    }

    [Fact]
    public void FrameRecordsAreQueuedUntilABadLength()
    {
        Play.StartServers();
        Play.Load();
        Recorder recorder = Record(Command.Type.Heartbeat);
        Receive(Frame(0, 7, Record(3, Command.Type.Heartbeat, 1), Record(4, Command.Type.Heartbeat, 2, 2),
            Record(99, Command.Type.Heartbeat, 3), Record(3, Command.Type.Heartbeat, 4)));
        Assert.Empty(recorder.seen);
        Play.Frames();
        Assert.Equal(new[] { "01", "0202" }, recorder.seen.ConvertAll(BitConverter.ToString).ConvertAll(s => s.Replace("-", "")));
        Assert.Equal(7, DataCenter.State().serverFrameNum);
        Receive(Frame(0, -3));
        Assert.Equal(7, DataCenter.State().serverFrameNum);
    }

    [Fact]
    public void ARefusedFrameIsShownAsANoticeThatLeadsBackToTheLogin()
    {
        Play.StartServers();
        Play.Load();
        Receive(5, 0, 0);
        Play.Frames();
        Assert.True(Play.Shown("NoticePopup"));
        Assert.Equal(StringFormat.LocalizationStringFormat("common_error_0001", 5).Text, Commands.Find("NoticePopup/Notice").GetComponent<UnityEngine.UI.Text>().text);
        Play.Do("click NoticePopup/Button_Ok");
        Assert.False(Play.Shown("NoticePopup"));
    }

    [Fact]
    public void AnAnswerItsProtocolIsNotReadyForIsTriedAgainNextFrame()
    {
        Play.StartServers();
        Play.Load();
        Recorder recorder = Record(Command.Type.Heartbeat);
        recorder.ready = false;
        Receive(Frame(0, 1, Record(3, Command.Type.Heartbeat, 9)));
        Play.Frames(3);
        recorder.ready = true;
        Play.Frames(2);
        Assert.Single(recorder.seen);
    }

    [Fact]
    public void ARequestIsAnsweredByTheServerAndAppliedOnTheMainThread()
    {
        Play.StartServers();
        Play.Load();
        UIGamePublicControl.Instance.ConcentOpen();
        wsProtoclHeartbeat.roundTrip = 0;
        wsProtocalManager.Instance.SendRequest(Command.Type.Heartbeat);
        Assert.True(Play.Until(() => wsProtoclHeartbeat.roundTrip > 0));
        Assert.True(DataCenter.State().serverFrameNum > 0);
        // The answer ended the wait.
        Assert.False(Play.Shown("Waiting"));
    }

    [Fact]
    public void TheLastUnsentRequestGoesOutWhenTheSocketOpensAgain()
    {
        Play.StartServers();
        Play.Load();
        Recorder recorder = Record(Command.Type.Heartbeat);
        string url = "ws://127.0.0.1:27011/game";
        WebSocketInstance.url = url;
        WebSocketInstance.Instance.Send(recorder.GetRequest());
        Assert.False(WebSocketInstance.Instance.IsWebSocketConnecting);
        WebSocketSharp.Server.WebSocketServer server = GameServer.Start(url);
        try
        {
            WebSocketInstance.Instance.wsShakeHandsAsync();
            Assert.True(Play.Until(() => recorder.seen.Count == 1));
        }
        finally
        {
            server.Stop();
        }
    }

    [Fact]
    public void AfterQuitNothingIsSentAndNoSocketIsOpened()
    {
        Play.StartServers();
        Play.Load();
        Recorder recorder = Record(Command.Type.Heartbeat);
        WebSocketInstance.Instance.Close();
        Assert.Equal(WebSocketInstance.WS_STATE.quit, WebSocketInstance.Instance.State);
        wsProtocalManager.Instance.SendRequest(Command.Type.Heartbeat);
        Thread.Sleep(300);
        Play.Frames();
        Assert.False(WebSocketInstance.Instance.IsWebSocketConnecting);
        Assert.Empty(recorder.seen);
    }
}
