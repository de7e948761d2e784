/*
 * Protobuf message for melee state. Its tag layout matches proGameIsAiming: the flag, isLockDir,
 * dirX/Y/Z, then error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameIsMelee
	{
		[ProtoMember(1)]
		public bool isMelee { get; set; }

		[ProtoMember(2)]
		public bool isLockDir { get; set; }

		[ProtoMember(3)]
		public float dirX { get; set; }

		[ProtoMember(4)]
		public float dirY { get; set; }

		[ProtoMember(5)]
		public float dirZ { get; set; }

		[ProtoMember(6, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(7, Name = "uid")]
		public string Uid { get; set; }
	}
}
