using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

//DELEGATE HELPER USED WHEN SETTING BUTTON FUNCTIONS
public delegate void NotificationButtonEvent();

//POP UP ALERTS FOR USERS ON DEVICE
public class UserNotifications : MonoBehaviour 
{
	//NOTIFICATION BOX PREFAB
	public GameObject notificationObject;
	public GameObject notificationButtonPrefab;
	public Text titleLabel;
	public Text bodyLabel;
	public Image touchBlocker;
	public float slideDuration;

	//REFERENCES TO THE RECT TRANSFORM COMPONENTS OF THE NOTIFICATION BOX, ICON SPRITE
	RectTransform notificationRect;
	public Sprite[] iconSprites;
	public Image iconImage;

	DialogManagerBook dialogManager;
	
	//KEEP TRACK OF BUTTONS IN NOTIFICATION BOX
	List<RectTransform> activeButtons;

	//QUEUE OF NOTIFICATIONS THAT MIGHT ALL BE SHOWING UP AT ONCE, QUEUED UP TO AVOID CONFLICTS
	Queue<UserNotificationData> queuedNotifications;

	//BUFFER FOR DATA THAT WILL BE ADDED TO THE NOTIFICATION;
	//WHEN THE NOTIFICATION IS READY TO BE SHOWN, THE DATA IN THIS OBJECT
	//WILL BE COPIED DIRECTLY TO THE QUEUE
	UserNotificationData newData;

	//FLAG USED TO SHOW IF ANY NOTIFICATION IS CURRENTLY VISIBLE
	bool isNotificationShowing;

	//COORDINATES FOR OFFSCREEN AND ONSCREEN MEASUREMENTS
	Vector3 initialPosition;
	Vector3 targetPosition;

	//GUI ANIMATION TRIGGERS
	bool isAnimating;
	Vector3 startPos;
	Vector3 endPos;
	float elapsedSlideTime;
	float lastRecordedTime;

	bool isPaused;

	//REFERENCE TO ANY LANGUAGE LOADER IN THE LEVEL, TO PULL TRANSLATIONS
	LanguageUITextLoader languageLoader;

	//STATIC VARIABLE FOR SINGLETON-ISH STYLE REFERENCING
	static UserNotifications instance;

	//KEEP TRACK OF NUMBER OF NOTIFICATIONS GONE OFF
	int notificationCount;



	//SOUND EFFECTS
	public AudioClip[] notificationSounds;
	public AudioSource notificationSound;
	void Start () 
	{
		//IF THIS INSTANCE HAS NO REFERENCE, ADD IT; ALLOWS EASY ACCESS TO CALL NOTIFICATIONS, WITHOUT REQUIRING
		//THEM TO ALREADY BE IN THE SCENE
		if(instance == null)
		{
			instance = this;

			activeButtons = new List<RectTransform>();
			queuedNotifications = new Queue<UserNotificationData>();
			newData = new UserNotificationData();
			newData.buttonLabels = new List<string>();
			newData.buttonActions = new List<UnityEngine.Events.UnityAction>();

			//RECORD THE RECT TRANSFORM
			notificationRect = notificationObject.GetComponent<RectTransform>();
			initialPosition = notificationRect.anchoredPosition;
			targetPosition = Vector3.zero;

			//REFERENCE ANY OTHER GLOBAL OBJECTS YOU MIGHT WANT HERE
			languageLoader = GameObject.FindObjectOfType<LanguageUITextLoader>();
			dialogManager = GameObject.FindObjectOfType<DialogManagerBook>();
		}
	}
	
