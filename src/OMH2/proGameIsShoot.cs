/*
 * Protobuf message for shooting state: isShoot, isLockDir, a direction as three floats, and error
 * and uid on tags 6 and 7.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameIsShoot
	{
		[ProtoMember(1)]
		public bool isShoot { get; set; }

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
