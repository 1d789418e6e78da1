/*
 * Each frame while not paused, casts a ray straight down from the object for up to 20 units; the
 * private isPaused setter switches that check on and off.
 * Once given a mission number it drives along "Mission{N}GroundWaypoint{i}", reporting checkpoints
 * and sending "GroundEnemyFinishPath" to "AppManager" at the end.
 */
using UnityEngine;

public class GroundEnemies : MonoBehaviour {

    public CharacterController controller;
    public Transform goal;
    private bool pause;
    private float speed = 0.5f;
    private string missionNum;
    private int currentWayPoint;
    private bool slowDownToStop;
    private bool finishedPath;


    // Use this for initialization
    void Start () {
	
	}
    
	
	// Update is called once per frame
	void Update () {
        if (pause == false){
            StayOnGround();
            FollowPath();
        }
	}

    void FollowPath()
    {
        if (missionNum == null || finishedPath)
            return;
        if (slowDownToStop)
        {
            speed = Mathf.Lerp(speed, 0, Time.deltaTime);
        }
        else
        {
            GameObject wayPoint = GameObject.Find("Mission" + missionNum + "GroundWaypoint" + currentWayPoint);
            if (wayPoint == null)
            {
                finishedPath = true;
                GameObject.Find("AppManager").SendMessage("GroundEnemyFinishPath");
                return;
            }
            goal = wayPoint.transform;
            Vector3 target = new Vector3(goal.position.x, transform.position.y, goal.position.z);
            if (Vector3.Distance(transform.position, target) < 5)
            {
                GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().SetOnPathCheckPointNum(currentWayPoint);
                currentWayPoint++;
                return;
            }
            transform.LookAt(target);
        }
        transform.position += transform.forward * speed * Time.timeScale;
    }

    void SetMissionNum(string MissionNum)
    {
        missionNum = MissionNum;
    }

    void SetCurrentWayPoint(int WayPoint)
    {
        currentWayPoint = WayPoint;
    }

    // A killed vehicle veers off the road and rolls to a stop.
    void CrashOffRoad()
    {
        transform.Rotate(0, 30, 0);
        slowDownToStop = true;
    }

    void SetSlowDownToStop()
    {
        slowDownToStop = true;
    }

    void StayOnGround()
    {
        RaycastHit vhit;

        if (Physics.Raycast(transform.position, -Vector3.up, out vhit, 20))
        {

        }

    }

    private void isPaused(bool paused)
    {
        pause = paused;
    }
}
