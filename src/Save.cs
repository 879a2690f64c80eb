/*
 * Stores game state in PlayerPrefs and reads it back. savePlayerData writes PlaneMaster's money,
 * plane, attribute and skill values plus UIManager's level index and difficulty flags.
 * getPlayerData reads the same keys and derives Master's difficulty from the first flag that is
 * set. setPlaneLuck and getPlaneLuck do the same for the plane buy and luck arrays, and
 * setIntegral and getIntegral keep a top-ten score table. Key names must match in each writer and
 * reader pair, and both player-data methods need an object tagged Manager that carries a
 * UIManager.
 */
using UnityEngine;

public class Save : MonoBehaviour
{
	/// <summary>
	/// Slots 0 to 9 hold the stored table; slot 10 holds the incoming score while it is being
	/// sorted.
	/// </summary>
	static public int[] integral = new int[11];
	static public int levelIndex = 0;
	
	static public void savePlayerData()
	{
		//shop
		PlayerPrefs.SetInt("money",PlaneMaster.money);
		PlayerPrefs.SetInt("totalScores", PlaneMaster.totalScores);
		
		//game
		PlayerPrefs.SetInt("Index",PlaneMaster.Index);
		PlayerPrefs.SetInt("Life",PlaneMaster.Life);	
		PlayerPrefs.SetInt("Health",PlaneMaster.Health);
		PlayerPrefs.SetInt("PowerLevel",PlaneMaster.PowerLevel);
		
		PlayerPrefs.SetInt("powerType",(int)PlaneMaster.powerType);
		
		// The index is appended to each key, e.g. "_attribute_DEF2" for element 2, so the reader
		// must loop over the same length.
		for(int a = 0; a < PlaneMaster._attribute.Length; a++)
		{
			PlayerPrefs.SetInt("_attribute_DEF" + a,PlaneMaster._attribute[a].DEF);
			PlayerPrefs.SetInt("_attribute_DEX" + a, PlaneMaster._attribute[a].DEX);
			PlayerPrefs.SetInt("_attribute_POW" + a, PlaneMaster._attribute[a].POW);
			PlayerPrefs.SetInt("_attribute_damage" + a, PlaneMaster._attribute[a].DAMAGE);
		}
		
		PlayerPrefs.SetInt("Miss",PlaneMaster.Miss);
		PlayerPrefs.SetInt("Armoured",PlaneMaster.Armoured);
		PlayerPrefs.SetInt("Power",PlaneMaster.Power);
		
		PlayerPrefs.SetInt("SkillDeathWarrant",PlaneMaster.SkillDeathWarrant);
		PlayerPrefs.SetInt("SkillElectronicInterference",PlaneMaster.SkillElectronicInterference);
		PlayerPrefs.SetInt("SkillFission",PlaneMaster.SkillFission);
		PlayerPrefs.SetInt("SkillSelfHealing",PlaneMaster.SkillSelfHealing);
		PlayerPrefs.SetInt("SkillShield",PlaneMaster.SkillShield);
		
		UIManager theUIManager = GameObject.FindWithTag("Manager").GetComponent<UIManager>();
		
		PlayerPrefs.SetInt("levelIndex",UIManager._levelIndex);
		
		for(int a = 0; a < theUIManager._difficulty.Length; a++)
		{
			// PlayerPrefs has no bool type, so each flag is stored as 1 or 0.
			PlayerPrefs.SetInt("_difficulty" + a,theUIManager._difficulty[a]?1:0);
		}


        // These flags are written on every save and are not read back in this class.
        PlayerPrefs.SetInt("firstRun", 1);
		
		PlayerPrefs.SetInt("isSave",1);
	}
	
