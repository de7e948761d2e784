/*
 * Protobuf message with an error code (tag 1) and a uid (tag 2); attribute order does not affect
 * the tags.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proExitRadiate
	{
		[ProtoMember(1, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(2, Name = "uid")]
		public string Uid { get; set; }
	}
}
