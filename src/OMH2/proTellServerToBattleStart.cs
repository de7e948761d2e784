/*
 * Protobuf message with a Start flag on tag 3, after error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proTellServerToBattleStart
	{
		[ProtoMember(1, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(2, Name = "uid")]
		public string Uid { get; set; }

		[ProtoMember(3, Name = "start")]
		public bool Start { get; set; }
	}
}
