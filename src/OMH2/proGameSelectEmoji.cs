/*
 * Protobuf message carrying an integer Emoji choice, plus error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameSelectEmoji
	{
		[ProtoMember(1, Name = "emoji")]
		public int Emoji { get; set; }

		[ProtoMember(2, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(3, Name = "uid")]
		public string Uid { get; set; }
	}
}
