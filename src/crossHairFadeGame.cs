/*
 * Controls a crosshair sprite's visibility and image. Start loads the sprite picked by
 * AppManagerGame's crossHairNum and makes the object transparent. Each frame the color eases
 * toward white while both fade flags are on and toward clear otherwise. A dontShoot image swap
 * lasts until its timer runs out.
 */
using UnityEngine;

public class crossHairFadeGame : MonoBehaviour {
    bool fade;
    GameObject tempChross ;
    bool fadeTemp;
    public Sprite dontShoot;
    Sprite currentChrossHair;
    float dontShootTimer;

	// Use this for initialization
	void Start () {

        currentChrossHair = Resources.Load<Sprite>("3DGame/Upgrade/Crosshair/crosshair" +GameObject.Find("AppManager").GetComponent<AppManagerGame>().crossHairNum);
        // Crosshairs whose name contains Bomb start hidden; the others start fading in.
        if (gameObject.name.Contains("Bomb")) {
            fade = false;
        } else {

            fade = true;
        }
        fadeTemp = true;
        gameObject.GetComponent<Renderer>().material.color = Color.clear;
        tempChross = GameObject.Find("ChrosshairSpriteGUI");
        
	}
	
	// Update is called once per frame
	void Update () {
        if (fade && fadeTemp)
        {
            // Each frame closes 5% of the color gap, so speed follows frame rate. From clear, 60
            // frames reach about 95% alpha (1-0.95^60).
            gameObject.GetComponent<Renderer>().material.color = Color.Lerp(gameObject.GetComponent<Renderer>().material.color, new Color(1, 1, 1, 1), 0.05f);

        } else {
            gameObject.GetComponent<Renderer>().material.color = Color.Lerp(gameObject.GetComponent<Renderer>().material.color, Color.clear, 0.05f);
        }

        if (dontShootTimer > 0)
        {
            dontShootTimer -= Time.deltaTime;
        }
        else {

            // Once the timer runs out, the regular sprite is reassigned every frame, which undoes
            // a dontShoot swap.
            gameObject.GetComponent<SpriteRenderer>().sprite = currentChrossHair;
        }
	

	}
    void setFade(bool Fade) {
        fade = Fade;
    }
    /// <summary>
    /// Visibility needs both fade and fadeTemp, so this hides the crosshair without losing the fade
    /// setting.
    /// </summary>
    public void setFadeTemp(bool FadeTemp) {
        fadeTemp = FadeTemp;
    }
    /// <summary>
    /// Shows the dontShoot sprite for one second; another call restarts the full second.
    /// </summary>
    void dontShootAlly() {

        gameObject.GetComponent<SpriteRenderer>().sprite = dontShoot;
        dontShootTimer = 1;
    }
    
}
