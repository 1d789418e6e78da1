/*
 * Forwards every trigger contact to the parent's BombMovement, passing the object hit.
 */
using UnityEngine;

public class BombCollider : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        transform.parent.GetComponent<BombMovement>().bombHitObject(other.gameObject);
    }
}
