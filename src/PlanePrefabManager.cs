using UnityEngine;

public class PlanePrefabManager : MonoBehaviour {

	/// <summary>
	/// Used to find the content for current level
	/// </summary>
	public GameObject[] planeObjects;

	public int planeNum;

	void Start () {		        
	}
	
	/// <summary>
	/// Gets the new plane from the full list
	/// </summary>
	/// <returns>
	/// The new plane.
	/// </returns>
	public GameObject GetNewPlane()
	{
		if (planeNum + 1 < planeObjects.Length)
		{
			planeNum++;
			planeObjects[planeNum].SetActive (true);
			return planeObjects [planeNum];
		}
		return null;
	}
}
