using UnityEngine;

/// <summary>
/// Temporary shake.
/// Perlin noise based shake to the gameplay
/// </summary>
public class TEMPShake : MonoBehaviour {

	public float shakePower;

	// Use this for initialization
	void Start () {
	
	}
	
	/// <summary>
	/// Shakes the camera by moving it slightly using perlinnoise
	/// </summary>
	void Update () {
		transform.position = new Vector3(
			Mathf.PerlinNoise(Time.time * shakePower, 0), 
			Mathf.PerlinNoise(0,Time.time * shakePower), 
			Mathf.PerlinNoise(Time.time * shakePower,Time.time * shakePower));
	}
}
