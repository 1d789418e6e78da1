/*
 * Restores player progress from a server-held save. AttemptSaveRecovery starts one request, Update
 * polls it until it leaves SENT, and OnRequestFinished parses the reply with ProcessSaveData
 * before reporting the result. Parsing merges tokens into local state: it keeps the larger of
 * stored and recovered values for currency, stars and upgrades, and marks purchases and unlocks.
 * It then derives mission completion, page unlocks and store unlocks from the highest mission
 * number seen. On success the Book scene is loaded.
 */
using UnityEngine;
using System;
using UnityEngine.Events;

public class SaveRecoveryManager : MonoBehaviour, SproutServerResponseHandler
{
	/// <summary>
	/// Non-null while a recovery is in flight. AttemptSaveRecovery ignores calls until it is
	/// cleared.
	/// </summary>
	private SproutServerRequest request;
	private SproutManager sproutManager;

	// Use this for initialization
	void Start ()
	{
		sproutManager = FindObjectOfType<SproutManager>();
	}

	void Update()
	{
		// Any status other than SENT counts as done, including a FAILED status forced by
		// CancelRequest.
		if (request != null && request.status != SproutServerRequestStatus.SENT)
		{
			OnRequestFinished(request);
		}
	}

	public void CancelRequest()
	{
		if (request != null)
		{
			// The handler is detached and the status forced to FAILED, then handled at once so the
			// error notice replaces the waiting one.
			request.responseHandler = null;
			request.status = SproutServerRequestStatus.FAILED;
			OnRequestFinished(request);
		}
	}
	
	public void AttemptSaveRecovery()
	{
		if (request == null)
		{
			UserNotifications.AddNewNotification("Recovering Save...", "Please wait while we recover your save.", "InfoButton", true);
			UserNotifications.AddButton("Cancel", CancelRequest, true);
			UserNotifications.ForceShowNotification();

			request = sproutManager.AttemptSaveRecovery(this);
		}
	}
	
