using UnityEngine;

/// <summary>
/// Temporary shake.
/// Perlin noise based shake to the gameplay
/// </summary>
public class TEMPShake : MonoBehaviour {

	public float shakePower;

	Vector3 startPosition;

	// Use this for initialization
	void Start () {
		startPosition = transform.position;
	}
	
	/// <summary>
	/// Shakes the camera by moving it slightly using perlinnoise
	/// </summary>
	void Update () {
		transform.position = startPosition + new Vector3(
			Mathf.PerlinNoise(Time.time * shakePower, 0), 
			Mathf.PerlinNoise(0,Time.time * shakePower), 
			Mathf.PerlinNoise(Time.time * shakePower,Time.time * shakePower));
	}
}
