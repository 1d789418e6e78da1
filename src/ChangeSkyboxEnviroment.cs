/*
 * At start, reads the active skybox's name, loads a reflection cubemap with that name from
 * Resources, and applies the fog, ambient, sun light and camera intensity values listed for that
 * skybox. It then sends the sun's color to the main camera and may override the sun's rotation.
 * Finally it tells every object tagged "terrain" to switch lightmap, using either the skybox name
 * or an override name. The two public setters only store overrides, and those are read only inside
 * Start, so they take effect only if called before Start runs.
 */
using UnityEngine;

public class ChangeSkyboxEnviroment : MonoBehaviour {


	
	/// <summary>
	/// Set to true only by OverwriteShadowMapNotBasedOnSkybox; when true, overWriteShadowMap
	/// replaces the skybox name in the terrain lightmap message.
	/// </summary>
	bool dontUseShadowMap;
	string overWriteShadowMap;
	/// <summary>
	/// A zero vector means "no override", so a rotation of exactly (0,0,0) cannot be requested.
	/// </summary>
	Vector3 overWriteSunRot;
	// Use this for initialization
	void Start () {

		string currSkyBox = RenderSettings.skybox.name;
		// Resources.Load returns null when nothing exists at the path, so a skybox without a
		// matching cubemap leaves customReflection null.
		RenderSettings.customReflection = Resources.Load("SkyBox/ReflectionMaps/"+currSkyBox) as Cubemap;
		GameObject sun = GameObject.Find("Sun");
		
		// Names are compared exactly. A skybox matching no block keeps the current render settings
		// and sun light, and only the steps after the blocks run.
		if(currSkyBox=="NewSky"){
			RenderSettings.fogColor = new Color(0.13f, 0.18f, 0.21f, 1f);
			RenderSettings.ambientSkyColor= new Color(0.65f, 0.51f, 0.42f);
			// SendMessage with the default options reports an error if nothing on "Main Camera"
			// handles setIntensity.
			GameObject.Find("Main Camera").SendMessage("setIntensity", 0.9f);
		}
		
		if(currSkyBox=="005-MidDaySunny"){
			RenderSettings.fogColor = new Color(0.49f, 0.58f, 0.64f, 1f);
			sun.GetComponent<Light>().intensity = 1.37f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 1f);
		}
		
		if(currSkyBox=="09-SunsetStorm-B"){
			RenderSettings.fogColor = new Color(0.2f, 0.23f, 0.25f, 1f);
			sun.transform.eulerAngles = new Vector3(2.3f, 266.2f, 74.7f);
			RenderSettings.ambientSkyColor= new Color(1f, 1f, 1f);
			sun.GetComponent<Light>().color = new Color(1f, 0.48f, 0.24f, 1f);
			sun.GetComponent<Light>().intensity = 2.85f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 1.3f);
		}
		
		if(currSkyBox=="01-DawnStorm"){
			RenderSettings.ambientSkyColor= new Color(1f, 0.86f, 0.86f);
			RenderSettings.fogColor = new Color(0.2f, 0.17f, 0.2f, 1f);
			sun.transform.eulerAngles = new Vector3(6.41f, 108f, 14.9f);
			sun.GetComponent<Light>().color = new Color(1f, 0.41f, 0.28f, 1f);
			sun.GetComponent<Light>().intensity = 2f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 1.2f);
		}

		if(currSkyBox=="003-Dawn Overcast"){
			RenderSettings.ambientSkyColor= new Color(0.76f, 0.7f, 0.58f);
			sun.GetComponent<Light>().intensity = 1.17f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 0.5f);
		}


		if(currSkyBox=="002-Dawn Gold"){
			RenderSettings.ambientSkyColor= new Color(1f, 1f, 1f);
			sun.GetComponent<Light>().intensity = 1.6f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 0.75f);
		}


		if(currSkyBox=="08-SunsetStorm-A"){
			RenderSettings.ambientSkyColor= new Color(1f, 0.78f, 0.55f);
			RenderSettings.fogColor = new Color(0.17f, 0.17f, 0.17f, 1f);
			sun.transform.eulerAngles = new Vector3(2.1f, 238.6f, 70f);
			sun.GetComponent<Light>().color = new Color(0.46f, 0.28f, 0.04f, 1f);
			sun.GetComponent<Light>().intensity = 3.32f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 1.5f);
		}
		



		if(currSkyBox=="NewBlue"){
			RenderSettings.ambientSkyColor= new Color(0.8f, 0.59f, 0.45f);
			RenderSettings.fogColor = new Color(0.31f, 0.34f, 0.39f, 1f);
			sun.GetComponent<Light>().color = new Color(1f, 0.46f, 0.21f, 1f);
			sun.GetComponent<Light>().intensity = 0.34f;
			GameObject.Find("Main Camera").SendMessage("setIntensity", 1.3f);
		}
		

		if(currSkyBox=="NightSkybox"){
			RenderSettings.ambientSkyColor= new Color(0.098f, 0.18f, 0.337f);
			RenderSettings.fogColor = new Color(0.03f, 0.05f, 0.08f, 1f);
			RenderSettings.reflectionIntensity = 0.05f;
			sun.transform.eulerAngles = new Vector3(23.4f, 79.7f, 253.2f);
			sun.GetComponent<Light>().color = new Color(1f, 1f, 1f, 1f);
			sun.GetComponent<Light>().intensity = 0.6f;
			// The night block is the only one that clears the sun's flare; it also lowers
			// reflection intensity.
			sun.GetComponent<Light>().flare = null;
			GameObject.Find("Main Camera").SendMessage("setIntensity",(object)0f);

		}
		
		
		// This runs after the blocks, so the camera gets the color a block just set, or the
		// light's existing color if no block changed it.
		GameObject.Find("Main Camera").SendMessage("setColor", sun.GetComponent<Light>().color);
		if(overWriteSunRot != new Vector3(0,0,0)){
			sun.transform.eulerAngles = overWriteSunRot;
		}

		GameObject[] terrain =  GameObject.FindGameObjectsWithTag ("terrain");
		// Only the lightmap name is replaced here; the reflection cubemap and lighting above
		// already used the real skybox name.
		if(dontUseShadowMap){
			currSkyBox = overWriteShadowMap;
		}
		for ( int i=0; i < terrain.Length ; i++ )
			terrain[i].SendMessage("ChangeLightMap", currSkyBox, SendMessageOptions.DontRequireReceiver);

	}

	public void  OverwriteShadowMapNotBasedOnSkybox(string newShadowMap){
		overWriteShadowMap = newShadowMap;
		dontUseShadowMap = true;
	}


	public void OverWriteSunRot(Vector3 newSunRot){
		overWriteSunRot = newSunRot;
	}






	// Update is called once per frame
	void Update () {
	
	}
}