	void Update () 
	{
		//IF NO NOTIFICATION IS CURRENTLY SHOWING, CHECK FOR QUEUED UP NOTIFICATIONS, GRAB THE FIRST ONE, AND ANIMATE THE BOX ON SCREEN
		if(!isPaused && !isNotificationShowing && !isAnimating && queuedNotifications.Count > 0)
		{
			SetData(queuedNotifications.Dequeue());
			Show();
		}
		
		//GUI ANIMATION RELATED
		if(!isPaused && isAnimating)
		{
			float time = Time.realtimeSinceStartup;
			elapsedSlideTime += (time - lastRecordedTime);
			lastRecordedTime = time;

			//DETERMINE WHERE THE NOTIFICATION SHOULD BE BASED ON HOW MUCH TIME HAS PASSED
			float percent = Mathf.Min(elapsedSlideTime/slideDuration, 1.0f);
			notificationRect.anchoredPosition = Vector3.Lerp(startPos, endPos, percent);

			if(percent >= 1.0f)
			{
				isAnimating = false;
			}
		}
	}
	
	void LateUpdate()
	{
		if(!isPaused && dialogManager != null && dialogManager.IsPlaying())
		{
			isPaused = true;
			notificationRect.gameObject.SetActive(false);
		}
		else if(isPaused && dialogManager != null && !dialogManager.IsPlaying())
		{
			isPaused = false;
			if(isNotificationShowing)
				Show();
			notificationRect.gameObject.SetActive(true);
		}
	}

	void OnDestroy()
	{
		if(instance == this)
			instance = null;
	}

