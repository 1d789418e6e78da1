using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UI = UnityEngine.UI;

/// <summary>
/// Controls the camera on the desk, and moves it to predefined places, also animates the camera to one of the locations if needed. You should put this script on the main camera in the desk scene.
/// </summary>
public class BookCamera : MonoBehaviour
{
    /// <summary>
    /// Canvas items that are hidden when leaving the credits.
    /// </summary>
    public GameObject[] canvasItems = new GameObject[3];
    /// <summary>
    /// The states for the camera
    /// </summary>
    public enum BookCameraState
    {
        DESK,
        BOOK,
        SOCIAL,
        FEEDBACK,
        CREDITS,
        MEDALS
    };

    /// <summary>
    /// Transform of object called StartScene, found on desk scene. Used for camera start position.
    /// </summary>
    public Transform StartPos;
    /// <summary>
    /// Transform of object called EndScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform EndPos;
    /// <summary>
    /// Transform of object called PageScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform PagePos;

    /// <summary>
    /// The current position you need the camera to be.
    /// </summary>
    public Transform currentPos;
    /// <summary>
    /// Transform of object called MedalsScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform medalPos;
    /// <summary>
    /// Transform of object called CreditsScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform creditsPos;
    /// <summary>
    /// Transform of object called StoryScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform storyPos;
    /// <summary>
    /// Transform of object called SocialScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform socialPos;
    /// <summary>
    /// Transform of object called FeedbackScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform feedbackPos;
    /// <summary>
    /// Transform of object called CutsceneScene, found on desk scene. Used as a camera position.
    /// </summary>
    public Transform cutScenePos;

    /// <summary>
    /// GameObject of bookController. I use this so I can disable the controls on the book when needed.
    /// </summary>
    public GameObject bookController;
    /// <summary>
    /// Default horizontal fov for anything above a 16:9 aspect ratio
    /// This value was determined in testing but could likely be tweaked and refined
    /// </summary>
    public float myDesiredHorizontalFov; //default horizontal fov for anything above a 16:9 aspect ratio
    /// <summary>
    /// The button to initiate the whole booky stuff.
    /// </summary>
    public GameObject bookViewButton;
    /// <summary>
    /// If it's the first page.
    /// </summary>
    bool firstPage;
    /// <summary>
    /// If the camera should animate into position.
    /// </summary>
    public bool getIntoPosition;
    /// <summary>
    /// GameObject of flipPages.
    /// </summary>
    public GameObject flipPages;
    /// <summary>
    /// GameObject of deskMenuButtonsPanel.
    /// </summary>
    public GameObject deskMenuButtonsPanel;
    public ToggleStore socialToggle;
    public ToggleStore feedbackToggle;
    public ToggleStore creditsToggle;
    public Camera UICamera;
    public GameObject backButton;
    public Color dimFadeColour;
    public GameObject[] buttonsToTurnOff = new GameObject[3];

