/*
 * Protobuf message for a single shot with a direction. It has no isLockDir, so its tags run 1 to 6
 * as in proGameIsMeleeOnce.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameIsShootOnce
	{
		[ProtoMember(1)]
		public bool isShootOnce { get; set; }

		[ProtoMember(2)]
		public float dirX { get; set; }

		[ProtoMember(3)]
		public float dirY { get; set; }

		[ProtoMember(4)]
		public float dirZ { get; set; }

		[ProtoMember(5, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(6, Name = "uid")]
		public string Uid { get; set; }
	}
}
