using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Render based rendertexture main view
/// </summary>
public class RenderTextureMainView : MonoBehaviour {

	/// <summary>
	/// The rendertexture for gameview.
	/// </summary>
	public RenderTexture gameView;
	public Camera cameraAnimations;//find the cameras so I can set them the render texture found in gameview
	public Camera cameraGameplay;
	
	/// <summary>
	/// Keeps a reference to the last rendertexture resolution. Used to ancelitics
	/// </summary>
	public float prevRez = -1;

	/// <summary>
	/// Creates a new rendertexture based on the device resolution and sets the two insance sof the camera to 
	/// </summary>
	void Start () {
		ChangeGraphicsSettings();
	}

	/// <summary>
	/// Changes the graphics settings and applies the new rez to the render texture
	/// </summary>
	public void ChangeGraphicsSettings()
	{
		float newRez = getNewRezBasedOnDevicePixelAmount();
			
		SetNewRezForRenderTexture(newRez);
	}

	/// <summary>
	/// Sets a new rez for render texture.
	/// </summary>
	/// <param name="newRez">New rez.</param>
	public void SetNewRezForRenderTexture(float newRez)
	{
		if (Application.loadedLevelName == "Book" && prevRez != newRez ) {
			Debug.Log("report");
			prevRez = newRez;
			
			SeedAnalytics.GetInstance().ReportValue("quality_set", SeedAnalytics.EncodeValueParameters(new string[]{"quality"}, new string[]{newRez+""}));
		}
		
		if (Application.loadedLevelName == "Book") {
			newRez = newRez * 1.5f;
			
			if(newRez > 1)
			{
				newRez = 1;
			}
		}

		float tmpDevice = newRez;
		
		if(Application.isEditor || Application.platform == RuntimePlatform.WindowsPlayer)
			tmpDevice = 1;

		Vector2 rezOfDevice = new Vector2(Screen.width * tmpDevice, Screen.height * tmpDevice);
		
		if (gameView != null)
			gameView.Release();
		gameView = new RenderTexture(Mathf.FloorToInt(rezOfDevice.x),Mathf.FloorToInt(rezOfDevice.y),24);

		gameView.name = "CreatedRenderRexture";

		cameraGameplay = GameObject.Find ("Main Camera").GetComponent<Camera> ();
		
		if (GameObject.Find ("AnimationCamera") != null) //this is bad target animation is resuability
		{
			GameObject.Find ("AnimationCamera").GetComponent<Camera> ().targetTexture = gameView;

			cameraAnimations = GameObject.Find ("AnimationCamera").GetComponent<Camera> ();
		}

		else {
			cameraGameplay.targetTexture = gameView;
		}

		gameObject.GetComponent<RawImage> ().texture = gameView;

		gameObject.GetComponent<RectTransform>().localScale = new Vector3(1.005f,1.005f,1.005f);
	}
	
	/// <summary>
	/// Gets the new rez based on device pixel amount and the chosen graphics setting.
	/// </summary>
	/// <returns>The new rez based on device pixel amount.</returns>
	private float getNewRezBasedOnDevicePixelAmount()
	{
		float lowRez = .3f;
		float medRez = .5f;
		float hiRez = .8f;
		float currentCalculatedDeviceResolutionAmount = Screen.currentResolution.width * Screen.currentResolution.height;
		
		if(currentCalculatedDeviceResolutionAmount < 1000000)
		{
			lowRez = .3f;
			medRez = .5f;
			hiRez = .8f;
		}
		
		if(currentCalculatedDeviceResolutionAmount > 1000000 && currentCalculatedDeviceResolutionAmount < 2000000)
		{
			lowRez = .25f;
			medRez = .45f;
			hiRez = .75f;
		}
		
		if(currentCalculatedDeviceResolutionAmount > 2000000 && currentCalculatedDeviceResolutionAmount < 3000000)
		{	
			lowRez = .2f;
			medRez = .4f;
			hiRez = .7f;
		}
		
		if(currentCalculatedDeviceResolutionAmount > 3000000)
		{
			lowRez = .15f;
			medRez = .35f;
			hiRez = .65f;
		}

		if(SecurePlayerPrefs.GetString("GraphicsSetting") == "low")
		{
			return lowRez;
		}
		
		else if(SecurePlayerPrefs.GetString("GraphicsSetting") == "med")
		{
			return medRez;
		}
		else if(SecurePlayerPrefs.GetString("GraphicsSetting") == "high")
		{
			return hiRez;
		}

		return medRez;
	}
	
    private void Update()
	{
		if (cameraAnimations != null && cameraAnimations.gameObject.activeInHierarchy) {
			//if there is a camera animations and its active then set game view to the animations
			
			cameraAnimations.targetTexture = gameView;
			
			cameraGameplay.targetTexture = null;
		} else {
			
			if(cameraAnimations != null)
			{
				cameraAnimations.targetTexture = null;}
			
			cameraGameplay.targetTexture = gameView;
		}
	}
}
