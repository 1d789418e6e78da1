using UnityEngine;
/// <summary>
/// Kill gameobject when a sound has finished playing
/// </summary>
public class RemoveSoundWhenFinished : MonoBehaviour {

	public AudioSource sound;

	void Start () {
	
	}

	/// <summary>
	/// Checks when the sound has stopped playing
	/// </summary>
	void Update () {

		if (sound.isPlaying == false) {

			Destroy (this.gameObject);
		}
	
	}
}
