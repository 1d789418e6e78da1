using UnityEngine;

/// <summary>
/// Temp 3 d game menu.
/// Primarily used to grab input from the textures placed in the game menu to bring up the levels
/// </summary>
public class Temp3DGameMenu : MonoBehaviour {

	public GameObject appMamager;
	// Use this for initialization
	
	
	
	void Start () {
		
		appMamager = GameObject.Find("AppManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Relaies the message to app manager to set the mission
	/// </summary>
	/// <param name="mission">The Mission to load</param>
	public void RelayMessageToAppManager(int mission)
	{
		appMamager.SendMessage("SetMission", mission);
	}
}
