/*
 * Turns trigger contacts on a plane's mesh into messages and calls on its parent object, which
 * holds the PlaneMovement and the collision handlers.
 */
using UnityEngine;

public class PlaneMeshCollider : MonoBehaviour {


	// Use this for initialization
	void Start () {
	
	}

     void OnTriggerEnter(Collider other)
    {
         

        // Any collider not tagged "polyCollider" stops colliding with this one, but only while
        // both are enabled; terrain also passes this test and is still handled below.
        if (other.gameObject.tag != "polyCollider" && other.GetComponent<Collider>().enabled && GetComponent<Collider>().enabled)
        {
            Physics.IgnoreCollision(other.GetComponent<Collider>(), GetComponent<Collider>());
        }


        // A "polyCollider" with no parent is a detached body, so it kills this plane.
        if (other.tag == "polyCollider" && other.transform.parent == null)
        {
            gameObject.transform.parent.GetComponent<PlaneMovement>().KillPlane(true, gameObject.transform.parent.name);
        }

        else if (other.tag == "polyCollider"  )
        {
            // Player planes always qualify; AI planes qualify only against a non-AI, non-Building
            // parent.
            if ((transform.parent.tag.Contains("Player")   ||  (    ( ( transform.parent.tag.Contains("AI")) && (!(other.transform.parent.tag.Contains("AI"))))
              	   &&  	( transform.parent.tag.Contains("AI"))  &&  !other.transform.parent.tag.Contains("Building")))      )
            {
				// The other plane is told before this one.
				other.gameObject.transform.parent.SendMessage("PlaneCollidedWithOtherPlane");
				gameObject.transform.parent.SendMessage ("PlaneCollidedWithOtherPlane");
           }

        }

        if (other.tag == "terrain")
        {
            // A terrain object named "water" sends true, any other terrain sends false.
            if (other.name == "water")
            {
                gameObject.transform.parent.SendMessage("crashedOnGround", true);
            }
            else
            {
                gameObject.transform.parent.SendMessage("crashedOnGround", false);
            }

        }


    }
	
}
