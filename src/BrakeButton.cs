/*
 * Turns a held on-screen button or the V key into BrakePlane messages, sent each frame to the
 * object named Player.
 */
using UnityEngine;

public class BrakeButton : MonoBehaviour
{
    private GameObject player;
    private bool buttonHeldDown = false;
    bool stopBrake = false;

    // Use this for initialization
    void Start()
    {
        RestartAfterPlayerSpawn(); 
    }
    void RestartAfterPlayerSpawn()
    {
        player = GameObject.Find("Player");
    }
    // Update is called once per frame
    void Update()
    {
        if (buttonHeldDown || Input.GetKey(KeyCode.V))
        {
            player.SendMessage("BrakePlane", true);
            stopBrake = true;
        }
        else
        {
            // stopBrake remembers that braking was active, so BrakePlane false is sent once on
            // release rather than on every idle frame.
            if (stopBrake)
            {
                player.SendMessage("BrakePlane", false);
            }
            stopBrake = false;
        }
    }

    public void ButtonDown() { buttonHeldDown = true; }
    public void ButtonUp() { buttonHeldDown = false; }
}
