/*
 * Empty component: its Start does nothing, so it adds no behaviour.
 */
using UnityEngine;

public class DragTargetsBehindPlane : MonoBehaviour 
{

	void Start()
	{

	}

}
