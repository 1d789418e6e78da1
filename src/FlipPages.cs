/*
 * Turns the pages of a page-curl book from keys Z/X, a mouse drag or a one-finger swipe. It keeps
 * pageNumber as a float and passes it to book.SetPage. While a drag lasts, the page moves by
 * fractions, limited to within one page of the page where the drag began. When input stops, the
 * page rounds to a whole number. Turning is blocked while canTurnPages is false, while a
 * notification is showing, or when a touch starts on a page that is already curled. Each frame
 * also plays a sound when the whole page changes and shows StarManager's lock warning.
 * Page-duration analytics timers switch in SetSnapPageNum and stop in OnDestroy.
 */
using UnityEngine;
using UnityStandardAssets.Utility;

public class FlipPages : MonoBehaviour {

	public GameObject bookController;

	/// <summary>
	/// Every page set goes through these limits, including keys, drags and external calls.
	/// </summary>
	public float pageMin = -1;
	public float pageMax = 10;
	Vector3 touchPos;
	Vector3 startPos;
	public bool startRecord;
	Vector2 detectionDistance;
	Vector3 swipeData;
	string swipeDirection;
	public MegaBookBuilder book;
	/// <summary>
	/// 0 means no direction has been picked yet, 1 means forward and 2 means backward. The value is
	/// fixed at the first movement of a drag and goes back to 0 on release.
	/// </summary>
	public int direction; 
	public float pageNumber;
	public float pageNumberOffset;
	public bool canTurnPages;
	bool hasSwiped;
	public float bookTurnPagesTime;
	float offsetX;
	float iOSOffset;

	public bool pagesAreLocked; 

	public bool setMaxPages;

	/// <summary>
	/// The whole page where the current drag began. It limits the drag range and names the
	/// analytics timer for that page.
	/// </summary>
	int lastPageNum;

	float swipeThreshold;

	StarManager starManager;

	/// <summary>
	/// True when there was no press on the previous frame, so the locking check runs only on the
	/// frame a touch starts.
	/// </summary>
	public bool pervouslyNotTouching;

	public GameObject lockedPagesWarning;
	public UnityEngine.UI.Text lockedPagesWarningText;

	int playAudioCurrentPage;

	public bool enableMouseInput = true;

	// Use this for initialization
	void Start () {
		starManager = FindObjectOfType<StarManager>();

		playAudioCurrentPage = Mathf.FloorToInt( book.page );

		detectionDistance.x= 300;
		detectionDistance.y= 300;
		canTurnPages = GameObject.Find("AppManager").GetComponent<AppManagerGame>().userHasStartedTitleScreen;
		pageNumber = lastPageNum = -1;
		// The normal turn time is saved here, so Update can put it back after SetSnapPageNum sets
		// it to 0.
		bookTurnPagesTime = book.turntime;

		// bring in mobile offset
		if( Application.platform == RuntimePlatform.Android ) {
			iOSOffset = 1.0f;
			swipeThreshold = 0.5f;
		} else {
			iOSOffset = 10.0f;
			swipeThreshold = 0.3f;
		}
	}

	void OnDestroy() {
		SeedAnalytics.GetInstance().StopTimer("page_" + lastPageNum + "_duration");
	}

	/** Returns true if the curl on the page is up. Done this way because there is no actual function to check if the curl is currently up. */
	bool IsPageUp() {
		// The page counts as flat within 0.01 of a whole number. For example, 3.995 is flat and
		// 3.5 is curled.
		if(Mathf.Repeat(book.GetPage(), 1.0f) > 0.99 || Mathf.Repeat(book.GetPage(), 1.0f) < 0.01) {
			return false;
		}
		return true;
	}

	// Update is called once per frame
	void Update () {

		if( Mathf.FloorToInt( book.page ) != playAudioCurrentPage ) {
			GetComponent<AudioSource>().Play();
			playAudioCurrentPage = Mathf.FloorToInt( book.page );
		}

		// SetSnapPageNum sets a turn time of 0 to jump instantly. The next frame puts the saved
		// time back.
		if(book.turntime == 0.0f) {
			book.SetTurnTime(bookTurnPagesTime);
		}
	
		if(Input.GetKeyDown(KeyCode.Z)) {
			SetPageNum ( pageNumber -1 );
		}

		if(Input.GetKeyDown(KeyCode.X)) {
			SetPageNum ( pageNumber + 1 );
		}

		if( !starManager.IsPageUnlocked( Mathf.RoundToInt( pageNumber ) ) ) {
			this.lockedPagesWarningText.text = starManager.GetPageLockReason( Mathf.RoundToInt( pageNumber ) );
			this.lockedPagesWarningText.GetComponent<ChangeUIObjectLanguage>().ChangeLanguage();
			this.lockedPagesWarning.SetActive(true);
		} else {
			this.lockedPagesWarning.SetActive(false);
		}

		/** So if the user starts on a page that's already cured up, then I disable page turns! This only sets it active when they *START* touching the screen.*/
		if(Input.GetMouseButton(0) || Input.touchCount == 1) {
			if(pervouslyNotTouching) {
				// A touch that begins while the page is curled locks turning until the next touch
				// starts on a flat page.
				if(IsPageUp()) {
					pagesAreLocked = true;
				} else {
					pagesAreLocked = false;
				}
			}
		}
	
		// This has to follow the locking check, which needs the previous frame's value. Editor and
		// Windows builds track the mouse, and other platforms track touches.
		if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
			if(!Input.GetMouseButton(0)) {
				this.pervouslyNotTouching = true;
			} else {
				this.pervouslyNotTouching = false;
			}
		} else {
			if(Input.touchCount == 0) {
				this.pervouslyNotTouching = true;
			} else {
				this.pervouslyNotTouching = false;
			}
		}

