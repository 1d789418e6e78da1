/*
 * Records whether a back button is held: ButtonDown and ButtonUp set a flag that
 * getBackButtonClearState returns.
 */
using UnityEngine;

public class BackButtonClear : MonoBehaviour
{

    private bool buttonHeldDown = false;

    // Use this for initialization
    void Start()
    {
    }

    public void ButtonDown() { buttonHeldDown = true; }
    public void ButtonUp() { buttonHeldDown = false; }
    public bool getBackButtonClearState() { return buttonHeldDown; }
}