	//POPULATES THE GUI WITH NEW DATA
	void SetData(UserNotificationData _data)
	{
		titleLabel.text = _data.title;
		bodyLabel.text = _data.body;

		//SET THE ICON TO THE DESIRED SPRITE, OR HIDE IT IF NOTHING WAS FOUND
		if(_data.icon != null)
		{
			iconImage.sprite = _data.icon;
			iconImage.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		else
		{
			iconImage.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}
		
		ClearButtons();

		//CREATE ALL NEW BUTTONS BASED ON HOW MANY ACTIONS HAVE BEEN ASSIGNED
		GameObject button = null;
		for(int i = 0; i < _data.buttonLabels.Count; i++)
		{
			button = (GameObject)GameObject.Instantiate(notificationButtonPrefab);
			button.transform.SetParent(notificationRect, false);
			button.GetComponent<UnityEngine.UI.Button>().onClick.AddListener(_data.buttonActions[i]);
			button.GetComponentInChildren<Text>().text = _data.buttonLabels[i];
			activeButtons.Add(button.GetComponent<RectTransform>());
		}

		//NOW THAT THE BUTTONS HAVE BEEN CREATED, POSITION AND SIZE THEM PROPERLY
		LayoutButtons();
	}

	//DESTROY THE OLD BUTTONS
	void ClearButtons()
	{
		for(int i = 0; i < activeButtons.Count; i++)
		{
			GameObject.Destroy(activeButtons[i].gameObject);
		}
		activeButtons.Clear();
	}

	//POSITION AND SIZE THE BUTTONS
	void LayoutButtons()
	{
		float width = notificationRect.rect.width - 20.0f;
		float allocation = width / activeButtons.Count;
		float actualWidth = Mathf.Min(0.5f * width, allocation);

		for(int i = 0; i < activeButtons.Count; i++)
		{
			activeButtons[i].sizeDelta = new Vector2(actualWidth, activeButtons[i].sizeDelta.y);
			activeButtons[i].anchoredPosition = new Vector2(allocation/2.0f + allocation * i - width/2.0f, 20.0f);
		}
	}

	void ClearNewData()
	{
		newData.buttonActions.Clear();
		newData.buttonLabels.Clear();
		newData.title = string.Empty;
		newData.body = string.Empty;
	}

	void Show()
	{
		if(instance.notificationCount > 0)
		{
			isNotificationShowing = true;
			isAnimating = true;
			elapsedSlideTime = 0.0f;
			startPos = initialPosition;
			endPos = targetPosition;
			lastRecordedTime = Time.realtimeSinceStartup;
			touchBlocker.enabled = true;
		}
	}

	void Hide()
	{
		isNotificationShowing = false;
		isAnimating = true;
		elapsedSlideTime = 0.0f;
		startPos = targetPosition;
		endPos = initialPosition;
		lastRecordedTime = Time.realtimeSinceStartup;
		touchBlocker.enabled = false;
		instance.notificationCount--;
	}

	#region PublicFunctions
	public static void AddNewNotification(string _title, string _body, string _spriteName = "", bool _translate = true)
	{
		if(instance != null)
		{
			instance.notificationCount++;

			if(instance.languageLoader == null)
				instance.languageLoader = GameObject.FindObjectOfType<LanguageUITextLoader>();
			
			//LOOK FOR THE CORRECT ICON
			Sprite icon = null;
			if(_spriteName.Length > 0)
			{
				for(int i = 0; i < instance.iconSprites.Length; i++)
				{
					if(instance.iconSprites[i].name == _spriteName)
					{
						icon = instance.iconSprites[i];
						break;
					}
				}
			}

			//KEEP THE DESIRED SPRITE WITH THE NOTIFICATION, OR NULL IF NOTHING WAS FOUND
			instance.newData.icon = icon;

			instance.notificationSound.clip = null;
			
			for(int i = 0; i < instance.notificationSounds.Length; i++)
			{
				if(instance.notificationSounds[i].name == _spriteName)
				{
					instance.notificationSound.clip = instance.notificationSounds[i];
				}
			}

			if(instance.notificationSound.clip != null)
			{
				instance.notificationSound.Play ();
			}
				
			
			//COPY THE NEW DATA IN THE NEWDATA OBJECT TO THE TITLE AND BODY OF THE ACTUAL NOTIFICATION
			instance.newData.title = _translate ? instance.languageLoader.getTranslation(_title) : _title;
			instance.newData.body = _translate ? instance.languageLoader.getTranslation(_body) : _body;
			instance.newData.buttonActions.Clear();
			instance.newData.buttonLabels.Clear();
		}
	}

	//SHOW A NOTIFICATION WITH A SIMPLE DISMISS FUNCTION
	public static void AddAndShowNewBasicNotification(string _title, string _body, string _spriteName = "", bool _translate = true)
	{
		if(instance != null)
		{
			AddNewNotification(_title, _body, _spriteName, _translate);
			AddDismissButton("Ok");
			ShowNotification();
		}
	}

	//ADD A BUTTON TO THE NOTIFICATION
	public static void AddButton(string _displayText, UnityAction _onClick, bool _translate = true)
	{
		if(instance != null)
		{
		instance.newData.buttonLabels.Add(_translate ? instance.languageLoader.getTranslation(_displayText) : _displayText);
		instance.newData.buttonActions.Add(_onClick);
		}
	}

	//ADD A BUTTON THAT DISMISSES THIS NOTIFICATION
	public static void AddDismissButton(string _displayText, bool _translate = true)
	{
		if(instance != null)
		{
		AddButton(_displayText, HideNotification, _translate);
		}
	}

	//ADD THIS NOTIFICATION TO THE QUEUE
	public static void ShowNotification()
	{
		if(instance != null)
		{
			UserNotificationData queuedData = instance.newData;
			queuedData.buttonLabels = new List<string>(instance.newData.buttonLabels);
			queuedData.buttonActions = new List<UnityEngine.Events.UnityAction>(instance.newData.buttonActions);
			instance.queuedNotifications.Enqueue(queuedData);
		}
	}

	//BYPASS THE NOTIFICATION QUEUE
	public static void ForceShowNotification()
	{
		if(instance != null)
		{
			instance.SetData(instance.newData);
			instance.Show();
		}
	}

	public static void HideNotification()
	{
		if(instance != null)
		{
			instance.Hide();
		}	
	}
	
	public static bool GetIsNotificationShowing()
	{
		if(instance != null)
		{			
			return instance.isNotificationShowing;
		}
		return false;
	}
	#endregion

	//STORES THE USER NOTIFICATION DATA
	public struct UserNotificationData
	{
		public string title;
		public string body;
		public List<string> buttonLabels;
		public List<UnityEngine.Events.UnityAction> buttonActions;
		public Sprite icon;
	}
}
