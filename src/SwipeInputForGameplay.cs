using System;
using UnityEngine;

/// <summary>
/// Swipe input for gameplay.
/// </summary>
public class SwipeInputForGameplay : MonoBehaviour {

	/// <summary>
	/// Location of human and mouse input
	/// </summary>
	private Vector3 touchPos;
	
	/// <summary>
	/// Initial tap on the phone
	/// </summary>
	private Vector3 startPos;

	/// <summary>
	/// Local boollean to check if started the recond for swipes
	/// </summary>
	private bool startRecord;
	
	/// <summary>
	/// Swipe raw data holder
	/// </summary>
	private Vector3 swipeData;

	/// <summary>
	/// The swipe direction.
	/// </summary>
	private string swipeDirection;

	/// <summary>
	/// Determines the distance to swipe in pixels for the flip to happen
	/// </summary>
	private Vector2 detectionDistance;

	/// <summary>
	/// The player plane object so we have to send messages to it
	/// </summary>
	private GameObject plane;

	/// <summary>
	/// temp boolean for testing in editor
	/// </summary>
	private Boolean temp = false;
	
	/// <summary>
	/// Percents the of native resolution.
	/// </summary>
	private float percentOfNativeResolution;

	/// <summary>
	/// At start look for the player and set the plane as a variable. 
	/// </summary>
	void Start () {
		detectionDistance.x = 300;
		detectionDistance.y = 300;

		plane = GameObject.Find ("Player");
	}

	/// <summary>
	/// Updates the input action for the game
	/// </summary>
	void Update () {
		
		
		//DESKTOP INPUT
		//====================
		if(Input.GetKeyDown(KeyCode.Z))
		{
			plane.SendMessage("Flip" , "LEFT");
		}
		
		if(Input.GetKeyDown(KeyCode.X))
		{
			plane.SendMessage("Flip" , "RIGHT");
		}
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			plane.SendMessage("OutOfAmmo" , true);
		}
		
		//ship flys in a given direction and just locks at a level
		//to move between layers, they flip, and its left or right
		//they move straight and move in a line. for the most part
		
		//Basic movement
		//=============================
		if (Input.touchCount == 1)
		{
			touchPos = Input.GetTouch(0).position;
			
			if(startRecord)
			{
				startPos = touchPos;
				startRecord = false;
			}
		}
		else
		{
			if(!startRecord || temp)
			{
				swipeData = touchPos - startPos;
				
				if(swipeData.x < -detectionDistance.x * percentOfNativeResolution)
				{
					swipeDirection = "LEFT";
				}
				else if(swipeData.x > detectionDistance.x * percentOfNativeResolution)
				{
					swipeDirection = "RIGHT";
				}
				
				else if(swipeData.y < -detectionDistance.y * percentOfNativeResolution)
				{
					swipeDirection = "DOWN";
				}
				else
					swipeDirection = string.Empty;
				
				
				//run calls to the player component
				
				if(swipeDirection == "LEFT" || swipeDirection == "RIGHT"){
					plane.SendMessage("Flip" , swipeDirection);
				}
				
				if(swipeDirection == "DOWN")
				{
					plane.SendMessage("OutOfAmmo" , true);
				}
				
				startRecord = true;
			}
		}
	}
	
	/// <summary>
	/// Sets the percent of native resolution. Works with AppManagerGame to pass this data over so it can be used in the inspector visually 
	/// </summary>
	/// <param name="PercentOfNativeResolution">Percent of native resolution.</param>
	private void setPercentOfNativeResolution(float PercentOfNativeResolution)
	{
		percentOfNativeResolution = PercentOfNativeResolution;
	}
}
