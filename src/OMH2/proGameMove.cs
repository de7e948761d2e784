/*
 * Protobuf message for movement: an isMove flag, a direction (dirX/Y/Z) and a position (posX/Y/Z)
 * as floats, and a float Dis, plus error and uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameMove
	{
		[ProtoMember(1)]
		public bool isMove { get; set; }

		[ProtoMember(2)]
		public float dirX { get; set; }

		[ProtoMember(3)]
		public float dirY { get; set; }

		[ProtoMember(4)]
		public float dirZ { get; set; }

		/// <summary>
		/// Position fields use tags 5 to 7, directly after the direction's 2 to 4.
		/// </summary>
		[ProtoMember(5)]
		public float posX { get; set; }

		[ProtoMember(6)]
		public float posY { get; set; }

		[ProtoMember(7)]
		public float posZ { get; set; }

		[ProtoMember(8, Name = "dis")]
		public float Dis { get; set; }

		[ProtoMember(9, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(10, Name = "uid")]
		public string Uid { get; set; }
	}
}
