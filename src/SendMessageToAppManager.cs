using UnityEngine;

public class SendMessageToAppManager : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	public void SendMessageCrossHair (int message) {
		GameObject.Find ("AppManager").SendMessage("SetCurrentCrosshair", message);
	}
	public void SendMessagePaint (int message) {
		GameObject.Find ("AppManager").SendMessage("SetCurrentPaint", message);
		GameObject.Find ("StoreDisplayPlane").SendMessage("ReloadPaint", message);
	}
	public void SendMessageTempUpgrades (int message) {
		GameObject.Find ("AppManager").SendMessage("SetTempUpgrade", message);
	}
}
