/*
 * Deactivates its object on any frame when animator layer 0 is not in the "Animation_Explode"
 * state.
 */
using UnityEngine;

public class TurnOffMoneyAfterAnimation : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if(!GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Animation_Explode"))
        {
            gameObject.SetActive(false);
        }
	}
}
