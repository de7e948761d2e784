/*
 * Shows GamePing's needToDrawNum as a signal indicator each frame by turning on that many of the
 * three wifi bars in order.
 */
using UnityEngine;

public class UIWifi : MonoBehaviour 
{
	public GameObject wifiImage1;
	public GameObject wifiImage2;
	public GameObject wifiImage3;
	private GamePing m_gamePing;


	// Use this for initialization
	void Start () 
	{
		m_gamePing = GetComponent<GamePing>();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Values outside 0 to 3 match no branch, so the bars stay as they were last set.
		if (m_gamePing.needToDrawNum == 0)
		{
			wifiImage1.SetActive (false);
			wifiImage2.SetActive (false);
			wifiImage3.SetActive (false);

		}
		else if (m_gamePing.needToDrawNum == 1)
		{
			wifiImage1.SetActive (true);
			wifiImage2.SetActive (false);
			wifiImage3.SetActive (false);


		}
		else if (m_gamePing.needToDrawNum == 2)
		{
			wifiImage1.SetActive (true);
			wifiImage2.SetActive (true);
			wifiImage3.SetActive (false);

		}
		else if (m_gamePing.needToDrawNum == 3)
		{
			wifiImage1.SetActive (true);
			wifiImage2.SetActive (true);
			wifiImage3.SetActive (true);

		}

	}
}
