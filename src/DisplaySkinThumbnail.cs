/*
 * Drives one skin thumbnail: it takes a skin number from its parent's name, loads that skin's
 * sprite for the current plane, and slides by lerping toward goalPosition. Tapping it calls
 * TrySkinColor on the buy button's UpgradeVisualButton when the item is not owned and slides the
 * thumbnail out. When the item is owned, it calls BuySkinColor instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplaySkinThumbnail : MonoBehaviour
{
    private string skinNum;
    public GameObject orgParentOfObject;
    public GameObject buyButton;
    public Sprite[] arrayOfSprites = new Sprite[10];
    public float startPosition;
    public float outPosition;

    public float goalPosition;

    public Text previewing;
    public Image ownSkinCheckMark;

    // Use this for initialization
    void Start()
    {
        startPosition = 17;
        outPosition = -114;
        skinNum = orgParentOfObject.name;

        // Keeps everything after the first 20 characters of the parent's name, so a 22-character
        // name leaves its last two characters. The result is later passed to int.Parse, so it must
        // be digits.
        skinNum = skinNum.Substring(20, skinNum.Length - 20);

        ChangePlaneUpgradeButtons();
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling the 0.10 factor by deltaTime×50 makes it exactly 0.10 at 50 frames per second,
        // which keeps the slide speed similar across frame rates.
        gameObject.GetComponent<RectTransform>().anchoredPosition = Vector2.Lerp(gameObject.GetComponent<RectTransform>().anchoredPosition, new Vector2(goalPosition, gameObject.GetComponent<RectTransform>().anchoredPosition.y), (0.10f) * (Time.deltaTime * 50.0f));
    }
    public void ChangePlaneUpgradeButtons()
    {
        string currentPlane = GameObject.Find("AppManager").GetComponent<AppManagerGame>().currentPlane;
        GetComponent<Image>().enabled = true;
        goalPosition = startPosition;
        // If no thumbnail exists for this plane and skin, the parent is deactivated, hiding the
        // whole entry.
        if (Resources.Load<Sprite>("3DGame/Upgrade/Paint/PaintThumbnails/" + currentPlane + "/" + currentPlane + skinNum) == null)
        {

            transform.parent.gameObject.SetActive(false);
        }
        else
        {
            GetComponent<Image>().sprite = Resources.Load<Sprite>("3DGame/Upgrade/Paint/PaintThumbnails/" + GameObject.Find("AppManager").GetComponent<AppManagerGame>().currentPlane + "/" + GameObject.Find("AppManager").GetComponent<AppManagerGame>().currentPlane + skinNum);
        }
        previewing.gameObject.SetActive(false);
        ownSkinCheckMark.enabled = buyButton.GetComponent<UpgradeVisualButton>().DoesTheUserOwnThisItem();
    }
    public void TrySkinFromButton()
    {
        if (buyButton.GetComponent<UpgradeVisualButton>().DoesTheUserOwnThisItem() == false)
        {
            buyButton.GetComponent<UpgradeVisualButton>().TrySkinColor(int.Parse(skinNum));
            // Moving to outPosition (-114) slides the thumbnail away while the previewing label is
            // shown.
            goalPosition = outPosition;
            previewing.gameObject.SetActive(true);
        }
        else
        {
            buyButton.GetComponent<UpgradeVisualButton>().BuySkinColor(int.Parse(skinNum));

        }
    }
}
