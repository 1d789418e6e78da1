/*
 * Returns the player to the menu through the AppManager's GameManager, from Escape or a call to
 * buttonPressed, reporting an analytics event first.
 */
using UnityEngine;

public class BackButton : MonoBehaviour
{
    GameObject gameManager;
    void Start()
    {
        gameManager = GameObject.Find("AppManager");
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape does nothing while the CanvasTempUpgrades canvas is enabled.
            if (!GameObject.Find("CanvasTempUpgrades").GetComponent<Canvas>().enabled)
            {
                buttonPressed();
            }
        }
    }
    public void buttonPressed()
    {
        SeedAnalytics.GetInstance().ReportEvent("return_to_book_click");
        gameManager.GetComponent<GameManager>().GoBackToMenu();
    }
}
