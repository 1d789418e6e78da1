/*
 * On start, when a default view is assigned, shows the unlocked view and hides the other two. On
 * click, reports the tab index, the book's current page and whether the default and star-locked
 * views are active to analytics as "tab_click".
 */
using UnityEngine;

public class ChapterBookTab : MonoBehaviour {
	[SerializeField] public bool checkLocks = true;
	[SerializeField] public GameObject defaultView;
	[SerializeField] public GameObject starLockedView;
	[SerializeField] public GameObject unlockedView;
	[SerializeField] public int chapterIndex;
	[SerializeField] public int missionPredecessor;
	private StarManager starManager;

	// Use this for initialization
	void Start () {
		// Only defaultView is null-checked; starLockedView and unlockedView must be assigned
		// whenever it is.
		if(defaultView != null){
			defaultView.SetActive(false);
			starLockedView.SetActive(false);
			unlockedView.SetActive(true);
		}
	}

	public void ReportClick() {
		string[] parameters = new string[] {
			"tab_index",
			"current_page",
			"is_tab_locked",
			"is_tab_star_locked"
		};

		// Values pair with parameters by position. Concatenating a bool with "" gives "True" or
		// "False".
		string[] values = new string[] {
			"" + chapterIndex,
			"" + FindObjectOfType<MegaBookBuilder>().GetPage(),
			"" + defaultView.activeSelf,
			"" + starLockedView.activeSelf};

		SeedAnalytics.GetInstance().ReportValue(
			"tab_click",
			SeedAnalytics.EncodeValueParameters(parameters, values));
	}
}