	static public void getPlayerData()
	{
			
		//shop
		PlaneMaster.money = PlayerPrefs.GetInt("money");
		PlaneMaster.totalScores = PlayerPrefs.GetInt("totalScores");
		
		//game
		PlaneMaster.Index = PlayerPrefs.GetInt("Index");
		
		PlaneMaster.Life = PlayerPrefs.GetInt("Life");	
		PlaneMaster.Health = PlayerPrefs.GetInt("Health");
        PlaneMaster.PowerLevel = PlayerPrefs.GetInt("PowerLevel");
		
		PlaneMaster.powerType = (PowerType)PlayerPrefs.GetInt("powerType");
		
		for (int a = 0; a < PlaneMaster._attribute.Length; a++)
		{
			PlaneMaster._attribute[a].DEF = PlayerPrefs.GetInt("_attribute_DEF" + a);
			PlaneMaster._attribute[a].DEX = PlayerPrefs.GetInt("_attribute_DEX" + a);
			PlaneMaster._attribute[a].POW = PlayerPrefs.GetInt("_attribute_POW" + a);
			PlaneMaster._attribute[a].DAMAGE = PlayerPrefs.GetInt("_attribute_damage" + a);
		}
		
		PlaneMaster.Miss = PlayerPrefs.GetInt("Miss");
		PlaneMaster.Armoured = PlayerPrefs.GetInt("Armoured");
		PlaneMaster.Power = PlayerPrefs.GetInt("Power");
		
		PlaneMaster.SkillDeathWarrant = PlayerPrefs.GetInt("SkillDeathWarrant");
		PlaneMaster.SkillElectronicInterference = PlayerPrefs.GetInt("SkillElectronicInterference");
		PlaneMaster.SkillFission = PlayerPrefs.GetInt("SkillFission");
		PlaneMaster.SkillSelfHealing = PlayerPrefs.GetInt("SkillSelfHealing");
		PlaneMaster.SkillShield = PlayerPrefs.GetInt("SkillShield");
		
		UIManager theUIManager = GameObject.FindWithTag("Manager").GetComponent<UIManager>();
		
		
		UIManager._levelIndex = PlayerPrefs.GetInt("levelIndex");
		
		theUIManager._selectPlaneIndex = PlaneMaster.Index;
		
		for(int a = 0; a < theUIManager._difficulty.Length; a++)
		{
			theUIManager._difficulty[a] = PlayerPrefs.GetInt("_difficulty" + a) == 1? true : false;	
		}

		// Only the first true flag counts. For example, flags false, true, true give normal with
		// facilityValue 1.5. If every flag is false, Master is left unchanged.
		for(int a = 0; a < theUIManager._difficulty.Length; a++)
		{
			if (theUIManager._difficulty[a])
			{
				if(a == 0)
				{
					Master.gamelevel = GameLevel.easy;
                    Master.facilityValue = 1;
				}
			
				if(a == 1)
				{
					Master.gamelevel = GameLevel.normal;
					Master.facilityValue = 1.5f;
				}
			
				if(a == 2)
				{
					Master.gamelevel = GameLevel.hard;
					Master.facilityValue = 2;
				} 
				
				break;
			}
		}
		
    }

	static public void setPlaneLuck()
	{
			for(int a = 0; a < PlaneMaster.UNPlaneBuy.Length; a++)
			{
				PlayerPrefs.SetInt("UNPlaneBuy" + a,PlaneMaster.UNPlaneBuy[a]);
				PlayerPrefs.SetInt("UNPlaneLuck" + a,PlaneMaster.UNPlaneLuck[a]);
			}
			
			PlayerPrefs.SetInt("promptPlaneLuck",PlaneMaster.promptPlaneLuck);
			PlayerPrefs.SetInt("promptPlaneLuckIndex",PlaneMaster.promptPlaneLuckIndex);
			PlayerPrefs.SetInt("lostLevelLuck",PlaneMaster.lostLevelLuck);
	}
	
	static public void getPlaneLuck()
	{
		// The count is fixed at 4 here. With no saved data, plane 0 loads 1 for both arrays and
		// planes 1 to 3 load 0.
		for(int a = 0; a < 4; a++)
		{
		    if(a == 0)
		    {
		        PlaneMaster.UNPlaneBuy[a] = PlayerPrefs.GetInt("UNPlaneBuy" + a,1);
		        PlaneMaster.UNPlaneLuck[a] = PlayerPrefs.GetInt("UNPlaneLuck" + a,1);
		    }else{
                PlaneMaster.UNPlaneBuy[a] = PlayerPrefs.GetInt("UNPlaneBuy" + a,0);
		        PlaneMaster.UNPlaneLuck[a] = PlayerPrefs.GetInt("UNPlaneLuck" + a,0);
		    }
		}
		
		PlaneMaster.promptPlaneLuck = PlayerPrefs.GetInt("promptPlaneLuck",0);
		PlaneMaster.promptPlaneLuckIndex = PlayerPrefs.GetInt("promptPlaneLuckIndex",0);
		PlaneMaster.lostLevelLuck = PlayerPrefs.GetInt("lostLevelLuck",0);
	}
	
    /// <summary>
    /// Loads the stored table, puts totalScores into slot 10, sorts all 11 descending, and stores
    /// only the top 10, so the lowest drops off. Example: scores 50,30,…,0 with a run of 40 become
    /// 50,40,30,…
    /// </summary>
    static public void setIntegral()
    {
	    getIntegral();
	    integral[10] = PlaneMaster.totalScores;
	    
	    // Pass a swaps any larger later value into slot a, so slot a ends up holding the maximum
	    // of slots a to 10. Slot 10 keeps the smallest value and is never saved.
	    for(int a = 0 ; a < 10; a++)
	    {
		    for(int b = a;b < 11; b++)
		    {
			    if(integral[a] < integral[b])
			    {
				    int larger = integral[b];
				    integral[b] = integral[a];
				    integral[a] = larger;
			    }
		    }
	    }
	    
	    for(int a = 0; a < 10; a++)
	    {
		    PlayerPrefs.SetInt("integral" + a ,integral[a]);
	    }
    }
    static public void getIntegral()
    {
		for(int a = 0 ; a < 10; a++)
	    {
			// The current slot value is the default, so a missing key leaves the slot as it is (0
			// on first use).
			integral[a] = PlayerPrefs.GetInt("integral" + a ,integral[a]);
		}
	}
}
