/*
 * Controls a full-screen UI image that can snap to a colour or fade toward a goal colour. It also
 * enables or disables the parent's GraphicRaycaster to block touches.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenFader : MonoBehaviour
{
    public Color colorGoal;
    public bool fadeOutBlack;
    // Use this for initialization
    void Start()
    {
        transform.parent.gameObject.GetComponent<GraphicRaycaster>().enabled = false;
    }

    public void SnapColorTo(Color newColor)
    {
        GetComponent<Image>().color = newColor;
        fadeOutBlack = false;
    }
    public void SetFade(bool shouldFade, Color newColor)
    {
        colorGoal = newColor;
        fadeOutBlack = shouldFade;
    }
    public void SetScreenTouchBlocker(bool shouldBlockScreen)
    {
        transform.parent.gameObject.GetComponent<GraphicRaycaster>().enabled = shouldBlockScreen;
    }

    // Update is called once per frame
    void Update()
    {
        if (fadeOutBlack)
        {
            // Each frame closes 2% of the remaining gap, so the colour approaches colorGoal but
            // never exactly reaches it. SnapColorTo stops the fade.
            GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, colorGoal, 0.02f);

        }
    }
}
