/*
 * Protobuf message carrying integer Hp and Mp, plus error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameResurge
	{
		[ProtoMember(1, Name = "hp")]
		public int Hp { get; set; }

		[ProtoMember(2, Name = "mp")]
		public int Mp { get; set; }

		[ProtoMember(3, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(4, Name = "uid")]
		public string Uid { get; set; }
	}
}
