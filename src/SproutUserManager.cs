using UnityEngine;

public class SproutUserManager : MonoBehaviour
{
	private SproutServerManager serverManager;
	
	// Use this for initialization
	void Start() { }

	// Update is called once per frame
	void Update() { }
}