    public FullScreenFader fullScreenFader;
    public int arrayOfLocationsIndex;
    public bool bookTutorial;
    BookCameraState curState;
    Stack<BookCameraState> stateStack;
    bool hasTriggeredMedalAnims;
    BlackFlightFeedbackManager feedbackMgr;
    public CanvasGroup bookButtonsGroup;
    public DialogManagerBook dialogManagerBook;
    public GameObject deskTutorialCanvas;
    public GameObject starAmountDisplayObject;
    public GameObject deskInfoButtonObject;
    public float pageBookWasOnBeforeClose;
    // Use this for initialization
    void Start()
    {
        feedbackMgr = GameObject.FindObjectOfType<BlackFlightFeedbackManager>();
        curState = BookCameraState.DESK;
        stateStack = new Stack<BookCameraState>();

        StartPos.transform.position = transform.position;
        StartPos.transform.rotation = transform.rotation;
        currentPos = StartPos;
        myDesiredHorizontalFov = 36f;

        if (GameObject.Find("AppManager").GetComponent<AppManagerGame>().userHasStartedTitleScreen == true)
        {
            currentPos = PagePos;
            SeedAnalytics.GetInstance().StartTimer("desk_duration");
            SetState(BookCameraState.BOOK);
            SnapToView();
            getIntoPosition = true;
            fullScreenFader.SnapColorTo(Color.clear);
            SetBookMode(true);
        }
        else
        {
            GameObject.Find("AppManager").GetComponent<AppManagerGame>().userHasStartedTitleScreen = true;
            fullScreenFader.SnapColorTo(Color.black);
            fullScreenFader.SetFade(true, Color.clear);
            SetBookMode(false);
        }
    }
    void callProperFunctionInList(int index)
    {
        switch (index)
        {
            case 0:
                GoToDeskView();
                break;
            case 1:
                GoToBookView();
                break;
            case 2:
                GoToStoryView();
                break;
            case 3:
                GoToSocialView();
                break;
            case 4:
                GoToFeedbackView();
                break;
            case 5:
                GoToMedalView();
                break;
            case 6:
                GoToCreditsView();
                break;
            case 7:
                GoToCutSceneView();
                break;
            default:
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (dialogManagerBook.audioForDialog.clip == null)
        {
            if (backButton.activeSelf == true && curState == BookCameraState.DESK)
                backButton.SetActive(false);
            else if (backButton.activeSelf == false && curState != BookCameraState.DESK)
                backButton.SetActive(true);
            if (backButton.activeInHierarchy == true && Input.GetKeyDown(KeyCode.Escape))
            {
                Back();
            }
        }
        //use for building
        if (Input.GetKeyDown(KeyCode.Q))
        {
            OnLeaveState();
            arrayOfLocationsIndex -= 1;
            if (arrayOfLocationsIndex < 0)
            {
                arrayOfLocationsIndex = 6;
            }
            callProperFunctionInList(arrayOfLocationsIndex);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            OnLeaveState();
            arrayOfLocationsIndex += 1;
            if (arrayOfLocationsIndex > 6)
            {
                arrayOfLocationsIndex = 0;
            }
            callProperFunctionInList(arrayOfLocationsIndex);
        }
        //use to make camera get into position
        if (getIntoPosition)
        {
            transform.position = Vector3.Lerp(transform.position, currentPos.position, Time.deltaTime * 1);
            transform.rotation = Quaternion.Lerp(transform.rotation, currentPos.rotation, Time.deltaTime * 1);
            if (hasTriggeredMedalAnims == false && arrayOfLocationsIndex == 5)
                if ((transform.position - currentPos.position).magnitude <= 0.05f)
                {
                    GameObject.FindObjectOfType<MedalDisplay>().CheckAnimations();
                    hasTriggeredMedalAnims = true;
                }
        }
        //I'm not allowing an initial fov setting based on the aspect; the intended experience should look ideal on 16:9 at least
        //do the below check and offset every frame because the book is sometimes seen on aspect ratios that change--it's simpler to do
        //this than screw with aspect ratio change events
        const float standard16By9Aspect = 16f / 9f;
        float extraVerticalFov = myDesiredHorizontalFov * standard16By9Aspect / (GetComponent<Camera>().pixelWidth / (float)GetComponent<Camera>().pixelHeight);
        GetComponent<Camera>().fieldOfView = extraVerticalFov;
        UICamera.fieldOfView = extraVerticalFov;
        getIntoPosition = true;

        if (currentPos == StartPos)
        {
            deskMenuButtonsPanel.SetActive(true);
        }
        else
        {
            deskMenuButtonsPanel.SetActive(false);
        }
    }
    public void GoToPageView()
    {
        fullScreenFader.SetFade(true, Color.clear);
        currentPos = PagePos;
        arrayOfLocationsIndex = 1;
    }

    void SetState(BookCameraState _newState)
    {
        if (_newState != curState)
        {
            stateStack.Push(curState);
            curState = _newState;
        }
    }

    void OnLeaveState()
    {
        if (arrayOfLocationsIndex == 3)
        {
            if (socialToggle != null)
            {
                if (socialToggle.isStoreOut)
                {
                    socialToggle.ToogleStoreState();
                }
            }
        }
        else if (arrayOfLocationsIndex == 4)
        {
            if (feedbackToggle != null)
            {
                if (feedbackToggle.isStoreOut)
                {
                    feedbackToggle.ToogleStoreState();
                }
            }
        }
        else if (arrayOfLocationsIndex == 5)
        {
            GameObject.Find("CanvasMedals").GetComponent<MedalInfoDisplay>().Hide();
        }
        if (arrayOfLocationsIndex == 0)
        {
            SeedAnalytics.GetInstance().StopTimer("desk_duration");
        }
        else if (arrayOfLocationsIndex == 3)
        {
            SeedAnalytics.GetInstance().StopTimer("social_duration");
        }
        else if (arrayOfLocationsIndex == 4)
        {
            SeedAnalytics.GetInstance().StopTimer("feedback_duration");
        }
        else if (arrayOfLocationsIndex == 5)
        {
            SeedAnalytics.GetInstance().StopTimer("medal_duration");
        }
        else if (arrayOfLocationsIndex == 6)
        {
            SeedAnalytics.GetInstance().StopTimer("credits_duration");
        }
    }

    public void GoToBookView(bool _setState = true)
    {
        OnLeaveState();
        if (_setState)
        {
            SetState(BookCameraState.BOOK);
        }
        fullScreenFader.SetFade(true, Color.clear);

        if (!bookTutorial)
        {
            GameObject.FindObjectOfType<MedalController>().medalInfoDisplay.SetActive(false);
            currentPos = EndPos;
            SetBookMode(true);
        }
        else
        {
            GameObject.Find("BookTutorial").GetComponent<IntroToDeskScene>().PlayTutorial();
            bookTutorial = false;
        }
        arrayOfLocationsIndex = 1;
    }

    public void GoToMedalView(bool _setState = true)
    {
        OnLeaveState();
        SeedAnalytics.GetInstance().StartTimer("medal_duration");
        hasTriggeredMedalAnims = false;
        if (_setState)
        {
            SetState(BookCameraState.MEDALS);
        }
        fullScreenFader.SetFade(true, Color.clear);

        SetBookMode(false);
        if (currentPos != medalPos)
        {

            currentPos = medalPos;
            arrayOfLocationsIndex = 5;
        }
        else
        {
            GoToBookView();
        }
    }

    public void GoToCreditsView(bool _setState = true)
    {
        OnLeaveState();
        SeedAnalytics.GetInstance().StartTimer("credits_duration");
        if (_setState)
        {
            SetState(BookCameraState.CREDITS);
        }
        SetBookMode(false);
        if (creditsToggle != null)
        {
            creditsToggle.ToogleStoreState();
        }
        if (currentPos != creditsPos)
        {

            currentPos = creditsPos;
            arrayOfLocationsIndex = 6;
        }
        else
        {
            GoToBookView();
        }
        GameObject.Find("CanvasCredits").GetComponent<Canvas>().enabled = true;
    }

    public void GoToCutSceneView(bool _setState = true)
    {
        OnLeaveState();
        currentPos = cutScenePos;
        arrayOfLocationsIndex = 7;
    }

    public void GoToStoryView()
    {
        OnLeaveState();
        SetBookMode(false);
        if (currentPos != storyPos)
        {

            currentPos = storyPos;
            arrayOfLocationsIndex = 2;
        }
        else
        {
            GoToBookView();
        }
    }

    public void GoToSocialView(bool _setState = true)
    {
        OnLeaveState();
        SeedAnalytics.GetInstance().StartTimer("social_duration");
        if (_setState)
        {
            SetState(BookCameraState.SOCIAL);
        }
        fullScreenFader.SetFade(true, dimFadeColour);
        SetBookMode(false);
        if (socialToggle != null)
        {
            socialToggle.ToogleStoreState();
        }
        if (currentPos != socialPos)
        {

            currentPos = socialPos;
            arrayOfLocationsIndex = 3;
        }
        else
        {
            GoToBookView();
        }
    }

    public void GoToFeedbackView(bool _setState = true)
    {
        feedbackMgr.DisplayThreads();
        OnLeaveState();
        SeedAnalytics.GetInstance().StartTimer("feedback_duration");
        if (_setState)
        {
            SetState(BookCameraState.FEEDBACK);
        }
        fullScreenFader.SetFade(true, dimFadeColour);
        SetBookMode(false);
        if (feedbackToggle != null)
        {
            feedbackToggle.ToogleStoreState();
        }
        if (currentPos != feedbackPos)
        {
            currentPos = feedbackPos;
            arrayOfLocationsIndex = 4;
        }
        else
        {
            GoToBookView();
        }
    }

    public void GoToDeskView(bool _setState = true)
    {
        OnLeaveState();
        if (SecurePlayerPrefs.GetInt("DoneDeskTutorial") == 0)
        {
            deskTutorialCanvas.GetComponent<Canvas>().enabled = true;
            SecurePlayerPrefs.SetInt("DoneDeskTutorial", 1);
        }
        SeedAnalytics.GetInstance().StartTimer("desk_duration");
        if (_setState)
        {
            SetState(BookCameraState.DESK);
        }
        fullScreenFader.SetFade(true, Color.clear);
        GameObject.FindObjectOfType<MedalController>().medalInfoDisplay.SetActive(false);
        if (currentPos == EndPos)
        {
            pageBookWasOnBeforeClose = flipPages.GetComponent<FlipPages>().pageNumber;
            flipPages.GetComponent<FlipPages>().pageNumber = -1;
        }
        SetBookMode(false);
        if (currentPos != StartPos)
        {
            currentPos = StartPos;
            arrayOfLocationsIndex = 0;
        }
        else
        {
            GoToBookView();
        }
    }
    public void SnapToView()
    {
        transform.position = currentPos.position;
        transform.rotation = currentPos.rotation;
    }
    public void StartToAnimateIntoPosition()
    {
        getIntoPosition = true;
    }
    void SetBookMode(bool IsInBookMode)
    {
        if (IsInBookMode)
        {
            flipPages.GetComponent<FlipPages>().pageNumber = pageBookWasOnBeforeClose;
        }
        flipPages.GetComponent<FlipPages>().canTurnPages = IsInBookMode;
        bookButtonsGroup.interactable = IsInBookMode;
        starAmountDisplayObject.SetActive(IsInBookMode);
        deskInfoButtonObject.SetActive(!IsInBookMode);
    }
    public void SetFadeFromExternalButtonCredits()
    {
        fullScreenFader.SetFade(true, dimFadeColour);
        for (int i = 0; i < buttonsToTurnOff.Length; i++)
        {
            buttonsToTurnOff[i].SetActive(false);
        }
    }
    public void QuitVeiwingTextInMenu()
    {
        fullScreenFader.SnapColorTo(Color.clear);
        for (int i = 0; i < buttonsToTurnOff.Length; i++)
        {
            buttonsToTurnOff[i].SetActive(true);
        }
    }
    public void Back()
    {
        if (stateStack.Count > 0)
        {
            OnLeaveState();
            BookCameraState state = stateStack.Pop();
            curState = state;
            if (state == BookCameraState.BOOK)
            {
                GoToBookView(false);
            }
            else if (state == BookCameraState.CREDITS)
            {
                GoToCreditsView(false);
            }
            else if (state == BookCameraState.FEEDBACK)
            {
                GoToFeedbackView(false);
            }
            else if (state == BookCameraState.MEDALS)
            {
                GoToMedalView(false);
            }
            else if (state == BookCameraState.SOCIAL)
            {
                GoToSocialView(false);
            }
            else if (state == BookCameraState.DESK)
            {
                GoToDeskView();
            }
        }
        else
        {
            GoToDeskView();
        }
        if (GameObject.Find("CanvasCredits").GetComponent<Canvas>().enabled == true)
        {
            GameObject.Find("CanvasCredits").GetComponent<Canvas>().enabled = false;
            for (int i = 0; i < canvasItems.Length; i++)
            {
                canvasItems[i].SetActive(false);
            }
            QuitVeiwingTextInMenu();
        }
    }

}
