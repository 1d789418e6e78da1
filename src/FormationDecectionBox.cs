/*
 * Pays the player for flying in formation inside a trigger box on another plane. While the player
 * is inside, a timer advances by deltaTime times the carrier plane's normalised speed. Each time
 * the timer passes 2.5 it pays 2 mission money and adds to scoreCount. The tinted model lerps
 * toward white inside the box and toward red outside it.
 */
using UnityEngine;

public class FormationDecectionBox : MonoBehaviour {

    GameObject player;
    bool isInBox;
    public GameObject polyToChangeColor;
    public GameObject planeToChangeColor;
    GameObject GUI3D;
    bool pause = false;
    public Color targetColor;
    public Color currentColor;
    public int scoreCount;
    public float scoreCountFloat;
    public int scoreCountTotal;
    float transparencyAmount;
    AppManagerGame appManager;

    float shouldGiveMoneyTimer;
    float whenToGiveOutMoney;
    int amountOfMoneyToGiveOut;
    PlaneMovement planeWithFormationBox;

    bool missionOver;

	// Use this for initialization
	void Start () {
        scoreCountTotal = 15;
        whenToGiveOutMoney = 2.5f;
        amountOfMoneyToGiveOut = 2;
        player = GameObject.Find("Player");
        transparencyAmount = 1.0f;
        appManager = GameObject.Find("AppManager").GetComponent<AppManagerGame>();
        planeWithFormationBox = transform.parent.GetComponent<PlaneMovement>();
	}
	
    

	// Update is called once per frame
	void Update () {
        if(!pause)
        {
            // The model to tint is found lazily from planeToChangeColor's playerMainModel, and its
            // skinned mesh colour becomes the starting currentColor.
            if (polyToChangeColor == null && planeToChangeColor != null)
            {
                polyToChangeColor = planeToChangeColor.GetComponent<PlaneMovement>().playerMainModel;
                currentColor = polyToChangeColor.GetComponent<SkinnedMeshRenderer>().material.color;
            }

            float planeSpeed = planeWithFormationBox.speedOfPlane;
            // Example: speed 20 divided by an upgrade value of 10 gives 2, so the timer reaches
            // 2.5 after 1.25 seconds in the box.
            planeSpeed /= appManager.GetComponent<StoreUpgradeValues>().engineUpgrades[19];
            if (isInBox == false)
            {
                targetColor = new Color(1, 0, 0);
                shouldGiveMoneyTimer = 0;
            }
            else
            {
                targetColor = new Color(1, 1, 1);
                shouldGiveMoneyTimer += Time.deltaTime * planeSpeed;

                if(shouldGiveMoneyTimer > whenToGiveOutMoney)
                {
                    GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().AddMissionMoney(amountOfMoneyToGiveOut);
                    shouldGiveMoneyTimer = 0;
                    scoreCount++;
                }
            }

            // After MissionOver the timer is zeroed every frame, so a payout happens only if one
            // frame's increment alone exceeds the threshold. The tint also returns to white.
            if(missionOver == true)
            { shouldGiveMoneyTimer = 0; targetColor = new Color(1, 1, 1); }

            currentColor = Color.Lerp(currentColor, targetColor, 0.1f);

            if (polyToChangeColor != null)
            { polyToChangeColor.GetComponent<Renderer>().material.color = currentColor; }
        }



	}

    

    void OnTriggerStay(Collider other)
    {
        // Only colliders whose grandparent is tagged planePlayer count. The null checks avoid
        // reading a missing parent or grandparent.
        if (other.gameObject.transform.parent != null && other.gameObject.transform.parent.parent != null && other.gameObject.transform.parent.parent.gameObject.tag == "planePlayer")
        {
            isInBox = true;
        }
    }
    /// <summary>
    /// Any collider that leaves clears the flag. OnTriggerStay sets it again on the next physics
    /// step if the player is still inside.
    /// </summary>
    void OnTriggerExit()
    {
        isInBox = false;
    }
    public void MissionOver()
    {
        missionOver = true;
    }
    void isPaused(bool paused)
    {
        pause = paused;
    }
}
