/*
 * Copies the scene's custom reflection cubemap into this renderer's water material once, at start.
 */
using UnityEngine;

public class WaterStandartMovement : MonoBehaviour {

	private Material waterMaterial;

	public Material standardWater;

	public Material diffuseWater;

	public Material easyWater;

	public GameObject cameraCutscene;

	public GameObject cameraGameplay;

	public Cubemap cubeMapDay;

	public Cubemap cubeMapNight;

	void Start () {

		// Reading material makes a per-renderer copy, so the shared material asset stays
		// unchanged.
		GetComponent<Renderer>().material.SetTexture ("_Reflection",RenderSettings.customReflection);
	}
}
