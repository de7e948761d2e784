/*
 * Protobuf message for an HP change on a target, carrying value, hurtType, killerId and itemType,
 * plus error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameAddHp
	{
		/// <summary>
		/// Both id strings default to "" and are not written when empty.
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(1)]
		public string targetId { get; set; }

		[ProtoMember(2, Name = "value")]
		public int Value { get; set; }

		[ProtoMember(3)]
		public int hurtType { get; set; }

		[DefaultValue("")]
		[ProtoMember(4)]
		public string killerId { get; set; }

		[ProtoMember(5)]
		public int itemType { get; set; }

		[ProtoMember(6, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(7, Name = "uid")]
		public string Uid { get; set; }
	}
}
