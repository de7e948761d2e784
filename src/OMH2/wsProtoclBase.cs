using System;
using System.IO;
using ProtoBuf;

namespace OMH2
{
    /// <summary>
    /// One command's protocol: GetRequest builds the request frame, SetRespone applies an answer
    /// and returns false when it must wait and be tried again next frame.
    /// </summary>
    public abstract class wsProtoclBase
    {
        public abstract byte[] GetRequest(params object[] args);

        public abstract bool SetRespone(byte[] data);

        /// <summary>
        /// [int32 length][int16 command][protobuf payload], little-endian; the length counts the
        /// command and the payload.
        /// </summary>
        protected byte[] GetByteArray<T>(T pro, int cmd)
        {
            MemoryStream payload = new MemoryStream();
            Serializer.Serialize(payload, pro);
            byte[] data = new byte[6 + payload.Length];
            BitConverter.GetBytes((int)payload.Length + 2).CopyTo(data, 0);
            BitConverter.GetBytes((short)cmd).CopyTo(data, 4);
            payload.ToArray().CopyTo(data, 6);
            return data;
        }

        protected T GetObject<T>(byte[] data)
        {
            return Serializer.Deserialize<T>(new MemoryStream(data));
        }
    }
}
