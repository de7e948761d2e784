/*
 * Protobuf message naming an item by Index, along with error and uid; Index takes tag 3, after the
 * shared fields.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameDropItem
	{
		[ProtoMember(1, Name = "error")]
		public int Error { get; set; }

		[ProtoMember(2, Name = "uid")]
		[DefaultValue("")]
		public string Uid { get; set; }

		[ProtoMember(3, Name = "index")]
		public int Index { get; set; }
	}
}
