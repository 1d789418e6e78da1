using UnityEngine;

public class SeedStoreRemoteToggle : MonoBehaviour 
{
	SeedStore store;
	// Use this for initialization
	void Start () 
	{
		store = Object.FindObjectOfType<SeedStore>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	public void ShowStore()
	{
		if(store == null)
			store = Object.FindObjectOfType<SeedStore>();
		store.ShowStore();
	}

	public void HideStore()
	{
		store.HideStore();
	}
}
