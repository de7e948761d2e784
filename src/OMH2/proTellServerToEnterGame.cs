/*
 * Protobuf message with error and uid, plus nextSpreadTime on tag 4.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proTellServerToEnterGame
	{
		[ProtoMember(1, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(2, Name = "uid")]
		public string Uid { get; set; }

		[ProtoMember(4)]
		public int nextSpreadTime { get; set; }
	}
}
