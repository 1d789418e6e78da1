/*
 * Reacts to incoming notification data by switching which UI canvas is shown.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitOneSignal : MonoBehaviour {

	// Use this for initialization
	void Start () {
    }
    private static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
        // Only notifications whose extra data has a simpleMissions key act: they hide Canvas and
        // show the first child of CanvasDemo.
        if (additionalData != null && additionalData.ContainsKey("simpleMissions")) {

            GameObject.Find("Canvas").gameObject.SetActive(false);
            
            GameObject.Find("CanvasDemo").gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
