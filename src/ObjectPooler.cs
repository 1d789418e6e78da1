/*
 * Fills a list with copies of one prefab, parented under this object at start, then gives callers
 * the first copy that is inactive in the hierarchy. The static current field is set in Awake so
 * other scripts can reach this pool. When every copy is active, the list grows by one if allowed;
 * otherwise callers get null.
 */
using UnityEngine;
using System.Collections.Generic; //This is required to use lists

public class ObjectPooler : MonoBehaviour 
{
	public static ObjectPooler current;

	public GameObject pooledObject;
	public int pooledAmount = 200;
	
	public bool canGrowObjectAmount = true;
	
	//This list tells the code which pooled objects are available or unavailable
	public List<GameObject> pooledObjects;
	
	void Awake() 
	{
		current = this;
	}
	
	// Use this for initialization
	void Start () 
	{
		//Instantiate our list
		pooledObjects = new List<GameObject>();
		
		//go through our for loop and instantiate all of the objects we specified
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject obj = (GameObject)Instantiate(pooledObject);
			
			obj.transform.parent = gameObject.transform; //This is just to help me keep things organized in the editor view
			
			//I do not deactived the first few pooled objects
			if (i > 10)
			{
				obj.SetActive(false); //.SetActive = false means we 'deactive' the object which make it not run our code and it becomes invisible.
			}
			else
			{
				
				obj.transform.position = new Vector3(0.0f, -100.0f, 0.0f); //Change the default position here
				
			}
			
			
			pooledObjects.Add(obj);
		}
	}
	
	//This method returns a de-activated object from the list that can be respawned when needed.
	public GameObject GetPooledObject()
	{
		//Go through the list of pooled objects
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			//If we find an object which is not active in the scene, then we return it because it is available
			if (!pooledObjects[i].activeInHierarchy)
			{
				// The copy comes back still inactive; the caller must call SetActive(true), or the
				// next call hands out this same copy again.
				return pooledObjects[i]; //This returns that bullet as available to re-spawn for anyone who calls this method.
			}
		}
		
		//If canGrowObjectAmount is true and we run out of bullets, a new one is instantiated to act as a bullet.
		if (canGrowObjectAmount)
		{
			GameObject obj = (GameObject)Instantiate (pooledObject);
			
			obj.transform.parent = gameObject.transform; //This is just to help me keep things organized in the editor view
			
			// Adding the copy to the list keeps the larger pool for later calls, so it never
			// shrinks.
			pooledObjects.Add(obj);
			return obj;
		}
		
		//If we found no inactive objects and canGrowObjectAmount is false, we are out of available objects to spawn / respawn, so null is returned
		return null;
	}
}
