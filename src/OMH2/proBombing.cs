/*
 * Protobuf message for a bombing. It holds a radius, an X/Z position, a warningTime, damage, and
 * the shared error and uid fields.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proBombing
	{
		[ProtoMember(1, Name = "radius")]
		public float Radius { get; set; }

		[ProtoMember(2, Name = "x")]
		public float X { get; set; }

		[ProtoMember(3, Name = "z")]
		public float Z { get; set; }

		/// <summary>
		/// On the binary wire only tag numbers are encoded, so renaming a property keeps
		/// compatibility, but changing a tag does not.
		/// </summary>
		[ProtoMember(4)]
		public int warningTime { get; set; }

		[ProtoMember(5, Name = "damage")]
		public int Damage { get; set; }

		[ProtoMember(6, Name = "error")]
		public int Error { get; set; }

		/// <summary>
		/// protobuf-net does not write Uid when it equals its "" default.
		/// </summary>
		[ProtoMember(7, Name = "uid")]
		[DefaultValue("")]
		public string Uid { get; set; }
	}
}
