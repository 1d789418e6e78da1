using UnityEngine;
using UnityEngine.UI;

public class PlaneStatsInStoreInfo : MonoBehaviour {
	public AppManagerGame appManager;
	
	// Use this for initialization
	void Start () {
		appManager = GameObject.Find ("AppManager").GetComponent<AppManagerGame>();
	}
	void OnEnable () {
		if (appManager == null)
			appManager = GameObject.Find ("AppManager").GetComponent<AppManagerGame>();
		ChangePlaneUpgradeButtons ();
	}
	
	private void ChangePlaneUpgradeButtons () {
		TextAsset bindata= Resources.Load("PlaneStats/" + appManager.currentPlane + "_" + appManager.language) as TextAsset;
	 	GetComponent<Text>().text = bindata.text;
	 	if (GameObject.Find ("StoreDisplayPlane").GetComponent<StoreDisplayPlane>().currentPlaneLocked)
	 	{
	 		transform.parent.gameObject.SetActive(false);
	 		gameObject.SetActive(false);
	 	}
	}
}
