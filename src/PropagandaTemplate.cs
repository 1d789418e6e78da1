/*
 * Holds one poster template's label, its image and its French and English variants, which
 * PropagandaManager shows, hides and writes text into.
 */
using UnityEngine;
using UnityEngine.UI;

public class PropagandaTemplate : MonoBehaviour 
{
	public Text label;
	public RectTransform imageTransform;
	public GameObject french;
	public GameObject english;
	// Use this for initialization
	void Start () 
	{
		RectTransform rectTrans = GetComponent<RectTransform>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
