/*
 * Protobuf message for a hit on targetId, with itemType, Dmg, Hp, Def and an isShoot flag, plus
 * error and uid on tags 7 and 8.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proHit
	{
		[DefaultValue("")]
		[ProtoMember(1)]
		public string targetId { get; set; }

		[ProtoMember(2)]
		public int itemType { get; set; }

		[ProtoMember(3, Name = "dmg")]
		public int Dmg { get; set; }

		[ProtoMember(4, Name = "hp")]
		public int Hp { get; set; }

		[ProtoMember(5, Name = "def")]
		public int Def { get; set; }

		[ProtoMember(6)]
		public bool isShoot { get; set; }

		[ProtoMember(7, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(8, Name = "uid")]
		public string Uid { get; set; }
	}
}
