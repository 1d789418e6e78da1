/*
 * Slides a store sub-menu panel between its layout position and an off-screen x so that only one
 * tagged panel is shown at once. Showing one panel sends DeactivateButtons to the others, which
 * hide and stop their analytics timers, and then starts this panel's own timer.
 */
using UnityEngine;

public class UpgradeSubMenuActivate : MonoBehaviour {
	
	public Vector3 orgPos;
	public Vector3 offScreenPos;
	public int moveOffScreenAmount = -500;
	public bool moveOnScreen = false;
	Vector3 target;
	
	// Use this for initialization
	void Start () {
		
		orgPos = GetComponent<RectTransform>().anchoredPosition;
		// The off-screen x is absolute, not an offset: with moveOffScreenAmount -500 and a layout
		// y of 120, the panel sits at (-500, 120) and keeps its row.
		offScreenPos = new Vector3(moveOffScreenAmount,orgPos.y,0);
		GetComponent<RectTransform>().anchoredPosition = offScreenPos;
		target = offScreenPos;
		
		// The panel named PlaneSub opens by default, which also starts its analytics timer.
		if(this.gameObject.name == "PlaneSub") {
			ToggleSubButtonOnScreen();
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
		// Eases 5% of the remaining distance per frame at 50 fps (0.05 × 0.02 × 50); at 25 fps the
		// step doubles to 10%, so the speed stays roughly independent of frame rate.
		GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(this.gameObject.GetComponent<RectTransform>().anchoredPosition,target,0.05f * (Time.deltaTime * 50));
		
	}
	
	public void ToggleSubButtonOnScreen() {
		// Do nothing while the current plane is locked.
        if (GameObject.Find("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().currentPlaneLocked) {
            return;
        }
		// Turn all other buttons off
		if(moveOnScreen == false) {
			GameObject[] MyObjList = GameObject.FindGameObjectsWithTag("UpgradeSubMenuButtons");
			foreach (GameObject theObject in MyObjList) {
				if(theObject != this.gameObject) {
					theObject.SendMessage("DeactivateButtons", this.gameObject, SendMessageOptions.DontRequireReceiver);
				}
			}
			
			// This is reached only while the panel is hidden, so the flip always shows it. A shown
			// panel leaves only when another panel's toggle deactivates it.
			moveOnScreen = !moveOnScreen;
			if(moveOnScreen) {
				target = orgPos;
			} else {
				target = offScreenPos;
			}
			
		
			
			if(this.gameObject.name == "PlaneSub") {
				SeedAnalytics.GetInstance().StartTimer("store_upgrades_duration");
			}
			if(this.gameObject.name == "PaintSub") {
				SeedAnalytics.GetInstance().StartTimer("store_skins_duration");
			}
			if(this.gameObject.name == "GunSub") {
				SeedAnalytics.GetInstance().StartTimer("store_reticles_duration");
			}
			if(this.gameObject.name == "MoneySub") {
				SeedAnalytics.GetInstance().StartTimer("store_coins_duration");
			}
		}
	}
	
	public void DeactivateButtons(GameObject objectThatSent) {
		if(objectThatSent != this.gameObject) {
			moveOnScreen = false;
			target = offScreenPos;
			if(this.gameObject.name == "PlaneSub") {
				SeedAnalytics.GetInstance().StopTimer("store_upgrades_duration");
			}
			if(this.gameObject.name == "PaintSub") {
				SeedAnalytics.GetInstance().StopTimer("store_skins_duration");
			}
			if(this.gameObject.name == "GunSub") {
				SeedAnalytics.GetInstance().StopTimer("store_reticles_duration");
			}
			if(this.gameObject.name == "MoneySub") {
				SeedAnalytics.GetInstance().StopTimer("store_coins_duration");
			}
		}
		
	}
	
}
