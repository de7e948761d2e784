/*
 * Feed the game socket hand-built binary frames and real server traffic to check how frames are
 * split, queued and applied. The tests also cover how a game answer waits for the battle scene,
 * how an unsent request is kept for the next connection, and that a quit socket stays shut.
 * Receive calls OnMessage directly with a null sender, so frames skip the network but go through
 * the same parsing.
 */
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

    /// <summary>
    /// Lays out one status byte, the frame number as two bytes in the machine's byte order, then
    /// the records back to back.
    /// </summary>
    static byte[] Frame(byte status, short number, params byte[][] records)
    {
        MemoryStream frame = new MemoryStream();
        frame.WriteByte(status);
        frame.Write(BitConverter.GetBytes(number), 0, 2);
        foreach (byte[] record in records)
            frame.Write(record, 0, record.Length);
        return frame.ToArray();
    }

    /// <summary>
    /// A record is a four-byte length, a two-byte command and the payload. The length is written as
    /// given, not counted, so Record(99, ..., 3) claims 99 bytes while carrying 7.
    /// </summary>
    static byte[] Record(int length, Command.Type cmd, params byte[] payload)
    {
        byte[] record = new byte[6 + payload.Length];
        BitConverter.GetBytes(length).CopyTo(record, 0);
        BitConverter.GetBytes((short)cmd).CopyTo(record, 4);
        payload.CopyTo(record, 6);
        return record;
    }

    static byte[] Lobby(int max)
    {
        return GameServer.Record(Command.Type.ListPlayers, new proListPlayers { Max = max, allPlayers = new List<proListPlayers.PlayerInfo> { new proListPlayers.PlayerInfo { Uid = "x" } } });
    }

    [Fact]
    public void FrameRecordsAreQueuedUntilABadLength()
    {
        Play.StartServers();
        Play.Load();
        DataCenter.State().playerNumMax = 0;
        // Lobby 2 and 3 parse, the record claiming 99 bytes stops the split, and Lobby 5 after it
        // is dropped. Nothing applies until a frame runs, which leaves 3 and frame number 7.
        Receive(Frame(0, 7, Lobby(2), Lobby(3), Record(99, Command.Type.ListPlayers, 3), Lobby(5)));
        Assert.Equal(0, DataCenter.State().playerNumMax);
        Play.Frames();
        Assert.Equal(3, DataCenter.State().playerNumMax);
        Assert.Equal(7, DataCenter.State().serverFrameNum);
        // A later frame numbered -3 leaves the stored number at 7.
        Receive(Frame(0, -3));
        Assert.Equal(7, DataCenter.State().serverFrameNum);
    }

    [Fact]
    public void AGameAnswerThatComesWithTheStartIsTriedAgainOnceTheBattleSceneIsLoaded()
    {
        Play.LoginAsGuest();
        string me = DataCenter.Save().GetUUID();
        proStart start = new proStart { Scene = "Battle", playerInfos = new List<proStart.PlayerStartInfo> { new proStart.PlayerStartInfo { Uid = me, Hp = 100, hpMax = 100, defMax = 100 } } };
        // The Start record and an MP gain arrive in one frame, and three frames later the player
        // has the 40 MP.
        Receive(Frame(0, 1, GameServer.Record(Command.Type.Start, start), GameServer.Record(Command.Type.GameAddMp, new proGameAddMp { targetId = me, Value = 40, Uid = me })));
        Play.Frames(3);
        Assert.Equal(40, GameLogic.Instance.player.mp);
    }

    [Fact]
    public void ARequestIsAnsweredByTheServerAndAppliedOnTheMainThread()
    {
        Play.StartServers();
        Play.Load();
        UIGamePublicControl.Instance.ConcentOpen();
        wsProtoclHeartbeat.roundTrip = 0;
        // Both the round trip and the frame number come from the server's answer.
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
        string url = "ws://127.0.0.1:27011/game";
        // The manager sets the address as it wakes, so it wakes first.
        Assert.NotNull(wsProtocalManager.Instance);
        WebSocketInstance.url = url;
        wsProtoclHeartbeat.roundTrip = 0;
        WebSocketInstance.Instance.Send(new wsProtoclHeartbeat().GetRequest());
        // Sending before any connection neither connects nor fails; the handshake that follows
        // delivers the kept request.
        Assert.False(WebSocketInstance.Instance.IsWebSocketConnecting);
        WebSocketSharp.Server.WebSocketServer server = GameServer.Start(url);
        try
        {
            WebSocketInstance.Instance.wsShakeHandsAsync();
            Assert.True(Play.Until(() => wsProtoclHeartbeat.roundTrip > 0));

            // The server goes and comes back: the request that opens the new socket goes out once.
            server.Stop();
            Assert.True(SpinWait.SpinUntil(() => WebSocketInstance.Instance.State == WebSocketInstance.WS_STATE.closed, 5000));
            server = GameServer.Start(url);
            int frame = DataCenter.State().serverFrameNum;
            WebSocketInstance.Instance.Send(new wsProtoclHeartbeat().GetRequest());
            Thread.Sleep(500);
            // The frame number rises by exactly one, so a second send would fail this check.
            Assert.Equal(frame + 1, DataCenter.State().serverFrameNum);
        }
        finally
        {
            // Stopping here on every path keeps a failed check from leaving the server listening
            // on the port.
            server.Stop();
        }
    }

    [Fact]
    public void AfterQuitNothingIsSentAndNoSocketIsOpened()
    {
        Play.StartServers();
        Play.Load();
        // After Close the socket is in quit. The 300 ms sleep and a frame give any send time to
        // happen before the checks.
        WebSocketInstance.Instance.Close();
        Assert.Equal(WebSocketInstance.WS_STATE.quit, WebSocketInstance.Instance.State);
        wsProtoclHeartbeat.roundTrip = 0;
        wsProtocalManager.Instance.SendRequest(Command.Type.Heartbeat);
        Thread.Sleep(300);
        Play.Frames();
        Assert.False(WebSocketInstance.Instance.IsWebSocketConnecting);
        Assert.Equal(0, wsProtoclHeartbeat.roundTrip);
    }
}
