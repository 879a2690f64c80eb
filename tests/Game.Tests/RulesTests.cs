/*
 * Calls PlaneMaster's price, limit and stat rules and Save's PlayerPrefs tables directly, without
 * going through any menu. The constructor runs before each test and resets the static state, then
 * rebuilds six plane attribute entries and new player data for plane 0. All of this state is
 * static, which is why the assembly attribute below turns off parallel test runs.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>PlaneMaster's prices and limits, and Save's tables kept in PlayerPrefs.</summary>
public class RulesTests
{
	public RulesTests()
	{
		// Statics are reset before Host.Start and NewPlayerData, so every test begins from the
		// same new-player values.
		Play.ResetStatics();
		Host.Start(new List<KeyValuePair<string, System.Action>>(), null);
		PlaneMaster._attribute = new Attribute[6];
		PlaneMaster.Index = 0;
		PlaneMaster.NewPlayerData();
	}

	[Fact]
	public void SkillsCost800Plus200PerLevelUpToFive()
	{
		// 999 buys shield level 1 for 800, leaving 199. Level 2 costs 1000, so 999 is refused and
		// 1000 is accepted. Level 5 is the limit.
		PlaneMaster.money = 999;
		Assert.True(PlaneMaster.IsBuySkillShield());
		PlaneMaster.UpSkillShield();
		Assert.Equal(199, PlaneMaster.money);
		Assert.Equal(1, PlaneMaster.SkillShield);
		PlaneMaster.money = 999;
		Assert.False(PlaneMaster.IsBuySkillShield());
		PlaneMaster.money = 1000;
		Assert.True(PlaneMaster.IsBuySkillShield());
		PlaneMaster.money = 99999;
		PlaneMaster.SkillShield = 5;
		Assert.False(PlaneMaster.IsBuySkillShield());
		PlaneMaster.SkillSelfHealing = 5;
		// At SkillSelfHealing level 5, the skill's cooldown is 20.
		Assert.Equal(20, PlaneMaster.getSkillSelfHealingCD());
	}

	[Fact]
	public void AttributesCost600TimesTheNewLevelUpToFive()
	{
		PlaneMaster.money = 10000;
		// POW starts at 1, so raising it to 2 costs 600 × 2 = 1200. DEF starts at 0, so raising it
		// to 1 costs 600.
		PlaneMaster.AddAttributePOW();
		Assert.Equal(2, PlaneMaster._attribute[0].POW);
		Assert.Equal(10000 - 1200, PlaneMaster.money);
		PlaneMaster.AddAttributeDEF();
		Assert.Equal(10000 - 1200 - 600, PlaneMaster.money);
		PlaneMaster._attribute[0].DEX = 5;
		Assert.True(PlaneMaster.AttributeDEXIsFull());
		Assert.False(PlaneMaster.AttributePOWIsFull());
	}

	[Fact]
	public void PowerAndLivesStopAtTheirLimits()
	{
		PlaneMaster.money = 10000;
		// Power level 2 costs 1000. Level 5 is full, and level 1 cannot go lower.
		Assert.True(PlaneMaster.PowerUp());
		Assert.Equal(2, PlaneMaster.PowerLevel);
		Assert.Equal(9000, PlaneMaster.money);
		PlaneMaster.PowerLevel = 5;
		Assert.False(PlaneMaster.PowerUp());
		Assert.True(PlaneMaster.PowerLevelIsFull());
		PlaneMaster.PowerLevel = 1;
		Assert.False(PlaneMaster.PowerDown());

		// LifeUp fails at the starting 5 lives. At 4 lives it costs 1500, taking money from 9000
		// to 7500. LifeDown fails at 0 and leaves Life at 0.
		Assert.False(PlaneMaster.LifeUp());
		PlaneMaster.Life = 4;
		Assert.True(PlaneMaster.LifeUp());
		Assert.Equal(7500, PlaneMaster.money);
		PlaneMaster.Life = 0;
		Assert.False(PlaneMaster.LifeDown());
		Assert.Equal(0, PlaneMaster.Life);
	}

	[Fact]
	public void CountsEveryAffordablePurchase()
	{
		PlaneMaster.money = 800;
		PlaneMaster.Life = 5;
		// Four skills at 800, DEX and DEF at level 0 for 600; POW 2 and power 2 cost 1200 and 1000.
		Assert.Equal(6, PlaneMaster.isBuyCount());
		PlaneMaster.money = 799;
		// At 799, only DEX and DEF, at 600 each, can still be bought.
		Assert.Equal(2, PlaneMaster.isBuyCount());
	}

	[Fact]
	public void MoneyAndScoreAreCapped()
	{
		PlaneMaster.money = 99990;
		// 99990 + 30 is capped at 99999. Scores are capped the same way: 9999990 + 30 gives
		// 9999999.
		new GameObject("manager").AddComponent<PlaneMaster>().AddGoldCoin(30);
		Assert.Equal(99999, PlaneMaster.money);
		PlaneMaster.totalScores = 9999990;
		PlaneMaster.AddScores(30);
		Assert.Equal(9999999, PlaneMaster.totalScores);
	}

	[Fact]
	public void EachPlaneDerivesItsOwnStats()
	{
		PlaneMaster.PowerLevel = 3;
		PlaneMaster._attribute[1].POW = 3;
		PlaneMaster.CalculateAttribute();
		Assert.Equal((1 * 3, 0, 0), (PlaneMaster.Power, PlaneMaster.Miss, PlaneMaster.Armoured));
		PlaneMaster.Index = 1;
		PlaneMaster.CalculateAttribute();
		// Each plane uses its own attribute entry: plane 1 has Power 4 and Miss 12, plane 2 has
		// Armoured 4. Plane 2's prime attribute is 1.
		Assert.Equal((4, 12, 0), (PlaneMaster.Power, PlaneMaster.Miss, PlaneMaster.Armoured));
		PlaneMaster.Index = 2;
		PlaneMaster.CalculateAttribute();
		Assert.Equal((0, 0, 4), (PlaneMaster.Power, PlaneMaster.Miss, PlaneMaster.Armoured));
		Assert.Equal(1, PlaneMaster.getPrimeAttribute());
	}

	[Fact]
	public void TheRunsScoreIsSortedIntoTheTopTen()
	{
		for (int i = 0; i < 10; i++) Save.integral[i] = 100 - i * 10;
		PlaneMaster.totalScores = 75;
		// 75 goes in at position 3, and the former last score, 10, drops out. The slot is also
		// written under the integral3 key.
		Save.setIntegral();
		Assert.Equal(new[] { 100, 90, 80, 75, 70, 60, 50, 40, 30, 20 }, Save.integral[..10]);
		Assert.Equal(75, PlayerPrefs.GetInt("integral3"));

		for (int i = 0; i < 10; i++) Save.integral[i] = 0;
		Save.getIntegral();
		// getIntegral reads the ten scores back from PlayerPrefs after the array has been cleared.
		Assert.Equal(20, Save.integral[9]);
	}

	[Fact]
	public void PlaneLocksDefaultToTheFirstPlaneAndAreKept()
	{
		// With nothing saved, only plane 0 is unlocked and bought, and lostLevelLuck is 0.
		Save.getPlaneLuck();
		Assert.Equal(new[] { 1, 0, 0, 0 }, PlaneMaster.UNPlaneLuck);
		Assert.Equal(new[] { 1, 0, 0, 0 }, PlaneMaster.UNPlaneBuy);
		Assert.Equal(0, PlaneMaster.lostLevelLuck);

		PlaneMaster.UNPlaneLuck[2] = 1;
		PlaneMaster.lostLevelLuck = 1;
		// The values are saved, then cleared in memory, so the 1s read afterwards can only come
		// from PlayerPrefs.
		Save.setPlaneLuck();
		PlaneMaster.UNPlaneLuck[2] = 0;
		PlaneMaster.lostLevelLuck = 0;
		Save.getPlaneLuck();
		Assert.Equal(1, PlaneMaster.UNPlaneLuck[2]);
		Assert.Equal(1, PlaneMaster.lostLevelLuck);
	}
}
