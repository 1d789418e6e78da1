/*
 * Shows each medal's earned rank on 3D renderers, one main and one secondary renderer per
 * MedalType, and schedules rank-up animations. Start tags every main renderer's TriggerNewMaterial
 * with its type, then UpdateMedalDisplay picks materials from each medal's level and from which
 * rank animations are no longer available. CheckAnimations starts staggered animations for pending
 * ranks, and TriggerNewMaterial.TriggerNewMat calls back into UpgradeMaterial, which marks all
 * earned ranks finished and redraws. All three methods walk MedalType from ACCURACY to STARS and
 * index both renderer arrays by the enum value, so the arrays must follow the enum order.
 */
using UnityEngine;

public class MedalDisplay : MonoBehaviour {

	public Renderer[] medalRenderers;
	public Renderer[] secondaryRenderers;

	public Material lockedMat;
	/// <summary>
	/// Indexed by zero-based rank; UpdateMedalDisplay shows rankMats[i] for the highest played rank
	/// i, so it needs one entry per rank of the medal with the most ranks.
	/// </summary>
	public Material[] rankMats;
	public Material secondMat;

	// Use this for initialization
	void Start () {
		for(int i = 0; i < medalRenderers.Length; i++)
		{
			// The renderer's array index becomes its MedalType, so slot 0 is ACCURACY and so on;
			// every main renderer must carry a TriggerNewMaterial.
			medalRenderers[i].GetComponent<TriggerNewMaterial>().type = (MedalType)i;
		}

		UpdateMedalDisplay();
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void UpgradeMaterial(MedalType _type)
	{
		// Each branch fetches the one scene instance of that medal class; a medal missing from the
		// scene leaves medal null and the loop below throws.
		MedalBase medal = null;
		if(_type == MedalType.ACCURACY)
		{
			medal = (AccuracyMedal)FindObjectOfType(typeof(AccuracyMedal));
		}
		else if(_type == MedalType.HEALTH)
		{
			medal = (HealthMedal)FindObjectOfType(typeof(HealthMedal));
		}
		else if(_type == MedalType.KILLS)
		{
			medal = (KillsMedal)FindObjectOfType(typeof(KillsMedal));
		}
		else if(_type == MedalType.SPEED)
		{
			medal = (SpeedMedal)FindObjectOfType(typeof(SpeedMedal));
		}
		else if(_type == MedalType.ACE)
		{
			medal = (AceMedal)FindObjectOfType(typeof(AceMedal));
		}
		else if(_type == MedalType.ALLY)
		{
			medal = (AllyProtectMedal)FindObjectOfType(typeof(AllyProtectMedal));
		}
		else if(_type == MedalType.BOMBING)
		{
			medal = (BombingMedal)FindObjectOfType(typeof(BombingMedal));
		}
		else if(_type == MedalType.BOSSES)
		{
			medal = (BossMedal)FindObjectOfType(typeof(BossMedal));
		}
		else if(_type == MedalType.NO_RELOAD)
		{
			// NO_RELOAD is served by MultikillMedal here and in the other two lookups of this
			// class.
			medal = (MultikillMedal)FindObjectOfType(typeof(MultikillMedal));
		}
		else if(_type == MedalType.STARS)
		{
			medal = (StarsMedal)FindObjectOfType(typeof(StarsMedal));
		}

		// Marking ranks 0 to level-1 as finished lets UpdateMedalDisplay below find the top rank
		// and show its material.
		for(int i = 0; i < medal.GetCurLevel(); i++)
		{
			medal.MarkAnimFinished(i);
		}
		UpdateMedalDisplay();
	}

	public void CheckAnimations()
	{
		// Shared by all medals, so delays keep growing from one medal to the next: three pending
		// ranks in total start at 0, 0.4 and 0.8 seconds.
		int numAnimationsPlayed = 0;
		for(MedalType type = MedalType.ACCURACY; type <= MedalType.STARS; type++)
		{
			MedalBase medal = null;
			if(type == MedalType.ACCURACY)
			{
				medal = (AccuracyMedal)FindObjectOfType(typeof(AccuracyMedal));
			}
			else if(type == MedalType.HEALTH)
			{
				medal = (HealthMedal)FindObjectOfType(typeof(HealthMedal));
			}
			else if(type == MedalType.KILLS)
			{
				medal = (KillsMedal)FindObjectOfType(typeof(KillsMedal));
			}
			else if(type == MedalType.SPEED)
			{
				medal = (SpeedMedal)FindObjectOfType(typeof(SpeedMedal));
			}
			else if(type == MedalType.ACE)
			{
				medal = (AceMedal)FindObjectOfType(typeof(AceMedal));
			}
			else if(type == MedalType.ALLY)
			{
				medal = (AllyProtectMedal)FindObjectOfType(typeof(AllyProtectMedal));
			}
			else if(type == MedalType.BOMBING)
			{
				medal = (BombingMedal)FindObjectOfType(typeof(BombingMedal));
			}
			else if(type == MedalType.BOSSES)
			{
				medal = (BossMedal)FindObjectOfType(typeof(BossMedal));
			}
			else if(type == MedalType.NO_RELOAD)
			{
				medal = (MultikillMedal)FindObjectOfType(typeof(MultikillMedal));
			}
			else if(type == MedalType.STARS)
			{
				medal = (StarsMedal)FindObjectOfType(typeof(StarsMedal));
			}

			for(int i = 0; i < medal.rankRewards.Length; i++)
			{
				if(medal.IsAnimationAvailable(i))
				{
					// A medal with several pending ranks calls the same renderer again, and the
					// later call replaces the earlier delay, so it animates once at the later
					// time.
					medalRenderers[(int)type].GetComponent<TriggerNewMaterial>().PlayAnimationDelayed(numAnimationsPlayed * 0.4f);
					numAnimationsPlayed++;
				}
			}
		}
	}

	public void UpdateMedalDisplay()
	{
		for(MedalType type = MedalType.ACCURACY; type <= MedalType.STARS; type++)
		{
			MedalBase medal = null;
			if(type == MedalType.ACCURACY)
			{
				medal = (AccuracyMedal)FindObjectOfType(typeof(AccuracyMedal));
			}
			else if(type == MedalType.HEALTH)
			{
				medal = (HealthMedal)FindObjectOfType(typeof(HealthMedal));
			}
			else if(type == MedalType.KILLS)
			{
				medal = (KillsMedal)FindObjectOfType(typeof(KillsMedal));
			}
			else if(type == MedalType.SPEED)
			{
				medal = (SpeedMedal)FindObjectOfType(typeof(SpeedMedal));
			}
			else if(type == MedalType.ACE)
			{
				medal = (AceMedal)FindObjectOfType(typeof(AceMedal));
			}
			else if(type == MedalType.ALLY)
			{
				medal = (AllyProtectMedal)FindObjectOfType(typeof(AllyProtectMedal));
			}
			else if(type == MedalType.BOMBING)
			{
				medal = (BombingMedal)FindObjectOfType(typeof(BombingMedal));
			}
			else if(type == MedalType.BOSSES)
			{
				medal = (BossMedal)FindObjectOfType(typeof(BossMedal));
			}
			else if(type == MedalType.NO_RELOAD)
			{
				medal = (MultikillMedal)FindObjectOfType(typeof(MultikillMedal));
			}
			else if(type == MedalType.STARS)
			{
				medal = (StarsMedal)FindObjectOfType(typeof(StarsMedal));
			}

			int level = medal.GetCurLevel();
			bool foundLevel = false;

			// Walks down from the top earned rank to the highest one whose animation is no longer
			// available. Example: level 3 with rank index 2 still available and 1 not stops at i =
			// 1, shows rankMats[1] and turns particles on because a higher rank is still pending.
			for(int i = level - 1; i >= 0; i--)
			{
				if(!medal.IsAnimationAvailable(i))
				{
					if(i != level - 1)
					{
						medalRenderers[(int)type].GetComponent<TriggerNewMaterial>().SetParticlesActive(true);
					}
					foundLevel = true;
					// Slot 0 gets the rank material and every other slot gets secondMat; the same
					// array goes to both the main and the secondary renderer.
					Material[] arr = new Material[medalRenderers[(int)type].materials.Length];
					for(int j = 0; j < arr.Length; j++)
					{
						if(j == 0)
						{
							arr[j] = rankMats[i];
						}
						else
						{
							arr[j] = secondMat;
						}
					}
					secondaryRenderers[(int)type].materials = arr;
						medalRenderers[(int)type].materials = arr;
						break;
				}
			}
			// No earned rank has been played yet: every slot shows lockedMat, and particles flag
			// pending ranks whenever the level is above zero.
			if(!foundLevel)
			{
				if(level != 0)
				{
					medalRenderers[(int)type].GetComponent<TriggerNewMaterial>().SetParticlesActive(true);
				}

				Material[] arr = new Material[medalRenderers[(int)type].materials.Length];
				for(int i = 0; i < arr.Length; i++)
				{
					arr[i] = lockedMat;
				}
				secondaryRenderers[(int)type].materials = arr;
				medalRenderers[(int)type].materials = arr;
			}
		}
	}
}
