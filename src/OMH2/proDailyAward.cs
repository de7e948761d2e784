/*
 * Protobuf message for a daily award, pairing getGold with Gold and getChicken with Chicken, plus
 * dailyCollectAward and an error code; it has no uid field.
 */
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proDailyAward
	{
		[ProtoMember(1)]
		public int getGold { get; set; }

		[ProtoMember(2, Name = "gold")]
		public int Gold { get; set; }

		[ProtoMember(3)]
		public int getChicken { get; set; }

		[ProtoMember(4, Name = "chicken")]
		public int Chicken { get; set; }

		[ProtoMember(5)]
		public int dailyCollectAward { get; set; }

		[ProtoMember(6, Name = "error")]
		public int Error { get; set; }
	}
}
