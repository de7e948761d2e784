/*
 * Protobuf message reporting a death: targetId, deadType, killerId, itemType and an integer Alive,
 * plus error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameDeadInfo
	{
		[DefaultValue("")]
		[ProtoMember(1)]
		public string targetId { get; set; }

		[ProtoMember(2)]
		public int deadType { get; set; }

		/// <summary>
		/// killerId, like targetId, is skipped on the wire when it is "".
		/// </summary>
		[DefaultValue("")]
		[ProtoMember(3)]
		public string killerId { get; set; }

		[ProtoMember(4)]
		public int itemType { get; set; }

		[ProtoMember(5, Name = "alive")]
		public int Alive { get; set; }

		[ProtoMember(6, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(7, Name = "uid")]
		public string Uid { get; set; }
	}
}
