/*
 * Protobuf message naming an item by Index on tag 3, after error and uid; the layout matches
 * proGameDropItem.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proGameUseItem
	{
		[ProtoMember(1, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(2, Name = "uid")]
		public string Uid { get; set; }

		[ProtoMember(3, Name = "index")]
		public int Index { get; set; }
	}
}
