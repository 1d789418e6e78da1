using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class FollowTargetTransform : MonoBehaviour
    {
        // The target object to follow
        public Transform target;

        // The offset from the object (constant throughout the game).
        public Vector3 offset = new Vector3( 0, 7.5f, 0f );

        void LateUpdate()
        {
            // Rotate Yaw so it matches the object.
            transform.rotation = target.rotation;

            // Move camera to set position on object.
            transform.position = target.position + offset;
        }
    }
}
