/*
 * Protobuf message with a single isFire flag, plus error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameIsFire
	{
		[ProtoMember(1)]
		public bool isFire { get; set; }

		[ProtoMember(2, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(3, Name = "uid")]
		public string Uid { get; set; }
	}
}
