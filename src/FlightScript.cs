using UnityEngine;

public class FlightScript : MonoBehaviour
{
	//Variables
	//Public
	
    public float AmbientSpeed = 100;
    //Forward Speed
	public  float RotationSpeed = 100;
	
    
    // Use this for initialization
    void Start () 
	{	}
  
    
    // Update is called once per frame
    void FixedUpdate () 
	{	
		UpdateFunction();

	}

    void UpdateFunction()
    {	
		Quaternion QuaternionTemp = Quaternion.identity;
		
		float roll =  0.0f;
		//Roll State
		float pitch = 0.0f;
		//Pitch State
		float yaw = 0.0f;
		
		roll =  Input.GetAxis("Horizontal") * (Time.fixedDeltaTime * RotationSpeed);	
		pitch = Input.GetAxis("Vertical") * (Time.fixedDeltaTime * RotationSpeed);
		yaw = Input.GetAxis("Roll") * (Time.fixedDeltaTime * RotationSpeed);
		

		QuaternionTemp.eulerAngles = new Vector3(-pitch, yaw, -roll);
				
		GetComponent<Rigidbody>().rotation *= QuaternionTemp;
		
		//Global to Local Rotation
		Vector3 forwardVelocity = Vector3.forward;
		forwardVelocity = GetComponent<Rigidbody>().rotation * forwardVelocity;
		
		GetComponent<Rigidbody>().velocity = forwardVelocity * AmbientSpeed;
	}
}
