/*
 * Protobuf message that starts a match. It holds the scene name, mode, safeRange and a list of
 * per-player start entries, plus error and uid. Each entry is a nested message with a uid, an X/Z
 * position, and current and maximum HP and defense.
 */
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace OMH2
{
	[ProtoContract]
	public class proStart
	{
		[DefaultValue("")]
		[ProtoMember(1, Name = "scene")]
		public string Scene { get; set; }

		[ProtoMember(2, Name = "mode")]
		public int Mode { get; set; }

		[ProtoMember(3)]
		public int safeRange { get; set; }

		/// <summary>
		/// The list is encoded as repeated tag 4, with one nested PlayerStartInfo per element.
		/// </summary>
		[ProtoMember(4)]
		public List<proStart.PlayerStartInfo> playerInfos { get; set; }

		[ProtoMember(5, Name = "error")]
		public int Error { get; set; }

		[DefaultValue("")]
		[ProtoMember(6, Name = "uid")]
		public string Uid { get; set; }

		/// <summary>
		/// The nested type numbers its own tags from 1, separately from the outer message.
		/// </summary>
		[ProtoContract]
		public class PlayerStartInfo
		{
			[ProtoMember(1, Name = "uid")]
			[DefaultValue("")]
			public string Uid { get; set; }

			[ProtoMember(2, Name = "x")]
			public float X { get; set; }

			[ProtoMember(3, Name = "z")]
			public float Z { get; set; }

			[ProtoMember(4, Name = "hp")]
			public int Hp { get; set; }

			[ProtoMember(5)]
			public int hpMax { get; set; }

			[ProtoMember(6, Name = "def")]
			public int Def { get; set; }

			[ProtoMember(7)]
			public int defMax { get; set; }
		}
	}
}
