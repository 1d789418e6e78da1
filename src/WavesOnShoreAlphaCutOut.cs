using UnityEngine;

/// <summary>
/// Waves on shore alpha cut out.
/// </summary>
public class WavesOnShoreAlphaCutOut : MonoBehaviour {

	/// <summary>
	/// The material used for the shore. Need it to access the shader
	/// </summary>
	private Material shoreMaterial;

	/// <summary>
	/// The speed of waves in and out
	/// </summary>
	public float speedOfWaves = 0.3f;

	// Use this for initialization
	void Start () {

		shoreMaterial = this.gameObject.GetComponent<Renderer> ().material;
	}
	
	/// <summary>
	/// Sets the transparency level of the cutout for the shader using a ping pong function
	/// </summary>
	void FixedUpdate () {

		shoreMaterial.SetFloat("_Cutoff", Mathf.PingPong (Time.time * speedOfWaves, 0.4f) + 0.3f); 
	}
}
