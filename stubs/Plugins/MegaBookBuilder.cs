// Stands in for Mega-Fiers' MegaBook (MegaBookBuilder): no mesh, only the page state. SetPage sets the
// page to turn to; the shown page (GetPage) turns toward it a page per turntime seconds (0: at once).
using UnityEngine;

public class MegaBookBuilder : MonoBehaviour
{
	public float page;
	public float turntime = 1f;
	float shownPage;

	void Awake() { shownPage = page; }

	void Update() { shownPage = turntime <= 0f ? page : Mathf.MoveTowards(shownPage, page, Time.deltaTime / turntime); }

	public float GetPage() { return shownPage; }

	public void SetPage(float val, bool force)
	{
		page = val;
		if (force)
			shownPage = val;
	}

	public void SetTurnTime(float time) { turntime = time; }
}
