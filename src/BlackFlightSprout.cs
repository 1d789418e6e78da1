using UnityEngine;

public class BlackFlightSprout : MonoBehaviour
{	
	// Use this for initialization
	void Start ()
	{
		SeedAnalytics.GetInstance().StartSession();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	void OnApplicationFocus(bool _focusStatus)
	{
		if (_focusStatus)
		{
			SeedAnalytics.GetInstance().StartSession();
		}
		else
		{
			SeedAnalytics.GetInstance().StopSession();
		}
	}

	void OnApplicationQuit()
	{
		SeedAnalytics.GetInstance().StopSession();
	}
}
