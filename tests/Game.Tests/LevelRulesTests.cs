/*
 * The level's rules are checked through a Play harness: each test starts a fresh Play, moves
 * simulated time on with "run" steps and input with "press" and "hold", and reads or sets the
 * static state of PlaneMaster, UIManager and BulletMaster directly. Because that state is static
 * and shared, each test sets every value it depends on before acting. Tests that need combat go
 * through InWar, and the bullet pools and skids are found as children of the object tagged
 * Manager.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the level jobs rest on.</summary>
public class LevelRulesTests
{
	/// <summary>
	/// Looked up on each use, so every test sees the Manager of the Play it has just built; the
	/// pooled bullets live as its children.
	/// </summary>
	static Transform Manager { get { return GameObject.FindWithTag("Manager").transform; } }

	/// <summary>
	/// Five seconds after the level loads, the plane has flown in and worn off its invincibility.
	/// The assertion stops a test from checking damage or fire while the plane is still in an
	/// earlier state.
	/// </summary>
	static Play InWar()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 5");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);
		return play;
	}

	[Fact]
	public void DamageIsDodgedOrArmouredDownToAFifth()
	{
		Play play = InWar();
		PlaneMaster.Health = 100;
		// Miss -1 keeps every hit from being dodged. With 2 armour, a 10-point hit costs 8, so
		// health goes from 100 to 92.
		PlaneMaster.Miss = -1;
		PlaneMaster.Armoured = 2;
		PlaneMaster.ApplyDamage(10);
		Assert.Equal(92, PlaneMaster.Health);
		// Armour 9 would leave 1 point, but the floor is a fifth of the hit, so 2 is lost and
		// health goes to 90.
		PlaneMaster.Armoured = 9;
		PlaneMaster.ApplyDamage(10);
		Assert.Equal(90, PlaneMaster.Health);

		// With Miss at 100 every hit is dodged, health stays at 90 and the miss effect is spawned.
		PlaneMaster.Miss = 100;
		PlaneMaster.ApplyDamage(10);
		Assert.Equal(90, PlaneMaster.Health);
		Assert.NotNull(GameObject.Find("miss(Clone)"));

		PlaneMaster.Miss = -1;
		// In the shield state the hit is ignored even with dodging off.
		PlaneMaster.planeState = PlaneState.PlaneShield;
		PlaneMaster.ApplyDamage(10);
		Assert.Equal(90, PlaneMaster.Health);

		// Touching an enemy costs a tenth of the maximum.
		PlaneMaster.planeState = PlaneState.PlaneWar;
		// Armour is cleared so the contact cost is not reduced. With a maximum of 100, a tenth
		// takes health from 90 to 80.
		PlaneMaster.Armoured = 0;
		Transform tank = Object.FindObjectsOfType<NpcTank>().First(t => t.tag == "Enemy").transform;
		tank.position = PlaneMaster.Player.transform.position;
		// One step of 0.0334 s, about a thirtieth of a second, is enough for the overlap between
		// tank and plane to be seen.
		play.Do("run 0.0334");
		Assert.Equal(80, PlaneMaster.Health);
	}

	[Fact]
	public void PooledBulletsGoBackAndAreReused()
	{
		Play play = new Play();
		play.ToLevel();
		PlaneMaster.powerType = PowerType.FIRST;
		PlaneMaster.PowerLevel = 3;
		// Taken before any shot, so the array holds the whole pool in its order under Manager, and
		// pool[0] is the first one handed out.
		Transform[] pool = Play.Children(Manager).Where(t => t.name == "firstBullet(Clone)").ToArray();
		BulletMaster.Instantiate(new Vector3(1, 10, 5), Quaternion.identity);
		Assert.True(pool[0].gameObject.active);
		Assert.Equal("firstTex[1]", pool[0].FindChild("bullet").renderer.material.mainTexture.name);
		// Together with the shot above this makes 100, which puts every pooled bullet in use.
		for (int i = 1; i < 100; i++) BulletMaster.Instantiate(Vector3.zero, Quaternion.identity);
		Assert.All(pool, t => Assert.True(t.gameObject.active));
		// With every bullet out, a shot is dropped.
		BulletMaster.Instantiate(Vector3.zero, Quaternion.identity);

		// Giving a bullet back turns it off and parks it at z -100.
		BulletMaster.DestroyBullet(pool[0].gameObject);
		Assert.False(pool[0].gameObject.active);
		Assert.Equal(-100, pool[0].position.z);
		// pool[0] is now the only free bullet, so x = 2 shows that it was the one reused.
		BulletMaster.Instantiate(new Vector3(2, 10, 5), Quaternion.identity);
		Assert.True(pool[0].gameObject.active);
		Assert.Equal(2, pool[0].position.x);
	}

	/// <summary>Runs until the plane has fired two volleys and counts the bullets of the second.</summary>
	static int Volley(Play play, PowerType type, int level)
	{
		PlaneMaster.powerType = type;
		PlaneMaster.PowerLevel = level;
		// The array is indexed by the PowerType value, so its order must match the enum: line,
		// sector, first, comprehensive.
		string name = new[] { "lineBullet", "sectorBullet", "firstBullet", "ComprehensiveBullet" }[(int)type] + "(Clone)";
		int volleys = 0;
		for (int frame = 0; frame < 30; frame++)
		{
			play.Do("run 0.0334");
			Vector3 plane = PlaneMaster.Player.transform.position;
			int fresh = Play.Children(Manager).Count(t => t.name == name && t.gameObject.active && Vector3.Distance(t.position, plane) < 2.5f);
			if (fresh > 0 && ++volleys == 2) return fresh;
		}
		return 0;
	}

	[Fact]
	public void EachPowerTypeAndLevelFiresItsPattern()
	{
		Play play = InWar();
		// Line at level 2 fires 2 bullets, sector at 3 fires 5, comprehensive at 4 fires 9 and
		// first at 5 fires 1.
		Assert.Equal(2, Volley(play, PowerType.FIRETYPE_LINE, 2));
		Assert.Equal(5, Volley(play, PowerType.FIRETYPE_SECTOR, 3));
		Assert.Equal(9, Volley(play, PowerType.COMPREHENSIVE, 4));
		Assert.Equal(1, Volley(play, PowerType.FIRST, 5));

		// The fan's bullets fly along their own headings.
		Volley(play, PowerType.FIRETYPE_SECTOR, 3);
		Transform[] fan = Play.Children(Manager).Where(t => t.name == "sectorBullet(Clone)" && t.gameObject.active).ToArray();
		Vector3[] from = fan.Select(t => t.position).ToArray();
		play.Do("run 0.0334");
		Assert.Contains(fan, t => t.rotation.eulerAngles.y != 0);
		// Only bullets still active are checked, since one can be returned to the pool during the
		// step. An angle of at most 1 degree between the move and forward counts as flying along
		// the heading.
		Assert.All(Enumerable.Range(0, fan.Length).Where(i => fan[i].gameObject.active),
			i => Assert.InRange(Play.Angle(fan[i].position - from[i], fan[i].forward), 0, 1));
	}

	[Fact]
	public void FromPowerFourBulletsFlyFaster()
	{
		// No power type is set here, so Step's line bullets rely on the level starting with the
		// line type.
		Play play = InWar();
		PlaneMaster.PowerLevel = 3;
		// At level 3 a line bullet moves 5 units in one step; at level 4 it moves 7.5, half as far
		// again, each checked to one decimal place.
		Assert.Equal(5, Step(play), 1);
		PlaneMaster.PowerLevel = 4;
		Assert.Equal(7.5f, Step(play), 1);
	}

	/// <summary>How far the next line bullet fired moves in its first frame.</summary>
	static float Step(Play play)
	{
		// Steps frame by frame until a line bullet shows up near the plane, with no limit on the
		// frames, then measures its z over one more step.
		Transform bullet = null;
		while (bullet == null)
		{
			play.Do("run 0.0334");
			Vector3 plane = PlaneMaster.Player.transform.position;
			bullet = Play.Children(Manager).FirstOrDefault(t => t.name == "lineBullet(Clone)" && t.gameObject.active && Vector3.Distance(t.position, plane) < 2.5f);
		}
		float z = bullet.position.z;
		play.Do("run 0.0334");
		return bullet.position.z - z;
	}

	[Fact]
	public void SkillCooldownsCountUnderTheirOwnButtons()
	{
		Play play = InWar();
		// Each skill count is set to 1 before its button is pressed, so all four can be used.
		UIManager.firstGetGoldCoin = false;
		PlaneMaster.SkillElectronicInterference = 1;
		PlaneMaster.SkillFission = 1;
		PlaneMaster.SkillSelfHealing = 1;
		PlaneMaster.SkillShield = 1;
		play.Do("run 0.1", "press skills[4]", "press skills[0]", "press skills[2]", "press skills[3]");
		// 480 by 800 is the screen the positions are measured on; each cooldown label sits a
		// quarter of a 0.133-wide button to the right of that button's left edge.
		float width = 480 * 0.133f * 0.25f;
		GUIItem[] labels = Host.Drawn.Where(i => i.kind == "label" && i.rect.y > 800 * 0.9f).ToArray();
		// Labels are matched in the order they are drawn, which is not left to right: the last one
		// is the leftmost, at 0.069. The counts are whole seconds, and one skill waits ten seconds
		// longer than the others.
		Assert.Equal(new[] { "19", "19", "29", "19" }, labels.Select(l => l.text));
		Assert.Equal(new[] { 0.311f, 0.554f, 0.796f, 0.069f }.Select(x => 480 * x + width), labels.Select(l => l.rect.x));
		Assert.Equal(4, play.Screen.Count(l => l.StartsWith("button skills[") && l.EndsWith("(disabled)")));
		play.Do("run 20");
		// After 20 s three buttons are enabled again; the one with the longer count is still
		// disabled.
		Assert.Equal(3, play.Screen.Count(l => l.StartsWith("button skills[") && !l.EndsWith("(disabled)")));
	}

	[Fact]
	public void TheLevelEndWaitsWhilePaused()
	{
		Play play = new Play();
		play.ToLevel();
		UIManager.firstGetGoldCoin = false;
		play.Do("run 1", "press pause");
		// The level-end message is sent while the game is paused, and ten paused seconds must
		// leave the pause screen up.
		Manager.SendMessage("LevelOver");
		play.Do("run 10");
		Assert.Equal(UIState.GamePause, UIManager.UIStated);
		// The wait that was running when the game paused ends first, then the 5 s.
		play.Do("press continueGame", "run 4.5");
		Assert.Equal(UIState.GameRun, UIManager.UIStated);
		play.Do("run 2");
		// 6.5 s after resuming, the score screen is up and the loaded level reports 19.
		Assert.Equal(UIState.ScoreStatistics, UIManager.UIStated);
		Assert.Equal(19, Application.loadedLevel);
	}

	[Fact]
	public void TheLevelEndGivesStarsAndOpensWhatComesNext()
	{
		// The prefs start with 17 levels unlocked.
		Play play = new Play(Play.PrefsFile("levelLockIndex=17\n"));
		play.Do("press newGame");
		PlaneMaster.Index = 0;
		PlaneMaster.CalculateAttribute();
		UIManager.levelEnemyNum = 10;
		UIManager.destroyEnemyNum = 7;
		UIManager._levelIndex = 6;
		UIManager.UIStated = UIState.ScoreStatistics;
		play.Do("run 0.1");
		// Killing 7 of 10 enemies is worth three stars.
		Assert.Equal(3, play.Screen.Count(l => l == "label star"));
		play.Do("press next");
		// Leaving level 6 moves on to 7, sets the second plane's luck flag and the prompt flag,
		// and shows the prompt texture.
		Assert.Equal((7, 1, 1), (UIManager._levelIndex, PlaneMaster.UNPlaneLuck[1], PlaneMaster.promptPlaneLuck));
		Assert.Contains("texture planePromptLuck", play.Screen);

		UIManager._levelIndex = 15;
		UIManager.UIStated = UIState.ScoreStatistics;
		play.Do("run 0.1", "press next");
		// Leaving level 15 goes to the levelLuck screen and saves 16 as the level index.
		Assert.Equal(UIState.levelLuck, UIManager.UIStated);
		Assert.Equal(16, PlayerPrefs.GetInt("levelIndex"));

		// Level 17 done, all 18 levels are open and stay so.
		UIManager._levelIndex = 17;
		UIManager.UIStated = UIState.ScoreStatistics;
		play.Do("run 0.1", "press next");
		Assert.Equal(18, PlayerPrefs.GetInt("levelLockIndex"));

		UIManager._levelIndex = 18;
		UIManager.UIStated = UIState.ScoreStatistics;
		play.Do("run 0.1", "press next");
		// Leaving level 18, the last one, returns to the main menu and clears isSave.
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
		Assert.Equal(0, PlayerPrefs.GetInt("isSave"));
	}

	[Fact]
	public void InterferenceMissilesHurtWhatTheyPassOver()
	{
		Play play = InWar();
		play.Do("run 1");
		Building building = GameObject.Find("building").GetComponent<Building>();
		Assert.Equal("Enemy", building.tag);
		Transform missile = PlaneMaster.Player.GetComponent<PlaneSkill>().skillMissile;
		// The missile is placed where the line of sight to the building crosses the plane's
		// height, so it lies over the building on screen.
		Object.Instantiate(missile, Attack.CountTarget(building.transform.position, true), Quaternion.identity);
		play.Do("run 0.0334");
		// The building starts with 200 blood, and one step over it costs 20.
		Assert.Equal(200 - 20, building.maxBlood);

		// A missile turned aside flies along its heading.
		missile = (Transform)Object.Instantiate(missile, PlaneMaster.Player.transform.position, Quaternion.Euler(0, 30, 0));
		Vector3 from = missile.position;
		play.Do("run 0.0334");
		Assert.InRange(Play.Angle(missile.position - from, missile.forward), 0, 1);
	}

	[Fact]
	public void EnemyFireAndAwardsLieOnTheLineOfSightAtThePlanesHeight()
	{
		InWar();
		Vector3 ground = new Vector3(6, 0, 90);
		Vector3 point = Attack.CountTarget(ground, true);
		// CountTarget puts the point 30 units below the rig, at the plane's height, and on the
		// same screen position as the ground point to two decimals.
		Assert.Equal(GameObject.Find("Control").transform.position.y - 30, point.y, 3);
		Vector3 a = Camera.main.WorldToScreenPoint(ground), b = Camera.main.WorldToScreenPoint(point);
		Assert.Equal(a.x, b.x, 2);
		Assert.Equal(a.y, b.y, 2);
	}

	[Fact]
	public void AClimbEndingDuringADipLeavesTheDipToRunOut()
	{
		Play play = InWar();
		// The layout's own climb would come on screen while the rig is up.
		Object.Destroy(GameObject.Find("ControlUp"));
		GameObject rig = GameObject.Find("Control");
		rig.SendMessage("ControlUp");
		play.Do("run 2");
		rig.SendMessage("ControlDown");
		play.Do("run 6");
		// Even though the dip was sent during the climb, the rig ends back at its cruising height
		// of 40.
		Assert.Equal(40, rig.transform.position.y, 0);
	}

	[Fact]
	public void ATurnedRigMovesAlongItsOwnAxes()
	{
		Play play = InWar();
		// Turned, the view would take in the layout's own climb and dip, which check only the height.
		Object.DestroyImmediate(GameObject.Find("ControlUp"));
		Object.DestroyImmediate(GameObject.Find("ControlDown"));
		Transform rig = GameObject.Find("Control").transform;
		// Turned by 90 degrees, the rig's forward is +x, so a second at 3 units per second adds 3
		// to x and leaves z as it was.
		rig.rotation = Quaternion.Euler(0, 90, 0);
		Vector3 start = rig.position;
		play.Do("run 1");
		Assert.Equal(start.x + 3, rig.position.x, 0);
		Assert.Equal(start.z, rig.position.z, 2);
		rig.gameObject.SendMessage("ControlUp");
		play.Do("run 4.5");
		Assert.Equal(start.z, rig.position.z, 2);
		// With the plane at the screen's right edge the rig slides to its own right, -z.
		play.Do("hold 470 300", "run 1.5");
		Assert.True(rig.position.z < start.z - 1);
	}

	[Fact]
	public void AClimbAndADipTogetherPutThePowerTypeBack()
	{
		Play play = InWar();
		PowerType type = PlaneMaster.powerType;
		Transform rig = GameObject.Find("Control").transform;
		// Each marker is put 40 ahead of and 40 below the rig so the rig's view reaches it within
		// the run. The climb clears the power type, and the dip after it must bring back the type
		// saved before the climb.
		GameObject.Find("ControlUp").transform.position = rig.position + new Vector3(0, -40, 40);
		play.Do("run 2");
		Assert.Equal(PowerType.NULL, PlaneMaster.powerType);
		GameObject.Find("ControlDown").transform.position = rig.position + new Vector3(0, -40, 40);
		play.Do("run 6");
		Assert.Equal(type, PlaneMaster.powerType);
	}

	[Fact]
	public void ABuildingShotDownBeforeItOpensFireStaysDead()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 1");
		GameObject building = GameObject.Find("building");
		// 200 points match the building's full blood, so this one hit kills it before its fire
		// would begin, about five seconds into the level.
		building.SendMessage("ApplyDamage", 200);
		play.Do("run 5");
		Assert.Equal("Dead", building.tag);
		// Five seconds later it must still be tagged Dead with its Attack off, so it has not come
		// back as an enemy.
		Assert.False(building.GetComponent<Attack>().enabled);
	}
}
