using UnityEngine;

public class TutorialPhone : MonoBehaviour {

	public string tutorialPlaneMode;		// Used to decide what animation to play, to show the player how to control game

	void Start () {
	
	}
	
	void Update () {

		if(tutorialPlaneMode == "UpDown")
		{
			float angle = Mathf.PingPong(Time.time*50, 120) - 60;
			
			if (angle < 0)
				angle += 360;
			
			transform.eulerAngles = new Vector3(angle,0,0);
			
			GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
		else if(tutorialPlaneMode == "LeftRight")
		{
			float angle = Mathf.PingPong(Time.time*50, 100) - 50;
			
			if (angle < 0)
				angle += 360;
			
			transform.eulerAngles = new Vector3(0,0,angle);
			
			GetComponent<UnityEngine.UI.Image>().enabled = true;
		}
		else
		{
			GetComponent<UnityEngine.UI.Image>().enabled = false;
		}

	}

	/// <summary>
	/// Sets the tutorial move to show and resets the rotation
	/// </summary>
	/// <param name="TutorialPlaneMode">Tutorial plane mode.</param>
	public void SetTutorialPlane(string TutorialPlaneMode)
	{
		tutorialPlaneMode = TutorialPlaneMode;

		transform.rotation = Quaternion.identity;
	}
}
