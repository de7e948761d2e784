/*
 * Protobuf message holding only an error code and a uid; its tags match proEnterPoision.
 */
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proExitPoision
	{
		[ProtoMember(1, Name = "error")]
		public int Error { get; set; }

		[ProtoMember(2, Name = "uid")]
		[DefaultValue("")]
		public string Uid { get; set; }
	}
}
