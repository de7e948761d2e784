using System.Collections;
using UnityEngine;
using OMH2;

/// <summary>
/// The connection quality as 0 to 3 bars (needToDrawNum) for UIWifi: while it lives it sends a
/// Heartbeat every interval seconds, and the answer's round trip gives the bars. No answer by
/// the next send shows 0 bars.
/// </summary>
public class GamePing : MonoBehaviour
{
	public int needToDrawNum = 0;

	[SerializeField] float interval = 2f;
	/// <summary>
	/// The longest round trips in seconds for 3, 2 and 1 bars.
	/// </summary>
	[SerializeField] float[] barRoundTrips = { 0.15f, 0.3f, 0.6f };

	void OnEnable()
	{
		StartCoroutine(Ping());
	}

	void Update()
	{
		float roundTrip = wsProtoclHeartbeat.roundTrip;
		if (roundTrip >= 0)
		{
			needToDrawNum = 0;
			for (int i = barRoundTrips.Length - 1; i >= 0; --i)
			{
				if (roundTrip <= barRoundTrips[i])
				{
					needToDrawNum = barRoundTrips.Length - i;
				}
			}
		}
	}

	IEnumerator Ping()
	{
		while (true)
		{
			if (wsProtoclHeartbeat.roundTrip < 0)
			{
				needToDrawNum = 0;
			}
			// A negative round trip marks the heartbeat as unanswered until its answer arrives.
			wsProtoclHeartbeat.roundTrip = -1;
			wsProtocalManager.Instance.SendRequest(Command.Type.Heartbeat);
			yield return new WaitForSeconds(interval);
		}
	}
}
