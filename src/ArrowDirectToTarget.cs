/*
 * Points an indicator arrow at a target, or at the mission origin while out of bounds, and fades
 * or shows its child model. Update steers unless paused, then swaps in a new special target from
 * the plane manager when the current one is no longer alive or is an invincible enemy building,
 * and finally toggles the child's renderer. Start must run first, since it caches the child model,
 * plane manager and player that the other methods use.
 */
using UnityEngine;

public class ArrowDirectToTarget : MonoBehaviour 
{
    public GameObject target;
    public GameObject player;
    private float distance;
    public bool outOfBounds;
    public float alpha;
    private bool pause;
    private GameObject childModel;
    private bool TurnOffForCutSceneArrow;
    private PlaneManager planeManager;
    public bool doNotFadeOutArrow;
	float damping = 6.0f;
	void Start ()
	{
        childModel = gameObject.transform.GetChild(0).gameObject;
        planeManager = GameObject.Find("PlaneManager").GetComponent<PlaneManager>();
        player = GameObject.Find("Player");
    }
	void Update ()
	{
        if(!pause)
        {
            if (!outOfBounds)
            {
                PointToPillar();
            }
            else
            {
                PointToCenter();
            }
        }
        // This check runs even while paused; a replacement is only taken when the manager still
        // has special planes, otherwise the old target stays.
        if (!planeManager.isThisPlaneStillAlive(true, target) || (target.GetComponent<EnemyBuilding>() != null && target.GetComponent<EnemyBuilding>().isInvincible))
        {
            if(planeManager.AreThereAnySpeicalPlanesLeft())
            {
                target = planeManager.GetNewSpecial();
            }
        }
        if (target != null || outOfBounds)
        {
            // Passing true to TurnOffForCutScene sets this flag and hides the arrow.
            if (!TurnOffForCutSceneArrow)
            {
                childModel.GetComponent<Renderer>().enabled = true;                
            }
            else
            {
                childModel.GetComponent<Renderer>().enabled = false;
            }
        }
        else
        {
            childModel.GetComponent<Renderer>().enabled = false;
        }
    }
    public void TurnOffForCutScene(bool ShowArrow)
    {
        TurnOffForCutSceneArrow = ShowArrow;
    }
    public void SetNewTarget(GameObject newTarget)
    {
        if(planeManager.isThisPlaneStillAliveAllyOrEnemy(true,newTarget))
        {
            target = newTarget;
        }
    }
    public void PointToPillar()
    {
        if (target != null)
        {
            Vector3 targetPosition = new Vector3(target.transform.position.x, target.transform.position.y, target.transform.position.z);
            Quaternion targetRotation = Quaternion.LookRotation(targetPosition - transform.position);
            // Turns part of the way each frame: at 60 fps the factor is 6 × 1/60 = 0.1, so about a
            // tenth of the remaining angle.
            transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * damping);
            if (player != null)
            {
                if (doNotFadeOutArrow == false)
                {
                    // Both forwards are unit length, so a difference under 0.7 means they are
                    // within about 41 degrees; the arrow fades because it already points roughly
                    // where the player faces.
                    if ((transform.forward - player.transform.forward).magnitude < 0.7f)
                    {
                        // Each frame moves alpha 5% of the remaining gap, so fade speed depends on
                        // frame rate; from 0 toward 0.8 the first step gives 0.04.
                        alpha = Mathf.Lerp(alpha, 0, 0.05f);
                    }
                    else
                    {
                        alpha = Mathf.Lerp(alpha, 0.8f, 0.05f);
                    }
                }
                else
                {
                    alpha = Mathf.Lerp(alpha, 0.8f, 0.05f);
                }
            }
            else
            {
                alpha = Mathf.Lerp(alpha, 0, 0.05f);
            }
            distance = Vector3.Distance(targetPosition, transform.position);

            childModel.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
            childModel.transform.localScale = new Vector3(1, 1, 1);
        }
    }
    public void PointToCenter()
    {
        Vector3 center = planeManager.orgOfMission;
        Quaternion targetRotation = Quaternion.LookRotation(center - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * damping);       

        alpha = Mathf.Lerp(alpha, 1f, 0.05f);
        childModel.GetComponent<Renderer>().material.color = new Color(1, 0, 0, alpha);
        // PingPong keeps the target scale between 1 and 2, making the red arrow pulse while out of
        // bounds.
        float newScale = Mathf.PingPong(Time.time, 1.0f) + 1;
        childModel.transform.localScale = Vector3.Lerp(childModel.transform.localScale, new Vector3(newScale, newScale, newScale), 0.05f);
    }
    public void setOutOfBounds(bool OutOfBounds)
    {
        outOfBounds = OutOfBounds;
    }
    public void isPaused(bool paused)
    {
        pause = paused;
    }
}
