/*
 * Controls a plane in a cutscene: it swaps the plane's model, sets engine pitch from its nose
 * angle, and fires gun smoke for a set time. Awake takes the plane name from the State enum.
 * setTypeOfPlane rebuilds the model through changePlaneModel, which first removes the bones and
 * engine fire left by earlier calls. It then loads the material, mesh and texture, preferring the
 * shared asset cache and falling back to Resources, and rebuilds the bones, propellers and pilot
 * seat. ShootGunForSeconds arms a countdown that Update spends, calling ShootGun whenever
 * shootTimer passes shootRate.
 */
using UnityEngine;

public class CutScenePlane : MonoBehaviour {
	public string planeName;
	public GameObject LOD0;

	public ParticleSystem engineSmoke;
	public float howDamagedToAppear;
	public GameObject flamingEngine;
	public AudioSource audioEngine;

	public float howLongToShootGun;
	public AudioSource fire;
	public GameObject gunSmoke;
	public GameObject gunSmokeTracer;
	public float shootTimer;
	public float shootRate;
	private int bulletCount = 0;

	private ObjectPooler smokePlayerPooler;
	private ObjectPooler smokeTracerPooler;
	private float noiseAmount = 0.03f;

	public bool isAce;
	public State current;

	private CommonUsedAssetCache commonUsedAssetCache;

	public GameObject pilotModel;

	void Awake() {
		// Enum names become the plane name, e.g. State.Camel gives "Camel".
		planeName = current.ToString();
		// Overrides any inspector value for shootRate.
		shootRate = 0.1f;
	}


	private void changePlaneModel(){
		commonUsedAssetCache = GameObject.Find("AppManager").GetComponent<CommonUsedAssetCache>();
		smokePlayerPooler = GameObject.Find("ParticlePoolerSmokePlayer").GetComponent<ObjectPooler>();
		smokeTracerPooler = GameObject.Find("ParticlePoolerSmokeTracer").GetComponent<ObjectPooler>();

		//first cleanup current geo
		if(transform.Find("Poly/CutScenePlaneBones") != null){
			// The pilot sits under the old bones from a previous call, so it is moved to Poly
			// first; otherwise destroying the bones would destroy the pilot too.
			pilotModel.transform.parent = transform.Find("Poly");
			Destroy(transform.Find("Poly/CutScenePlaneBones").gameObject);
		}
		if(transform.Find("Poly/CutScenePlaneEngineFire") != null){
			Destroy(transform.Find("Poly/CutScenePlaneEngineFire").gameObject);
		}
	
		// Cancels any shooting still pending from an earlier ShootGunForSeconds.
		howLongToShootGun = 0;

		// For "CamelAce", isAce becomes true and planeName becomes "Camel", so every asset path
		// uses the base name. isAce is never cleared here, so it stays true on later calls.
		if(planeName.Contains("Ace")){
			isAce = true;
			planeName = planeName.Replace("Ace", string.Empty);
		}

		if(commonUsedAssetCache.GetCacheMaterial(planeName+"Material") != null){
			LOD0.GetComponent<Renderer>().material = commonUsedAssetCache.GetCacheMaterial(planeName+"Material");
		}else{
			LOD0.GetComponent<Renderer>().material = Resources.Load("3DGame/Materials/"+planeName+"Material") as Material;
		}


		if(commonUsedAssetCache.GetCacheFBXMesh(planeName+"_LOD0") != null){
			LOD0.GetComponent<MeshFilter>().mesh = commonUsedAssetCache.GetCacheFBXMesh(planeName+"_LOD0");
		}else{
			LOD0.GetComponent<MeshFilter>().mesh = Resources.Load("3DGame/Models/Planes/"+planeName+"/"+planeName+"_LOD0", typeof(Mesh)) as Mesh;
		}


		// For "Camel", the fallback path is "3DGame/Upgrade/Paint/CamelTextures/Camel_D1"; ace
		// planes use the "_D1Ace" texture instead.
		if(!isAce){
			if(commonUsedAssetCache.GetCacheTexture(planeName+"_D1") !=null){
				LOD0.GetComponent<Renderer>().material.mainTexture = commonUsedAssetCache.GetCacheTexture(planeName+"_D1");
			}else{
				LOD0.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("3DGame/Upgrade/Paint/"+planeName+"Textures/"+planeName+"_D1");
			}
		}else{
			if(commonUsedAssetCache.GetCacheTexture(planeName+"_D1Ace") !=null){
				LOD0.GetComponent<Renderer>().material.mainTexture = commonUsedAssetCache.GetCacheTexture(planeName+"_D1Ace");
			}else{
				LOD0.GetComponent<Renderer>().material.mainTexture = Resources.Load<Texture>("3DGame/Upgrade/Paint/"+planeName+"Textures/"+planeName+"_D1Ace");
			}

		}

		GameObject BoneGroup = Instantiate(Resources.Load("3DGame/Models/Planes/"+planeName+"/"+planeName+"_AIBones")) as GameObject;
		BoneGroup.transform.parent = transform.Find("Poly").transform;
		// This name is what the cleanup at the top of changePlaneModel searches for on the next
		// call.
		BoneGroup.name = "CutScenePlaneBones";
		BoneGroup.transform.localPosition = new Vector3(0,0,0);
		BoneGroup.transform.localEulerAngles = new Vector3(0,0,0);
		// The prefab's first child holds the bones and must contain "PropBone" and "PilotSeat";
		// "PropBone2" is optional.
		GameObject Bones = BoneGroup.transform.GetChild(0).gameObject;
		Bones.transform.localPosition = new Vector3(0,0,0);

		if(Bones.transform.Find("PropBone2") != null){
			GameObject Prop2 = Instantiate(Resources.Load("3DGame/Prop")) as GameObject;
			Prop2.transform.parent = Bones.transform.Find("PropBone2").transform;
			Prop2.transform.localPosition = new Vector3(0,0,0);
			Prop2.transform.localEulerAngles = new Vector3(0,270,0);
		}


		GameObject Prop = Instantiate(Resources.Load("3DGame/Prop")) as GameObject;
		Prop.transform.parent = Bones.transform.Find("PropBone").transform;
		Prop.transform.localPosition = new Vector3(0,0,0);
		Prop.transform.localEulerAngles = new Vector3(0,270,0);



		pilotModel.transform.parent = Bones.transform.Find("PilotSeat").transform;
		pilotModel.transform.localPosition = new Vector3(0,0,0);
		pilotModel.transform.localEulerAngles = new Vector3(0,0,0);

		// The engine clip comes only from the cache, with no Resources fallback.
		audioEngine.clip = commonUsedAssetCache.GetCacheSound("Engine"+planeName);
		audioEngine.enabled = false;
		audioEngine.enabled = true;
		audioEngine.volume = 1;

	}

