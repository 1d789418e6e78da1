/*
 * After BurnObject is called, raises the renderer material's "_Cutoff" value each frame by
 * burnRate per second until it passes burnGoal.
 */
using UnityEngine;

public class CutSceneZepBurn : MonoBehaviour {
	public bool shouldBurnInCutScene;
	float burnAmount;
	public float burnGoal;
	public float burnRate;
	// Use this for initialization
	void Start () {

	}
	// Update is called once per frame
	void Update () {
		if(shouldBurnInCutScene){
			// Reading Renderer.material gives this renderer its own material instance, so other
			// objects sharing the material are not affected.
			this.gameObject.GetComponent<Renderer>().material.SetFloat("_Cutoff", burnAmount);
			// The check happens before adding, so the final value can overshoot burnGoal by up to
			// one frame's step.
			if(burnAmount<=burnGoal){
				burnAmount+= burnRate* Time.deltaTime;
			}
		}
	}
	void BurnObject(){
		if(Application.isPlaying){
			shouldBurnInCutScene = true;
		}
	}
}
