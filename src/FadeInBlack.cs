/*
 * Fades an Image from its current color toward clear, then destroys the parent object; DontFade
 * stops the fade where it is.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeInBlack : MonoBehaviour {
    public bool fadeInBlack = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (fadeInBlack)
        {
            // Covers 2% of the remaining gap each frame, so the fade speed depends on frame rate.
            GetComponent<Image>().color = Color.Lerp(GetComponent<Image>().color, Color.clear, .02f);

            if (GetComponent<Image>().color.a < 0.01f)
            {
                Destroy(transform.parent.gameObject);
            }
        }
	}

    private void DontFade()
    {
        fadeInBlack = false;
    }

}
