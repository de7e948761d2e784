/*
 * Protobuf message carrying an integer Value along with the resulting Hp and Def, plus error and
 * uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proUpdateHp
	{
		[ProtoMember(1, Name = "value")]
		public int Value { get; set; }

		[ProtoMember(2, Name = "hp")]
		public int Hp { get; set; }

		[ProtoMember(3, Name = "def")]
		public int Def { get; set; }

		[ProtoMember(4, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(5, Name = "uid")]
		public string Uid { get; set; }
	}
}
