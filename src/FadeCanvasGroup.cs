/*
 * Eases a CanvasGroup's alpha toward a target each frame and turns clicks off only while the
 * target is exactly zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeCanvasGroup : MonoBehaviour {

    public float targetFade;

    public CanvasGroup canvasGroup;
    
	// Use this for initialization
	void Start () {
        targetFade = canvasGroup.alpha;
    }
	
	// Update is called once per frame
	void Update () {

        // Covers 5% of the remaining gap per frame, so the fade slows as it nears the target.
        canvasGroup.alpha = Mathf.Lerp(canvasGroup.alpha, targetFade, 0.05f);

    }

    public void SetFadeOfCanvas(float TargetFade)
    {
        targetFade = TargetFade;
        if (targetFade == 0.0f)
        {
            canvasGroup.interactable = false;
            canvasGroup.blocksRaycasts = false;
        }
        else {
            canvasGroup.interactable = true;
            canvasGroup.blocksRaycasts = true;
        }
    }
}
