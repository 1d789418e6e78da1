using UnityEngine;

public class SelectPageButton : MonoBehaviour {
	public bool pageSelected;
	private GameObject SwipePageTurnObject;
	// Use this for initialization
	void Start () {
		SwipePageTurnObject = GameObject.Find ("SwipePageTurn");
	}

	public void ToggleSelectPage () {
		gameObject.transform.GetChild(0).gameObject.SetActive(true);
		Camera.main.gameObject.SendMessage ("GoToPageView");
		SwipePageTurnObject.SendMessage ("SetCanTurnPages", false);
		GameObject.Find ("ScreenSpaceGUI").transform.GetChild(0).gameObject.SetActive(true);
	}
}
