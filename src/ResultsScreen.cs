/*
 * Scores a finished mission and drives the results panel, with ActivateResultScreen as the entry
 * point. It reads per-mission goals from a CSV asset, moves mission earnings into saved money, and
 * awards one star each for meeting the accuracy, health and time goals. It then saves the stars,
 * reports analytics and writes unlock flags to SecurePlayerPrefs. SkipLevelWithPremium spends 10
 * premium currency, sets skipLevelAndGiveMaxStars and runs ActivateResultScreen again, either
 * before scoring or afterwards to top up the stars. Update slides the page and settles the money
 * texts, and the static UnlockBasedOnStars opens chapter gates from the saved completion flags.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResultsScreen : MonoBehaviour {
    /// <summary>
    /// Overwritten in ReadGoalStats from GameManager, so the Inspector value does not survive; it
    /// is 1-based, and mission 1 reads goal row 0.
    /// </summary>
    public int currentMission;

    public Text bulletAccuracyText;
    /// <summary>
    /// The default is replaced by column 1 of the mission's goal row; health and time take columns
    /// 2 and 3 in the same way.
    /// </summary>
    public float goalPercentageAccuracy = 0.8f;
    public Text healthText;
    public float goalPercentagehealth = 0.8f;
    public Text EnemyKilledText;
    /// <summary>
    /// Not read from the goal file. It is only the divisor for enemyKilledPercent, which is
    /// reported to analytics but earns no star.
    /// </summary>
    public float goalEnemyKilled = 5;
    public Text TimeText;
    public float goalTime = 60;

    public GameObject resultsScreenPage;
    public Text displayMoneyResult;
    public Text displayMoneyEarnedDuringMission;

    public Text goalAccuracyText;
    public Text goalHealthText;
    public Text goalTimeText;

    /// <summary>
    /// Set by a star top-up, so the second ActivateResultScreen call does not replay the panel
    /// animation.
    /// </summary>
    private bool dontReplayResultScreenAnimation;

    private Vector3 resultsScreenPageTargetPos;

    public GameObject starsAnimation;
    private PlaneMovement planeMovement;

    public Color failColorText;
    public Color winColorText;

    /// <summary>
    /// One point per goal met, so 0 to 3; a skip forces it to 3. On a top-up it still holds the
    /// first run's count when SkipLevelWithPremium reads it.
    /// </summary>
    public int newEarnedStarAmount = 0;
    private float TempTimer = 0;

    /// <summary>
    /// Money shown at the start of the count; Update pushes it past tempMoneyTotal to finish the
    /// count.
    /// </summary>
    private int pervousMoney;
    private int moneyEarnedDuringMissionTemp;
    private int tempMoneyTotal;
    private int moneyEarnedToCountDown;
    private int shouldPlaySoundCounter;
    private float timerToIncreaseMoney;
    public float timerToIncreaseMoneyTotal;

    /// <summary>
    /// One line per mission, split on '\n'. Column 0 is ignored; columns 1–3 hold the accuracy
    /// fraction, the health fraction and the time goal in seconds.
    /// </summary>
    public TextAsset starGoalStats;

    public RuntimeAnimatorController StarAnimation1;
    public RuntimeAnimatorController StarAnimation2;
    public RuntimeAnimatorController StarAnimation3;

    /// <summary>
    /// When true, ActivateResultScreen skips stat scoring, the money payout and the free bond, and
    /// awards 3 stars.
    /// </summary>
    public bool skipLevelAndGiveMaxStars;
    private MissionInfo info;

    private float enemyKilledPercent;
    private float timePercent;

    public Button skipToThreeStars;

    /// <summary>
    /// Example: GetMission returns 5, so row 4 is parsed. A mission number beyond the row count
    /// throws when the row is indexed.
    /// </summary>
    private void ReadGoalStats()
    {
        currentMission = GameObject.Find("AppManager").GetComponent<GameManager>().GetMission();
        int row = currentMission - 1;
        string[] rows = starGoalStats.text.Split(char.Parse("\n"));
        {
            string rowData = rows[row];

            string[] columns = rowData.Split(char.Parse(","));
            goalPercentageAccuracy = float.Parse(columns[1], System.Globalization.CultureInfo.InvariantCulture);
            goalPercentagehealth = float.Parse(columns[2], System.Globalization.CultureInfo.InvariantCulture);
            goalTime = float.Parse(columns[3], System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Runs at mission end and possibly again after a premium purchase. On the second call the skip
    /// flag keeps money and the bond from being granted twice.
    /// </summary>
    public void ActivateResultScreen()
    { 
        
        // SendMessage by default requires some component on this object to handle "TurnOnBlur".
        gameObject.SendMessage("TurnOnBlur");

        GameObject.Find("MoneyStoreGUI").GetComponent<Canvas>().enabled = true;

        // Set first, so a later SkipLevelWithPremium knows the screen has already run and treats
        // the purchase as a top-up.
        hasPlayedAlready = true;

        if (dontReplayResultScreenAnimation == false)
        {
            if (skipLevelAndGiveMaxStars == false)
            {
                transform.GetChild(0).gameObject.GetComponent<Animator>().Play("Animation_ResultScreen");
            }
            else
            {
                transform.GetChild(0).gameObject.GetComponent<Animator>().Play("Animation_ResultScreenSkipLevel");
            }
        }

        ReadGoalStats();

        // Must be found before RandomFreeWarBondAtEndOfMission, which uses it without a null
        // check.
        currencyMgr = FindObjectOfType<CurrencyManager>();
        if (skipLevelAndGiveMaxStars == false)
        {
            RandomFreeWarBondAtEndOfMission();
        }


        if (GameObject.Find("Music") != null)
        {
            GameObject.Find("Music").GetComponent<MusicManager>().playVictoryMusic(false);
        }

        GameObject TimerGUI = GameObject.Find("TimeGUI");
        // Zero when no "TimeGUI" object exists; that case also grants the time star further down.
        float amountOfTime = TimerGUI == null ? 0 :  TimerGUI.GetComponent<TimerForHUD>().timer;

        // Payout and scoring happen only on a real completion, never on a skip or a top-up call.
        if (skipLevelAndGiveMaxStars == false)
        {
            // get current money
            pervousMoney = GameObject.Find("AppManager").GetComponent<AppManagerGame>().getMoney();
            // get money earned
            moneyEarnedDuringMissionTemp = GameObject.Find("GamePlayManager").GetComponent<GamePlayManager>().moneyEarnedDuringMission;
            // add money earned and save it
            GameObject.Find("AppManager").GetComponent<AppManagerGame>().addMoney(moneyEarnedDuringMissionTemp);
            //display money for animation time
            tempMoneyTotal = pervousMoney + moneyEarnedDuringMissionTemp;
            // Example: 500 already saved and 120 earned shows "500" and "120", with 620 as the
            // target total. The real balance was already saved by addMoney above.
            moneyEarnedToCountDown = moneyEarnedDuringMissionTemp;
            displayMoneyResult.text = pervousMoney.ToString();
            displayMoneyEarnedDuringMission.text = moneyEarnedToCountDown.ToString();

            planeMovement = GameObject.Find("Player").GetComponent<PlaneMovement>();
            // Both the stat and the goal are rounded to whole percents before comparing. Example:
            // an accuracy of 0.796 becomes 80, which meets a 0.8 goal (80).
            int bulletShotStat = Mathf.RoundToInt(planeMovement.GetMissionAccuracyStat() * 100);
            int goalAccuracyTextInt = Mathf.RoundToInt(goalPercentageAccuracy * 100);
            bulletAccuracyText.text = bulletShotStat + "%";
            goalAccuracyText.text = goalAccuracyTextInt + "%";
            if (bulletShotStat >= goalAccuracyTextInt)
            {
                ++newEarnedStarAmount;
                bulletAccuracyText.color = winColorText;
            }
            else
            {
                bulletAccuracyText.color = failColorText;
            }

            int missionHealth = Mathf.RoundToInt(planeMovement.GetMissionHealthStat() * 100);
            int goalHealthTextInt = Mathf.RoundToInt(goalPercentagehealth * 100);
            healthText.text = missionHealth + "%";
            goalHealthText.text = goalHealthTextInt + "%";
            if (missionHealth >= goalHealthTextInt)
            {
                ++newEarnedStarAmount;
                healthText.color = winColorText;
            }
            else
            {
                healthText.color = failColorText;
            }

            // Example: 3 kills against the default goal of 5 gives 0.6.
            enemyKilledPercent = planeMovement.GetMissionEnemyKilledStat() / goalEnemyKilled;

            if (TimerGUI != null)
            {
                TimeText.text = convertToTimeDisplay(TimerGUI.GetComponent<TimerForHUD>().timer);
            }
            else
            {
                TimeText.text = string.Empty;
            }
            if (TimerGUI != null)
            {
                // Example: 45 s against a 60 s goal gives 0.75, which goes to MissionInfo and
                // analytics.
                timePercent = amountOfTime / goalTime;

                goalTimeText.text = convertToTimeDisplay(goalTime);
                // Floor means 60.9 s still counts as 60 and meets a 60 s goal.
                if (Mathf.Floor(amountOfTime) <= goalTime)
                {
                    ++newEarnedStarAmount;
                    TimeText.color = winColorText;
                }
                else
                {
                    TimeText.color = failColorText;
                }
            }
            else
            {
                // Without a timer the time goal counts as exactly met.
                timePercent = 1;
                ++newEarnedStarAmount;
            }


            // Built only on a real completion, so it stays null when the level is skipped before
            // scoring.
            info = new MissionInfo();
            info.percentOfSpeedGoal = timePercent;

        }

        if (skipLevelAndGiveMaxStars == true)
        {
            newEarnedStarAmount = 3;
        }

        // Zero stars leaves the star animator's controller unchanged.
        if (newEarnedStarAmount == 1)
        {
            starsAnimation.GetComponent<Animator>().runtimeAnimatorController = StarAnimation1;
        }

        if (newEarnedStarAmount == 2)
        {
            starsAnimation.GetComponent<Animator>().runtimeAnimatorController = StarAnimation2;
        }

        if (newEarnedStarAmount == 3)
        {
            starsAnimation.GetComponent<Animator>().runtimeAnimatorController = StarAnimation3;
        }

        // With all three stars there is nothing left to buy, so the purchase button is disabled.
        if (newEarnedStarAmount == 3)
        {
            skipToThreeStars.interactable = false;
        }

        FindObjectOfType<StarManager>().SetStarsForLevel(currentMission, newEarnedStarAmount);

        // Medals are checked on a real completion or a top-up, and only for missions after 3. A
        // skip made before scoring never reaches the check.
        if (isJustUnlockingStars || skipLevelAndGiveMaxStars == false)
        {
            if (currentMission > 3)
            {
                FindObjectOfType<MedalController>().CheckProgress(this.planeMovement, this.info);
            }
        }

        // Names and values must line up index by index; both arrays hold 14 entries.
        string[] dataName = { "level_number", "plane_name", "bullets_fired", "accuracy_percentage", "health_percentage", "health_percentage_of_goal", "number_of_stars", 
                                "enemy_percentage", "enemy_percentage_of_goal",
                                "time", "time_percentage_of_goal", "bombs_dropped", "bomb_accuracy_percentage", "stars_paid_for" };
        string[] value;

        PlaneManager pm = FindObjectOfType<PlaneManager>();
        // With no PlaneManager the count is 0, and the enemy percentage is reported as "-1"
        // instead of dividing by zero.
        float enemyCount = pm == null ? 0 : pm.GetNumEnemiesForMission();

        if (isJustUnlockingStars || skipLevelAndGiveMaxStars == false)
        {
            value = new string[] { "" + FindObjectOfType<GameManager>().GetMission(),
                FindObjectOfType<AppManagerGame>().currentPlane, "" + planeMovement.GetTotalBulletsShot(), "" + planeMovement.GetMissionAccuracyStat(), 
                "" + planeMovement.GetMissionHealthStat(), "" + (planeMovement.GetMissionHealthStat()/goalPercentagehealth), "" + newEarnedStarAmount,
                enemyCount == 0 ? "-1" : "" + (planeMovement.GetMissionEnemyKilledStat() / enemyCount), "" + enemyKilledPercent,
                "" + amountOfTime, "" + timePercent, "" + planeMovement.GetNumBombsDropped(), "" + planeMovement.GetBombAccuracy(), "" + numStarsBought};
            SeedAnalytics.GetInstance().ReportValue("mission_succeeded", SeedAnalytics.EncodeValueParameters(dataName, value));
        }
        else
        {
            // Skipped before scoring, so planeMovement may be null and is guarded.
            string[] dataName2 = {"level_number", "plane_name", "accuracy_percentage", "health_percentage", "time" };
            string[] value2 = { "" + FindObjectOfType<GameManager>().GetMission(),
                FindObjectOfType<AppManagerGame>().currentPlane,
                planeMovement == null ? "0" : "" + planeMovement.GetMissionAccuracyStat(), planeMovement == null ? "0" : "" + planeMovement.GetMissionHealthStat(),
                "" + amountOfTime};
            SeedAnalytics.GetInstance().ReportValue("mission_skipped", SeedAnalytics.EncodeValueParameters(dataName2, value2));
        }

        GameObject.Find("AppManager").GetComponent<GameManager>().wonMission = true;

        // The next mission's key still being 0 means this is the first clear. The unlock steps
        // below therefore run once per mission.
        if (SecurePlayerPrefs.GetInt(("MissionComplete" + (currentMission + 1))) == 0)
        {
            //unlocks
            if (currentMission >= 4 && (SecurePlayerPrefs.GetString("Nieuport12BuyableInStore") == string.Empty))
            {
                SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Unlocked");
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Nieuport 12!", "Unlock_Icon");
                GameObject.Find("AppManager").GetComponent<AppManagerGame>().tempPlaneToReturnToInStore = 1;
            }
            if (currentMission >= 12 && (SecurePlayerPrefs.GetString("TriplaneBuyableInStore") == string.Empty))
            {
                SecurePlayerPrefs.SetString("TriplaneBuyableInStore", "Unlocked");
                GameObject.Find("AppManager").GetComponent<AppManagerGame>().tempPlaneToReturnToInStore = 2;
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Sopwith Triplane!", "Unlock_Icon");
            }
            if (currentMission >= 20 && (SecurePlayerPrefs.GetString("CamelBuyableInStore") == string.Empty))
            {
                SecurePlayerPrefs.SetString("CamelBuyableInStore", "Unlocked");
                GameObject.Find("AppManager").GetComponent<AppManagerGame>().tempPlaneToReturnToInStore = 3;
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Sopwith 2F.1 Ship Camel!", "Unlock_Icon");
            }
            if (currentMission >= 28 && (SecurePlayerPrefs.GetString("BristolBuyableInStore") == string.Empty))
            {
                SecurePlayerPrefs.SetString("BristolBuyableInStore", "Unlocked");
                GameObject.Find("AppManager").GetComponent<AppManagerGame>().tempPlaneToReturnToInStore = 4;
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Bristol F.2B Fighter!", "Unlock_Icon");
            }
            if (currentMission >= 36 && (SecurePlayerPrefs.GetString("SnipeBuyableInStore") == string.Empty)) 
            {
                SecurePlayerPrefs.SetString("SnipeBuyableInStore", "Unlocked");
                GameObject.Find("AppManager").GetComponent<AppManagerGame>().tempPlaneToReturnToInStore = 5;
                UserNotifications.AddAndShowNewBasicNotification("You Have Unlocked:", "Sopwith 7F.1 Snipe!", "Unlock_Icon");
            }
            //Special case mission complete
            if (currentMission == 4
                || currentMission == 14 || currentMission == 28)
            {
                SecurePlayerPrefs.SetInt(("MissionComplete" + (currentMission + 1)), 2);
            }
            else
            {
                SecurePlayerPrefs.SetInt(("MissionComplete" + (currentMission + 1)), 1);
                SecurePlayerPrefs.SetInt("DropNewPin", 1);
            }
            if (currentMission == 8)
            {
                SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 4);
            }
            if (currentMission == 21)
            {
                SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 6);
            }
            if (currentMission == 32)
            {
                SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 8);
            }
        }

        // The next flag was just set to 2 on a first clear, so this fires only after the gate was
        // opened earlier and the chapter dialog is still unseen.
        if ((currentMission == 4) && (SecurePlayerPrefs.GetInt("MissionComplete" + (5)) == 1) && SecurePlayerPrefs.GetInt("Dialog0Belgium") == 0)
        {
            GameObject.Find("AppManager").GetComponent<GameManager>().playNewSceneUnlockedName = "Belgium";
            SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 3);
        }
        if ((currentMission == 14) && (SecurePlayerPrefs.GetInt("MissionComplete" + (15)) == 1) && SecurePlayerPrefs.GetInt("Dialog0Flanders") == 0)
        {
            GameObject.Find("AppManager").GetComponent<GameManager>().playNewSceneUnlockedName = "Flanders";
            SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 5);
            
        }
        if ((currentMission == 28) && (SecurePlayerPrefs.GetInt("MissionComplete" + (29)) == 1) && SecurePlayerPrefs.GetInt("Dialog0Western") == 0)
        {
            GameObject.Find("AppManager").GetComponent<GameManager>().playNewSceneUnlockedName = "Western";
            SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 7);

        }

        // Runs last so it sees the completion flags written above and the stars saved through
        // StarManager.
        UnlockBasedOnStars();
    }

    private CurrencyManager currencyMgr;
    /// <summary>
    /// Scans the keys MissionComplete1 to 38 and acts on the first of missions 4, 14 or 28 whose
    /// flag is 2. If StarManager reports the chapter unlocked and its unlock not yet played, it
    /// opens the gate, sets the scene and page, and returns false. Otherwise it marks all pins blue
    /// and returns true, leaving the flag at 2 for a later call. It returns false when no gate is
    /// pending and throws if a gate is found without a StarManager. Example: after clearing mission
    /// 4 with chapter 1 still locked, it returns true.
    /// </summary>
    public static bool UnlockBasedOnStars()
    {
        StarManager manager = FindObjectOfType<StarManager>();
        for (int currMis = 0; currMis <= 37; currMis++)
        {
            if ((SecurePlayerPrefs.GetInt("MissionComplete" + (currMis + 1))) == 2)
            {
                if ((currMis == 4))
                {
                    if (manager.IsChapterUnlocked(1) && manager.HasChapterUnlockPlayed(1) == false)
                    {
                        manager.SetChapterUnlockPlayed(1);
                        GameObject.Find("AppManager").GetComponent<GameManager>().playNewSceneUnlockedName = "Belgium";
                        SecurePlayerPrefs.SetInt("MissionComplete" + (currMis + 1), 1);
                        SecurePlayerPrefs.SetInt("TurnAllPinsBlue", 0);
                        SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 3);
                        SecurePlayerPrefs.SetInt("DropNewPin", 1);

                        return false;
                    }
                    else
                    {
                        SecurePlayerPrefs.SetInt("TurnAllPinsBlue", 1);

                        return true;
                    }
                }
                if ((currMis == 14))
                {
                    if (manager.IsChapterUnlocked(2) && manager.HasChapterUnlockPlayed(2) == false)
                    {
                        manager.SetChapterUnlockPlayed(2);
                        GameObject.Find("AppManager").GetComponent<GameManager>().playNewSceneUnlockedName = "Flanders";
                        SecurePlayerPrefs.SetInt("MissionComplete" + (currMis + 1), 1);
                        SecurePlayerPrefs.SetInt("TurnAllPinsBlue", 0);
                        SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 5);
                        SecurePlayerPrefs.SetInt("DropNewPin", 1);

                        return false;
                    }
                    else
                    {
                        SecurePlayerPrefs.SetInt("TurnAllPinsBlue", 1);

                        return true;
                    }
                }
                if ((currMis == 28) )
                {
                    if (manager.IsChapterUnlocked(3) && manager.HasChapterUnlockPlayed(3) == false)
                    {
                        manager.SetChapterUnlockPlayed(3);
                        GameObject.Find("AppManager").GetComponent<GameManager>().playNewSceneUnlockedName = "Western";
                        SecurePlayerPrefs.SetInt("MissionComplete" + (currMis + 1), 1);
                        SecurePlayerPrefs.SetInt("TurnAllPinsBlue", 0);
                        SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 7);
                        SecurePlayerPrefs.SetInt("DropNewPin", 1);

                        return false;
                    }
                    else
                    {
                        SecurePlayerPrefs.SetInt("TurnAllPinsBlue", 1);

                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The chance falls as missions get flagged and as premium currency grows. The resulting value
    /// is compared with Random.value.
    /// </summary>
    private void RandomFreeWarBondAtEndOfMission()
    {
        // Get the last mission completed
        int lastMissionCompleted = 0;
        int amountOfWarBonds = currencyMgr.GetAmountOfCurrency(1);

        // Finds the highest index from 35 down whose MissionComplete(i+1) flag is set. The value
        // stays 0 if none of those flags is set.
        for (int i = 35; i >= 0; --i)
        {
            if ((SecurePlayerPrefs.GetInt("MissionComplete" + (i + 1))) != 0)
            {
                lastMissionCompleted = i;
                break;
            }
        }


        float percentOfWarBondConverted = (1 - lastMissionCompleted / 36.0f);
        float warBondAmountPercent = (1 - amountOfWarBonds / 5.0f);
        // Example: index 18 and 2 bonds give (0.5 + 0.6) / 2 = 0.55, then × 0.38 ≈ 0.209. Five or
        // more bonds make the second term zero or negative.
        float percentChanceToWin = (percentOfWarBondConverted + warBondAmountPercent) / 2.0f;

        percentChanceToWin *= .38f;

        if (Random.value <= percentChanceToWin)
        {
            string[] names = { "chance_to_get", "warbonds_before", "last_mission_completed" };
            // Reads the balance before the grant below, so "warbonds_before" is the pre-award
            // count.
            string[] values = { "" + percentChanceToWin, "" + currencyMgr.GetAmountOfCurrency("Premium"), "" + lastMissionCompleted };
            SeedAnalytics.GetInstance().ReportValue("free_war_bond", SeedAnalytics.EncodeValueParameters(names, values));
            currencyMgr.ModifyCurrency("Premium", 1);
            UserNotifications.AddAndShowNewBasicNotification("Free War Bond:", "You WON a Free War Bond!", "SelectCoinButton");
        }
    }

    private string ConvertPercentToStars(float percent)
    {
        if (percent > 0.66f)
        {
            return "Three star";
        }
            if (percent < 0.66f && percent > 0.33f)
            {
                return "Two star";
            }
                else
                {
                    return "One star";
                }
    }

    private int ConvertPercentToNumberOfStars(float percent)
    {
        if (percent > 0.66f)
        {
            return 3;
        }
        if (percent < 0.66f && percent > 0.33f)
        {
            return 2;
        }
        else
        {
            return 1;
        }
    }

    void Update()
    {
        // Uses unscaled time, so the 3-second delay still elapses while the game is paused with a
        // time scale of 0.
        if (TempTimer > 3)
        {
            resultsScreenPage.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(resultsScreenPage.GetComponent<RectTransform>().anchoredPosition, resultsScreenPageTargetPos, .05f);
        }
        else
        {
            TempTimer += Time.unscaledDeltaTime;
        }

        // Once the money text's scale passes 0.8, the count is settled in two frames. The first
        // frame pushes pervousMoney above the total, and the next writes the final total and "0"
        // earned. If nothing was earned, both values are equal and the texts are left as set.
        if (displayMoneyResult.GetComponent<RectTransform>().localScale.x > .8f)
        {
            if (tempMoneyTotal > pervousMoney)
            {
                MonoBehaviour.print("money added");

                skipMoneyCountDown();
            }
            if (tempMoneyTotal < pervousMoney)
            {
                displayMoneyResult.text = tempMoneyTotal.ToString();
                displayMoneyEarnedDuringMission.text = "0";
            }
        }
    }

    /// <summary>
    /// Example: 125.7 s gives "2:05"; minutes are not padded, seconds are padded to two digits.
    /// </summary>
    string convertToTimeDisplay(float timeInSec)
    {
        string minutes = Mathf.Floor(timeInSec / 60).ToString();
        string seconds = Mathf.Floor(timeInSec % 60f).ToString("00");

        string curTimeDisplay = minutes + ":" + seconds;
        return curTimeDisplay;
    }

    public void skipMoneyCountDown()
    {
        if (tempMoneyTotal > pervousMoney)
        {
            // The +1 makes pervousMoney strictly greater, so Update's second branch writes the
            // final total on the following frame.
            pervousMoney = tempMoneyTotal + 1;
        }
    }

    /// <summary>
    /// True only during a top-up call. It lets the medal check and the full "mission_succeeded"
    /// report run even though the skip flag is set.
    /// </summary>
    private bool isJustUnlockingStars = false;
    /// <summary>
    /// Example: buying after earning 1 star records 2; a skip before scoring records 0.
    /// </summary>
    private int numStarsBought = 0;

    /// <summary>
    /// Costs 10 premium. When the balance is short, it only opens the premium store and grants
    /// nothing.
    /// </summary>
    public void SkipLevelWithPremium()
    {
        // Reset first, so a failed purchase leaves no stale top-up state for the next
        // ActivateResultScreen call.
        isJustUnlockingStars = false;
        numStarsBought = 0;
        int premiumThatDoesNotHappenToBeTheOceanFrontStoreForCRyingOut = 10;
        if (currencyMgr == null)
        {
            currencyMgr = FindObjectOfType<CurrencyManager>();
        }
        if (currencyMgr.GetAmountOfCurrency(1) < premiumThatDoesNotHappenToBeTheOceanFrontStoreForCRyingOut)
        {
			GameObject.Find("CanvasPremium").GetComponent<SeedStore>().ShowStore();
        }
        else
        {
            currencyMgr.SpendCurrency("Premium", premiumThatDoesNotHappenToBeTheOceanFrontStoreForCRyingOut);
            skipLevelAndGiveMaxStars = true;
            if(hasPlayedAlready)
            {
                isJustUnlockingStars = true;
                // Computed before ActivateResultScreen forces newEarnedStarAmount to 3, so it
                // captures the stars actually bought.
                numStarsBought = 3 - newEarnedStarAmount;
                dontReplayResultScreenAnimation = true;
                skipToThreeStars.gameObject.GetComponent<Animator>().Play("WarbondToCheckmark");
                ActivateResultScreen();
            }
            else
            {
                // Not shown yet, so this first run scores nothing and goes straight to 3 stars
                // with a "mission_skipped" report.
                ActivateResultScreen();
            }
        }
    }

    /// <summary>
    /// Set by ActivateResultScreen, so a purchase made afterwards becomes a top-up.
    /// </summary>
    private bool hasPlayedAlready = false;
}
