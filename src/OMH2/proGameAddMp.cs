/*
 * Protobuf message for an MP change on targetId. Unlike proGameAddHp, its Value is a float.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameAddMp
	{
		[DefaultValue("")]
		[ProtoMember(1)]
		public string targetId { get; set; }

		[ProtoMember(2, Name = "value")]
		public float Value { get; set; }

		[ProtoMember(3, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(4, Name = "uid")]
		public string Uid { get; set; }
	}
}
