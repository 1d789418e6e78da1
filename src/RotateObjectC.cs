using UnityEngine;

public class RotateObjectC : MonoBehaviour {

	public Vector3 axis;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(axis * Time.deltaTime);//make this plax on point
	}

	/// <summary>
	/// Sets the axis.
	/// </summary>
	/// <param name="Axis">Axis.</param>
	public void SetAxis(Vector3 Axis)
	{
		axis = Axis;
	}
}