		//We can turn that page if it's not saying you can't turn it, and as long as a pop up isn't showing up
		if(enableMouseInput){
			if(Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.WindowsPlayer) {
				// When turning is not allowed, the code falls through to the touch path. With no
				// touch, that path still rounds the page.
				if(canTurnPages && pagesAreLocked == false && !UserNotifications.GetIsNotificationShowing()) { 
					if(Input.GetMouseButton(0)) {
						if(startRecord) {
							// The first frame's movement is kept as a baseline and subtracted from
							// later frames.
							offsetX = -Input.GetAxis("Mouse X");
							lastPageNum = ( int ) Mathf.Round( book.GetPage() );
							startRecord = false;
						}

						// For example, a baseline of 0.5 and a current value of 2.5 give 2. That
						// is above 0.15, so pageNumber grows by 0.1 and direction becomes 1.
						float turnSpeed = -Input.GetAxis("Mouse X") - offsetX;

						if(Mathf.Abs(turnSpeed) > 0.15f) {
							if(turnSpeed > 0 && direction == 0) {
								direction = 1;
							}

							if(turnSpeed < 0 && direction == 0) {
								direction = 2;
							}

							pageNumber += turnSpeed * 0.05f;

							if(direction == 1) {
								// Forward drags stay between lastPageNum and the next page (3 to 4
								// from page 3). Backward drags stay between the previous page and
								// lastPageNum (2 to 3).
								pageNumber = Mathf.Clamp( pageNumber, lastPageNum, lastPageNum+1 );
							}

							if(direction == 2) {
								pageNumber = Mathf.Clamp( pageNumber, lastPageNum-1, lastPageNum );
							}

							SetPageNum( pageNumber );
						}
					} else {
						pageNumber = Mathf.Round( pageNumber );
						SetPageNum( pageNumber );
						startRecord = true;
						direction = 0;
					}

					// Returning here keeps the touch code below from rounding the page while the
					// mouse is in use.
					return;
				}
			} 
		}

		float mobileTurnRate;
		if(Application.platform == RuntimePlatform.Android){
			// Scales swipe distance by screen width. An Android screen 1280 wide gives 1.0, and a
			// 1136-wide screen on other platforms gives 0.1.
			mobileTurnRate = 1280.0f / Screen.width;
		} else {
			mobileTurnRate = 1136.0f / Screen.width/ 10.0f;
		}

		if(Input.touchCount == 1 && canTurnPages && pagesAreLocked == false && !UserNotifications.GetIsNotificationShowing()) {
			if(startRecord) {
				offsetX = -Input.GetTouch(0).deltaPosition.x * mobileTurnRate;
				lastPageNum = ( int ) Mathf.Round( book.GetPage() );
				startRecord = false;
			}

			float turnSpeed = -Input.GetTouch(0).deltaPosition.x * mobileTurnRate - offsetX;

			if(Mathf.Abs(turnSpeed) > swipeThreshold) {
				if(turnSpeed > 0 && direction == 0) {
					direction = 1;
				}

				if(turnSpeed < 0 && direction == 0) {
					direction = 2;
				}

				pageNumber += turnSpeed * 0.05f;

				if(direction == 1) {
					pageNumber = Mathf.Clamp( pageNumber, lastPageNum, lastPageNum+1 );
				}

				if(direction == 2) {
					pageNumber = Mathf.Clamp( pageNumber, lastPageNum-1, lastPageNum );
				}

				SetPageNum( pageNumber );
			} 
		} else {
			hasSwiped = false;
			// This runs on every frame without exactly one touch, so a fractional page set from
			// outside rounds on the next such frame.
			pageNumber = Mathf.Round(pageNumber);
			SetPageNum ( Mathf.Round( pageNumber ) );
			startRecord = true;
			direction = 0;
		}

	}

	public void SetPageNumExternal(float PageNum) {
		PageNum = Mathf.Clamp ( PageNum, pageMin, pageMax );
		// The cast drops the fraction, so 3.7 makes page 3 the drag origin.
		lastPageNum = ( int ) PageNum;
		SetPageNum( PageNum );
	}

	public void SetPageNum(float PageNum) {

		PageNum = Mathf.Clamp ( PageNum, pageMin, pageMax );

		pageNumber = PageNum;
		// This does not snap or round, and the book animates to the new page using its current
		// turn time.
		book.SetPage(pageNumber, false);
	}

	public void SetSnapPageNum(int PageNum) {
		PageNum = ( int ) Mathf.Clamp ( PageNum, pageMin, pageMax );

		pageNumber = PageNum;

		// Timers switch only when the page really changes, so one timer runs per page.
		if( pageNumber != lastPageNum ) {
			SeedAnalytics.GetInstance().StopTimer("page_" + lastPageNum + "_duration");
			SeedAnalytics.GetInstance().StartTimer("page_" + pageNumber + "_duration");
		}

		lastPageNum = ( int ) pageNumber;
		book.SetTurnTime(0);
		book.SetPage(pageNumber, false);
	} 

	void ShowLockedPageNotification( int _pageNum ) {
		// Must unlock a new page in the base to access this page
		UserNotifications.AddAndShowNewBasicNotification( _pageNum % 2 == 0 ? "Page Locked" : "Chapter Locked",
			starManager.GetPageLockReason( _pageNum ),
			string.Empty,
			true );
	}

	public void SetCanTurnPages(bool CanTurnPages) {
		canTurnPages = CanTurnPages;
	}
}
