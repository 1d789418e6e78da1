/*
 * Animates a UI image that fades, moves down two units and stretches vertically each frame, then
 * destroys itself once it is nearly transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class DanageIndicatorOil : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Lerping 5% toward transparent white each frame scales alpha by 0.95 per frame, so from 1
        // it drops below 0.01 after about 90 frames.
        GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, new Color(1f, 1f, 1f, 0f), 0.05f);
        gameObject.transform.Translate(0, -2f, 0);
        gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x, gameObject.transform.localScale.y + 0.01f, gameObject.transform.localScale.z);
        if (GetComponent<Image>().color.a < 0.01f)
        {
            Destroy(gameObject);
        }
    }
    void ShowIndicator()
    {

    }
}
