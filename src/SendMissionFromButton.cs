/*
 * Sets up a mission button on the map from saved progress and passes the chosen mission to the
 * GameManager. Start removes the button when its MissionComplete value is 0 or 2, greys out
 * unearned stars and styles the pin; SendSetMission hands the mission number and the button's Text
 * to the object named AppManager.
 */
using UnityEngine;

public class SendMissionFromButton : MonoBehaviour {

	public int missionNum;
	public bool hasToldPinToDrop; 

	public Sprite notEarnedStar;

	public GameObject star1;
	public GameObject star2;
	public GameObject star3;


	// Use this for initialization
	void Start () {
		if(SecurePlayerPrefs.GetInt("MissionComplete" + missionNum) == 0 || SecurePlayerPrefs.GetInt("MissionComplete" + missionNum) == 2)
		{
			// Destroy takes effect at the end of the frame, so the rest of Start still runs for a
			// removed button.
			Destroy(this.gameObject);
		}
		int numStars = FindObjectOfType<StarManager>().GetStarsForLevel(missionNum);
		// Zero stars greys all three, one greys the last two, two greys the third; three or more
		// keeps every sprite.
		if(numStars == 0)
		{
			star1.GetComponent<SpriteRenderer>().sprite = notEarnedStar;
			star2.GetComponent<SpriteRenderer>().sprite = notEarnedStar;
			star3.GetComponent<SpriteRenderer>().sprite = notEarnedStar;
		}
		if(numStars == 1)
		{
			star2.GetComponent<SpriteRenderer>().sprite = notEarnedStar;
			star3.GetComponent<SpriteRenderer>().sprite = notEarnedStar;
		}
		if(numStars == 2)
		{
			star3.GetComponent<SpriteRenderer>().sprite = notEarnedStar;
		}
		star1.SetActive(true);
		star2.SetActive(true);
		star3.SetActive(true);
		TellPinModelToDrop();
	}
	
	// Update is called once per frame
	void Update () {
	

	}

	void TellPinModelToDrop()
	{
		// Applies only when the next mission's value is 0, and treats child 1 as the pin.
		if(SecurePlayerPrefs.GetInt("MissionComplete" + (missionNum + 1)) == 0)
		{
			if(SecurePlayerPrefs.GetInt("TurnAllPinsBlue") != 1)
			{
				transform.GetChild (1).GetComponent<Renderer>().material.color = new Color(1f,0f,0f);
			}
			if(SecurePlayerPrefs.GetInt("DropNewPin") == 1)
			{
				transform.GetChild(1).SendMessage("DropPin");
			}
		}
	}
	public void SendSetMission(int CurrentMission)
	{
		GameObject.Find("AppManager").GetComponent<GameManager>().SetMission(CurrentMission);
		// The title comes from the child named Text, which the button must have.
		GameObject.Find("AppManager").GetComponent<GameManager>().missionTitle = transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text;
	}
}
