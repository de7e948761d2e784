/*
 * Protobuf message describing a shrinking safe zone: current and next safeRange as integers,
 * nextSpreadTime, the current and next centers as float triples, and spreadSpeed, plus error and
 * uid.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proSpread
	{
		[ProtoMember(1)]
		public int safeRange { get; set; }

		[ProtoMember(2)]
		public int nextSafeRange { get; set; }

		[ProtoMember(3)]
		public int nextSpreadTime { get; set; }

		[ProtoMember(4)]
		public float curCenterX { get; set; }

		[ProtoMember(5)]
		public float curCenterY { get; set; }

		[ProtoMember(6)]
		public float curCenterZ { get; set; }

		[ProtoMember(7)]
		public float nextCenterX { get; set; }

		[ProtoMember(8)]
		public float nextCenterY { get; set; }

		[ProtoMember(9)]
		public float nextCenterZ { get; set; }

		[ProtoMember(10, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(11, Name = "uid")]
		public string Uid { get; set; }

		/// <summary>
		/// spreadSpeed uses tag 12, after uid's 11; tag numbers, not declaration order, set the
		/// wire layout, so new fields need new tags.
		/// </summary>
		[ProtoMember(12)]
		public float spreadSpeed { get; set; }
	}
}
