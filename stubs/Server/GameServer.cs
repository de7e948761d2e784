// Stand-in for the game server: one WebSocket session a client. Requests are
// [int32 length][int16 command][protobuf payload]; answers are frames of a status byte, a frame
// number and such records. Every answer comes from the request and the state kept here.
using System;
using System.IO;
using OMH2;
using ProtoBuf;
using WebSocketSharp;
using WebSocketSharp.Server;

public class GameServer : WebSocketBehavior
{
    static readonly object s_lock = new object();
    static short s_frame = 0;

    public static WebSocketServer Start(string url)
    {
        Uri address = new Uri(url);
        WebSocketServer server = new WebSocketServer("ws://" + address.Authority);
        server.AddWebSocketService<GameServer>(address.AbsolutePath);
        server.Start();
        return server;
    }

    protected override void OnMessage(MessageEventArgs e)
    {
        byte[] data = e.RawData;
        int index = 0;
        while (index + 6 <= data.Length)
        {
            int length = BitConverter.ToInt32(data, index);
            Command.Type cmd = (Command.Type)BitConverter.ToInt16(data, index + 4);
            byte[] payload = new byte[length - 2];
            Array.Copy(data, index + 6, payload, 0, payload.Length);
            lock (s_lock)
            {
                Answer(cmd, payload);
            }
            index += length + 4;
        }
    }

    void Answer(Command.Type cmd, byte[] payload)
    {
        switch (cmd)
        {
            case Command.Type.Heartbeat:
                Reply(cmd, new proHeartbeat { Uid = Read<proHeartbeat>(payload).Uid });
                break;
            default:
                Console.WriteLine("game server: no answer for " + cmd);
                break;
        }
    }

    static T Read<T>(byte[] payload)
    {
        return Serializer.Deserialize<T>(new MemoryStream(payload));
    }

    void Reply<T>(Command.Type cmd, T pro)
    {
        Send(Frame(Record(cmd, pro)));
    }

    public static byte[] Record<T>(Command.Type cmd, T pro)
    {
        MemoryStream payload = new MemoryStream();
        Serializer.Serialize(payload, pro);
        MemoryStream record = new MemoryStream();
        record.Write(BitConverter.GetBytes((int)payload.Length + 2), 0, 4);
        record.Write(BitConverter.GetBytes((short)cmd), 0, 2);
        payload.WriteTo(record);
        return record.ToArray();
    }

    /// <summary>
    /// Status 0, the next frame number, then the records.
    /// </summary>
    public static byte[] Frame(params byte[][] records)
    {
        MemoryStream frame = new MemoryStream();
        frame.WriteByte(0);
        s_frame = (short)((s_frame + 1) & short.MaxValue);
        frame.Write(BitConverter.GetBytes(s_frame), 0, 2);
        foreach (byte[] record in records)
            frame.Write(record, 0, record.Length);
        return frame.ToArray();
    }
}