	void setTypeOfPlane(string PlaneName){
		if(Application.isPlaying){
			planeName = PlaneName;
			changePlaneModel();
		}
	}

	void EngineFire(){
		if(Application.isPlaying){
			GameObject EngineFire = Instantiate( flamingEngine, transform.position, Quaternion.identity) as GameObject;
			// This name lets changePlaneModel find and remove the fire when the model changes.
			EngineFire.name = "CutScenePlaneEngineFire";
			EngineFire.transform.parent = transform.Find("Poly").transform;
		}
	}


	void SetAce(){
		isAce = true;
	}

	void ShootGunForSeconds(float HowLongToShootGun){
		if(Application.isPlaying){
			howLongToShootGun = HowLongToShootGun;
		}
	}

	void ShootGun(){
		fire.Play();

		bulletCount += 1;
		//put smoke out
		Vector3 spread = new Vector3(Random.Range(-noiseAmount, noiseAmount),Random.Range(-noiseAmount, noiseAmount),Random.Range(-noiseAmount, noiseAmount));

		// Every fourth shot (bullets 4, 8, 12…) also releases a tracer.
		if(bulletCount%4 == 0) {
			GameObject Smoke2 = smokeTracerPooler.GetPooledObject();
			Smoke2.transform.position = this.gameObject.transform.position;
			Smoke2.transform.rotation = this.transform.rotation * Quaternion.Euler(spread);
			Smoke2.SetActive(true);
		}

		GameObject Smoke = smokePlayerPooler.GetPooledObject();
		Smoke.transform.position = this.gameObject.transform.position;
		Smoke.transform.rotation = this.transform.rotation * Quaternion.Euler(spread);
		Smoke.SetActive(true);

		// Resetting here means shots are at least shootRate apart, with at most one per frame.
		shootTimer = 0f;
		
	}

	void Update(){
		//Up angle makes pitch go higher
		float xAngle = this.transform.localEulerAngles.x;
		if(xAngle>180){
			// Maps angles above 180 to negatives, so 350 becomes -10.
			xAngle -= 360;
		}

		xAngle/=100f;
		xAngle++;
		// Pitch is 1 + angle/100, clamped. For example, -10 gives 0.9 and 20 gives 1.2; the range
		// 0.7 to 1.5 covers -30 to 50 degrees.
		xAngle = Mathf.Clamp(xAngle, 0.7f, 1.5f);
		
		audioEngine.pitch = xAngle;
		
		if(howLongToShootGun>0){
			howLongToShootGun -=Time.deltaTime;
			shootTimer +=Time.deltaTime;
			if(shootTimer>shootRate){
				ShootGun();
			}
		}
	}
	public enum State{
		Camel,
		Bristol,
		Nieuport12,
		Snipe,
		Triplane,
		BE2C,
		Fokker,
		AEG,
		Albatros,
		Strutter
	}
}
