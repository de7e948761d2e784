/*
 * Protobuf message for a single melee action with a direction. Because it has no isLockDir, its
 * direction tags are 2 to 4 and error and uid move to 5 and 6, so it cannot be read as
 * proGameIsMelee.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameIsMeleeOnce
	{
		[ProtoMember(1)]
		public bool isMeleeOnce { get; set; }

		[ProtoMember(2)]
		public float dirX { get; set; }

		[ProtoMember(3)]
		public float dirY { get; set; }

		[ProtoMember(4)]
		public float dirZ { get; set; }

		[ProtoMember(5, Name = "error")]
		public int Error { get; set; }

		[ProtoMember(6, Name = "uid")]
		[DefaultValue("")]
		public string Uid { get; set; }
	}
}
