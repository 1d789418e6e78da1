/*
 * Slides a UI panel between its starting anchored position and goalPos, easing each frame; while
 * the panel is out, it plays a page sound and blocks book page turns. ToogleStoreState chooses the
 * new state: when a StoreDisplayPlane exists, the state is forced from it and from the camera, and
 * elsewhere it simply flips. A linked secondWindow is closed first, and the options panel reports
 * its open time and control settings to analytics.
 */
using UnityEngine;

public class ToggleStore : MonoBehaviour {
	public bool isStoreOut = false;
	public GameObject storePanel;
	/// <summary>
	/// Position that Update eases toward; only Start and ToogleStoreState set it.
	/// </summary>
	private Vector3 storeTargetPos;
	public Vector3 goalPos = new Vector3(0,0,0);
	
	public GameObject bookPageTurn;
	public AudioSource pageSound;

	private Vector3 orgStartPos;
    public bool isAnchorPos;
    public bool setupOffscreenTranslate = false;
    public ToggleStore secondWindow;

    public bool disableOnFinish = false;

	// Use this for initialization
	void Start () {
		orgStartPos = storePanel.GetComponent<RectTransform>().anchoredPosition;
		storeTargetPos = orgStartPos;


        // Outside the Book scene the panel keeps its own y and slides horizontally only.
        if (Application.loadedLevelName != "Book")
        {
            goalPos = new Vector3(goalPos.x, orgStartPos.y, goalPos.z);
        }
        // Overrides that y with 1.2 panel heights below the anchor, so a panel 400 high goes to y
        // -480.
        if (setupOffscreenTranslate) {
            goalPos = new Vector3(goalPos.x, -storePanel.GetComponent<RectTransform>().rect.height * 1.2f, goalPos.z);
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Covers 20% of the remaining gap each frame.
        storePanel.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(storePanel.GetComponent<RectTransform>().anchoredPosition, storeTargetPos, .2f);
        // When closing with disableOnFinish set, the object deactivates once it is within 0.05
        // units of its rest position, which also stops this Update.
        if (!isStoreOut && disableOnFinish) {
            if ((storePanel.GetComponent<RectTransform>().anchoredPosition - (Vector2)storeTargetPos).magnitude <= 0.05f) {
                gameObject.SetActive(false);
            }
        }
		
		if(isStoreOut && Input.GetKeyDown(KeyCode.Escape))//Allow users to escape UI by clicking back button
		{
			ToogleStoreState();
		}
		

	
	}
	
	public void ToogleStoreState(){
        // When a StoreDisplayPlane exists, the result is not a flip: the panel goes out whenever
        // the plane is locked or the camera is out of store view, and goes in otherwise.
        bool newVal = false;
        var storeDisplay = GameObject.Find("StoreDisplayPlane");
        if (storeDisplay != null) {
            if (storeDisplay.GetComponent<StoreDisplayPlane>().currentPlaneLocked) {
                newVal = true;
            }
            else if (GameObject.Find("Main Camera").GetComponent<OrbitCameraStore>().isInStoreView == false) {
                newVal = true;
            }
        }
        else {
            newVal = !isStoreOut;
        }

        // Closing while the linked window is out hands the call to that window and returns,
        // leaving this panel unchanged.
        if (secondWindow != null && !newVal && secondWindow.isStoreOut) {
            secondWindow.ToogleStoreState();
            return;
        }


        isStoreOut = newVal;
		if(bookPageTurn != null)
			bookPageTurn.SendMessage("SetCanTurnPages", !isStoreOut);
		if(pageSound != null)
			pageSound.Play();
		if(isStoreOut)
			storeTargetPos = goalPos;
		else
			storeTargetPos = orgStartPos;

        // Opening the options panel starts a timer; closing it stops the timer and reports the
        // invert and sensitivity settings.
        if (storePanel.name == "OptionsPanel") {
            if (isStoreOut) {
                SeedAnalytics.GetInstance().StartTimer("options_duration");
            }
            else {
                SeedAnalytics.GetInstance().StopTimer("options_duration");
                string[] keys = { "vert_inverted", "hori_inverted", "sensitivity" };
                string[] values = { "" + SecurePlayerPrefs.GetInt("controlsYInvert"), "" + SecurePlayerPrefs.GetInt("controlsXInvert"), "" + SecurePlayerPrefs.GetFloat("controlsXSensitivity") };
                SeedAnalytics.GetInstance().ReportValue("controls_set", SeedAnalytics.EncodeValueParameters(keys, values));
            }
        }
	}
}
