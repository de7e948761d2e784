/*
 * Protobuf message carrying an itemId on tag 1, followed by error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameGetItem
	{
		[ProtoMember(1)]
		public int itemId { get; set; }

		[ProtoMember(2, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(3, Name = "uid")]
		public string Uid { get; set; }
	}
}