	public void OnRequestFinished(SproutServerRequest _request)
	{
		// Hide the waiting notice before showing the result.
		UserNotifications.HideNotification();
		// request is cleared at the end of handling, so repeat calls for the same result do
		// nothing.
		if (request != null)
		{
			if (_request.status == SproutServerRequestStatus.FINISHED)
			{
				// A false parse result rewrites the status to FAILED, so the single check below
				// picks the notice.
				if (!ProcessSaveData(_request.textResponse)) _request.status = SproutServerRequestStatus.FAILED;
				else
				{
					Application.LoadLevel("Book");
				}
			}
			
			if (_request.status == SproutServerRequestStatus.FINISHED)
			{
				UserNotifications.AddNewNotification("Save Recovered!", "Your save data was successfully updated!", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
			}
			else
			{
				UserNotifications.AddNewNotification("Error recovering save", "We were unable to recover your save at this time.", "InfoButton", true);
				UserNotifications.AddDismissButton("Ok", true);
				UserNotifications.ForceShowNotification();
			}

			request = null;
		}
	}

	private bool ProcessSaveData(string _save)
	{
		// The reply is a flat token stream, and each keyword consumes a fixed number of following
		// tokens. For example, "coins 500 level 3 2" raises coins to at least 500 and level 3 to
		// at least 2 stars.
		string[] saveValues = _save.Split(' ');

		CurrencyManager currencyManager = FindObjectOfType<CurrencyManager>();
		StarManager starManager = FindObjectOfType<StarManager>();
		MedalController medalController = FindObjectOfType<MedalController>();

		int i = 0;
		int highestMissionFound = 0;

		for (; i < saveValues.Length ; i++)
		{
			if (saveValues[i] == "coins")
			{
				int coins = 0;
				if (int.TryParse(saveValues[++i], out coins))
				{
					// Coins are written to currency index 0 and warbonds to 1. The larger of local
					// and recovered amounts wins, so recovery never lowers a balance.
					currencyManager.SetCurrency(0, Mathf.Max(coins, currencyManager.GetAmountOfCurrency(0)));
				}
			}
			else if (saveValues[i] == "warbonds")
			{
				int warbonds = 0;
				if (int.TryParse(saveValues[++i], out warbonds))
				{
					currencyManager.SetCurrency(1, Mathf.Max(warbonds, currencyManager.GetAmountOfCurrency(1)));
				}
			}
			else if (saveValues[i] == "plane")
			{
				// Marks the named plane as purchased under the key name + "BuyableInStore".
				SecurePlayerPrefs.SetString(saveValues[++i] + "BuyableInStore", "Purchased");
			}
			else if (saveValues[i] == "level")
			{
				int level = 0;
				int stars = 0;
				// If the level token fails to parse, its stars token is left behind and later
				// skipped as an unknown word. Level stays 0 and cannot raise highestMissionFound.
				if (int.TryParse(saveValues[++i], out level))
				{
					if (int.TryParse(saveValues[++i], out stars))
					{
						starManager.SetStarsForLevel(level, Mathf.Max(stars, starManager.GetStarsForLevel(level)));
					}
				}
				// The level counts toward the highest mission even when its stars token failed to
				// parse.
				highestMissionFound = Mathf.Max(highestMissionFound, level);
			}
			else if (saveValues[i] == "upgrade")
			{
				string plane = saveValues[++i];
				string characteristic = saveValues[++i];
				int upgrade = 0;
				if (int.TryParse(saveValues[++i], out upgrade))
				{
					// Stored under the plane + characteristic key, keeping the higher of local and
					// recovered levels.
					int nonPrefixedValue = SecurePlayerPrefs.HasKey(plane + characteristic) ? SecurePlayerPrefs.GetInt(plane + characteristic) : 0;
					SecurePlayerPrefs.SetInt(plane + characteristic, Mathf.Max(upgrade, nonPrefixedValue));
				}
			}
			else if (saveValues[i] == "special")
			{
				SecurePlayerPrefs.SetInt(saveValues[++i] + "BonusUnlocked", 1);
			}
			else if (saveValues[i] == "skin")
			{
				string plane = saveValues[++i];				
				int skinNumber = 0;			
				if (int.TryParse(saveValues[++i], out skinNumber))
				{
					// A skin is unlocked by setting its price to 0. For example, plane X skin 2
					// writes PaintXPrice2 = 0.
					SecurePlayerPrefs.SetInt("Paint" + plane + "Price" + skinNumber, 0);
				}
			}
			else if (saveValues[i] == "reticle")
			{
				// Consumes a plane token and a number; only the number goes into the
				// CrossHairPrice key.
				string plane = saveValues[++i];
				int reticleNumber = 0;			
				if (int.TryParse(saveValues[++i], out reticleNumber))
				{
					SecurePlayerPrefs.SetInt("CrossHairPrice" + reticleNumber, 0);
				}
			}
			else if (saveValues[i] == "medal")
			{
				string medalName = saveValues[++i];
				int medalRank = 0;
				if (int.TryParse(saveValues[++i], out medalRank))
				{
					for (int j = 0; j < medalController.medals.Length; j++)
					{
						// Compared with spaces removed, since tokens are split on spaces and
						// cannot contain any.
						if (medalController.medals[j].displayName.Replace(" ", string.Empty) == medalName)
						{
							SecurePlayerPrefs.SetInt(medalController.medals[j].prefsName, medalRank);
							// Rank 0 stores count 0. Rank r > 0 stores the minimum count for index
							// r-1, so rank 2 uses GetMinCountForRank(1).
							SecurePlayerPrefs.SetInt(medalController.medals[j].prefsName + "_count", medalRank > 0 ? medalController.medals[j].GetMinCountForRank(medalRank - 1) : 0);							
							
							// The companion keys are seeded with empty strings only when absent,
							// so existing local data is kept.
							if (!SecurePlayerPrefs.HasKey(medalController.medals[j].prefsName + "_rewards"))
							{
								SecurePlayerPrefs.SetString(medalController.medals[j].prefsName + "_rewards", string.Empty);
							}
							
							if (!SecurePlayerPrefs.HasKey(medalController.medals[j].prefsName + "_missions"))
							{
								SecurePlayerPrefs.SetString(medalController.medals[j].prefsName + "_missions", string.Empty);
							}
							
							if (!SecurePlayerPrefs.HasKey(medalController.medals[j].prefsName + "_anim"))
							{
								SecurePlayerPrefs.SetString(medalController.medals[j].prefsName + "_anim", string.Empty);
							}
						}
					}
				}
			}
		}

		// Every mission up to the highest seen is marked complete, and any with zero stars gets 3.
		// For example, highest 5 completes missions 1 to 5.
		for (int mission = 1; mission <= highestMissionFound; mission++)
		{
			SecurePlayerPrefs.SetInt("MissionComplete" + mission, 1);

			if (starManager.GetStarsForLevel(mission) == 0)
			{
				starManager.SetStarsForLevel(mission, 3);
			}

			// Missions 4, 14 and 28 mark chapter unlocks 1, 2 and 3 as played.
			if (mission == 4)
			{
				starManager.SetChapterUnlockPlayed(1);
			}

			if (mission == 14)
			{
				starManager.SetChapterUnlockPlayed(2);
			}
			
			if (mission == 28)
			{
				starManager.SetChapterUnlockPlayed(3);
			}
		}

		// After mission 4, 14 or 28 the next mission gets value 2. Otherwise it gets 1, plus the
		// DropNewPin flag. A highest of 0 writes MissionComplete1 = 1.
		if (highestMissionFound == 4 || highestMissionFound == 14 || highestMissionFound == 28)
		{
			SecurePlayerPrefs.SetInt("MissionComplete" + (highestMissionFound + 1), 2);
		}
		else
		{
			SecurePlayerPrefs.SetInt("MissionComplete" + (highestMissionFound + 1), 1);
			SecurePlayerPrefs.SetInt("DropNewPin", 1);
		}

		// Pages unlock by threshold. For example, highest 14 unlocks pages 3, 4 and 5.
		if (highestMissionFound >= 4) starManager.SetPageUnlocked(3);
		if (highestMissionFound >= 8) starManager.SetPageUnlocked(4);
		if (highestMissionFound >= 14) starManager.SetPageUnlocked(5);
		if (highestMissionFound >= 21) starManager.SetPageUnlocked(6);
		if (highestMissionFound >= 28) starManager.SetPageUnlocked(7);
		if (highestMissionFound >= 32) starManager.SetPageUnlocked(8);

		// Only the exact values 8, 21 and 32 request a page turn.
		if (highestMissionFound == 8)
		{
			SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 4);
		}
		else if (highestMissionFound == 21)
		{
			SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 6);
		}
		else if (highestMissionFound == 32)
		{
			SecurePlayerPrefs.SetInt("turnToNewUnlockedPage", 8);
		}

