/*
 * Protobuf message for supplies: an isShow flag and a list of nested items, each with a type, an
 * id and an X/Z position, plus error and uid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proSupply
	{
		[ProtoMember(1)]
		public bool isShow { get; set; }

		/// <summary>
		/// The schema name "itemList" differs from the property name itemLists; only tag 2 is
		/// encoded on the wire.
		/// </summary>
		[ProtoMember(2, Name = "itemList")]
		public List<proSupply.ItemInfos> itemLists { get; set; }

		[ProtoMember(3, Name = "error")]
		public int Error { get; set; }

		[ProtoMember(4, Name = "uid")]
		[DefaultValue("")]
		public string Uid { get; set; }

		[ProtoContract]
		public class ItemInfos
		{
			[ProtoMember(1, Name = "type")]
			public int Type { get; set; }

			[ProtoMember(2, Name = "id")]
			public int Id { get; set; }

			[ProtoMember(3, Name = "x")]
			public float X { get; set; }

			[ProtoMember(4, Name = "z")]
			public float Z { get; set; }
		}
	}
}
