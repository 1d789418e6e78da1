using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Used for the stars on the menu as well as the books flipping around to the player. 
/// </summary>
public class SimpleLookAt : MonoBehaviour {

	/// <summary>
	/// Scale amount, might not be used
	/// </summary>
	public float scaleAmountMax = .73f;
	public float orgScaleAmount = 0;
	
	public GameObject currentTarget;
	
	/// <summary>
	/// Pulse for the stars on the map
	/// </summary>
	public bool palseSize = false;
	
	// Use this for initialization
	void Awake () {
		
		currentTarget = GameObject.Find("Main Camera");

		orgScaleAmount = transform.localScale.x;
	}
		
	// Update is called once per frame
	void Update () {
		
		transform.LookAt(currentTarget.transform);
		
		//check to see if scale comment is true 
		if (!palseSize) {
			
			float distance = Vector3.Distance(gameObject.transform.position, currentTarget.transform.position);
			
			distance /= 300f;//make this 125 for 10x
			
			distance = Mathf.Clamp(distance, orgScaleAmount, scaleAmountMax);
			
			
			transform.localScale = new Vector3(distance, distance, distance);
			
		} 

		else {
			float newScaleValue = Mathf.PingPong(Time.time, 1) + 1;
			transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(orgScaleAmount * newScaleValue, orgScaleAmount * newScaleValue, orgScaleAmount * newScaleValue), .05f);
		}
		
	}
}