		// Store unlocks apply only while the key is still empty, so a Purchased entry is never
		// overwritten. The thresholds are 4, 12, 20, 28 and 36.
		if (highestMissionFound >= 4 && SecurePlayerPrefs.GetString("Nieuport12BuyableInStore") == string.Empty)
		{
			SecurePlayerPrefs.SetString("Nieuport12BuyableInStore", "Unlocked");
		}

		if (highestMissionFound >= 12 && SecurePlayerPrefs.GetString("TriplaneBuyableInStore") == string.Empty)
		{
			SecurePlayerPrefs.SetString("TriplaneBuyableInStore", "Unlocked");
		}

		if (highestMissionFound >= 20 && SecurePlayerPrefs.GetString("CamelBuyableInStore") == string.Empty)
		{
			SecurePlayerPrefs.SetString("CamelBuyableInStore", "Unlocked");
		}

		if (highestMissionFound >= 28 && SecurePlayerPrefs.GetString("BristolBuyableInStore") == string.Empty)
		{
			SecurePlayerPrefs.SetString("BristolBuyableInStore", "Unlocked");
		}

		if (highestMissionFound >= 36 && SecurePlayerPrefs.GetString("SnipeBuyableInStore") == string.Empty)
		{
			SecurePlayerPrefs.SetString("SnipeBuyableInStore", "Unlocked");
		}

		return true;
	}
}
