using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps track of whether the back seater is allowed.
/// </summary>
public class CantUsePlaneWarning : MonoBehaviour
{
    //posX of the store when it's out
    public float posXStoreOut;
    //posX of the store when it's hiding
    public float posXStoreIn;
    //the current position we want the store button to move to.
    public float posXStoreCurrent;
    /// <summary>
    /// Warning image shown when the plane can't be used.
    /// </summary>
    public Image mainImage;
    public Text mainText;
    /// <summary>
    /// Stores if the plane is allowed or not in the back seat.
    /// </summary>
    bool isPlaneAllowedBackSeat;
    // Use this for initialization
    void Start()
    {
        posXStoreOut = GetComponent<RectTransform>().anchoredPosition.x;
        posXStoreIn = 0;
        ToogleStoreState();
    }

    // Update is called once per frame
    void Update()
    {
        GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(GetComponent<RectTransform>().anchoredPosition, new Vector2(posXStoreCurrent, GetComponent<RectTransform>().anchoredPosition.y), 0.05f);
    }
    public bool isPlaneAllowed()
    {
        return isPlaneAllowedBackSeat;
    }
    public void ToogleStoreState()
    {
        if (posXStoreCurrent != posXStoreIn)
        {
            posXStoreCurrent = posXStoreIn;
        }
        else
        {
            posXStoreCurrent = posXStoreOut;
        }
    }
    public void SetIsThisPlaneAllowed(string planeName)
    {
        if (SecurePlayerPrefs.GetString(planeName + "BuyableInStore") != "Purchased")
        {
            mainImage.enabled = false;
            mainText.enabled = false;
            return;
        }
        int currentMissionNumber = GameObject.Find("AppManager").GetComponent<GameManager>().GetMission();
        if (currentMissionNumber == 11 || currentMissionNumber == 31)
        {
            if (planeName != "Bristol" && planeName != "Nieuport12")
            {
                isPlaneAllowedBackSeat = false;
                mainImage.enabled = true;
                mainText.enabled = true;
            }
            else
            {
                isPlaneAllowedBackSeat = true;
                mainImage.enabled = false;
                mainText.enabled = false;

            }
        }
        else
        {
            isPlaneAllowedBackSeat = true;
            mainImage.enabled = false;
            mainText.enabled = false;

        }
    }
}
