using UnityEngine;

/// <summary>
/// Changes the texture to summer for some levels
/// </summary>
public class ChangeTextureForLevelSeason : MonoBehaviour {
	
	/// <summary>
	/// Used to hold the summer texture
	/// </summary>
	public Texture summerTexture;

	/// <summary>
	///  At what level you want the texture changed to
	/// </summary>
	public int levelToChangeAfter;
	
	/// <summary>
	/// Checks if the current level requires a change of season, if so change the texture
	/// </summary>
	void Start () {
		GameManager theGameManager = GameObject.Find("AppManager").GetComponent<GameManager>();
		
		if (theGameManager.GetMission() >= levelToChangeAfter)
		{
			GetComponent<Renderer>().material.mainTexture = summerTexture;
		}
	}
}
