/*
 * Orbits this object around target at a set distance while the mouse button is held, one touch is
 * down, or deadCam is set. Yaw x and pitch y grow from mouse axes on desktop and editor platforms,
 * or from the first touch's delta elsewhere, measured against an offset taken when the drag
 * starts. Each physics step eases position and rotation toward that orbit point. Letting go resets
 * the angles and re-arms the start-of-drag capture.
 */
using UnityEngine;

public class RotateObjectWithTouch : MonoBehaviour
{

    public Transform target;
    public float distance = 140f;
    private float xSpeed = 250.0f;
    private float ySpeed = 120.0f;
    bool setScale;
    float orgScale;
    float yMinLimit;
    float yMaxLimit;
    public float offsetX;
    public float offsetY;
    bool setOffset;
    public float x = 0.0f;
    public float y = 0.0f;
    Component cameraLookAtScript;
    Component cameraFollowScript;
    GameObject spriteGunTarget;
    bool sentMessageToGunTarget;
    GameObject blackFade;
    public bool deadCam;
   
    // Use this for initialization
    void Start()
    {
        yMinLimit = -80;
        yMaxLimit = 80;
        var angles = transform.eulerAngles;
        x = angles.y;
        y = angles.x;
        distance = 140;
        blackFade = GameObject.Find("BlackFade");
    }

    void FixedUpdate()
    {
        // && binds tighter than ||, so the test reads (target and mouse held) or one touch or
        // deadCam.
        if (target && Input.GetMouseButton(0) || (Input.touchCount == 1 || deadCam))
        {


            if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsEditor
                || Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.LinuxPlayer)
            {

                // On the first step of a drag, starts from the current Euler angles so the orbit
                // continues from the present facing instead of jumping.
                if (!setOffset)
                {
                    x = transform.eulerAngles.y;
                    y = transform.eulerAngles.x;
                    setOffset = true;
                    sentMessageToGunTarget = true;
                }
                if (!deadCam)
                {
                    // The scale is xSpeed*0.01 = 2.5 degrees per axis unit for yaw and 1.2 for
                    // pitch. For example, Mouse X of 2 with offsetX 0 adds 5 degrees. Vertical
                    // movement is subtracted, so pitch runs opposite to the axis.
                    x += ((Input.GetAxis("Mouse X")) - offsetX) * xSpeed * 0.01f;
                    y -= ((Input.GetAxis("Mouse Y")) - offsetY) * ySpeed * 0.01f;
                }
            }
            else {


                if (!setOffset)
                {
                    x = transform.eulerAngles.y;
                    y = transform.eulerAngles.x;
                    if (Input.touchCount > 0)
                    {
                        // The first touch's delta at drag start becomes the baseline that later
                        // deltas are measured against.
                        offsetX = Input.GetTouch(0).deltaPosition.x;
                        offsetY = Input.GetTouch(0).deltaPosition.y;
                    }
                    setOffset = true;
                    sentMessageToGunTarget = true;


                }
                // deadCam freezes the angles but still runs the positioning below.
                if (!deadCam)
                {
                    x += ((Input.GetTouch(0).deltaPosition.x) - offsetX) * xSpeed * 0.01f;
                    y -= ((Input.GetTouch(0).deltaPosition.y) - offsetY) * ySpeed * 0.01f;
                }
             }
            
            
            Quaternion rotation = Quaternion.Euler(y, x, 0);


            // Places the object distance units behind target along the rotation. With x=y=0 and
            // distance 140, that is target.position + (0,0,-140).
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            // A factor of 8*deltaTime covers a fraction of the remaining gap each step. At a 0.02
            // s fixed step that is 0.16, so motion is smoothed rather than snapped.
            transform.rotation = Quaternion.Lerp(transform.rotation, rotation, 8f * Time.deltaTime);
            transform.position = Vector3.Lerp(transform.position, position, 8f * Time.deltaTime);
        }
        else
        {
            // Zeroing the angles and clearing setOffset makes the next drag capture fresh angles
            // and baseline.
            setOffset = false;
            x = 0;
            y = 0;
        }

    }

    /// <summary>
    /// Wraps the angle by one turn if it lies outside ±360, then clamps it. For example, -400
    /// becomes -40, which stays inside -80..80.
    /// </summary>
    private static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
