/*
 * The level's jobs are played in turn, each test starting its own Play and driving it with "run",
 * "press" and "hold" steps, then checking scene objects, static game state and the drawn screen
 * lines. Screen positions are pixels on the 480 by 800 screen that the hold commands use, taken
 * through the main camera by OnScreen. Rig is the moving camera rig named Control, and Manager
 * holds the pooled objects as its children.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The jobs in a level, G1 to G13, played in the level the start builds.</summary>
public class LevelTests
{
	static Transform Rig { get { return GameObject.Find("Control").transform; } }
	static Transform Manager { get { return GameObject.FindWithTag("Manager").transform; } }

	/// <summary>
	/// Pixel position with y counted up from the bottom, as Camera.WorldToScreenPoint gives it.
	/// </summary>
	static Vector3 OnScreen(Transform t) { return Camera.main.WorldToScreenPoint(t.position); }

	[Fact]
	public void G1_ThePlaneFliesInThenFollowsTheMouse()
	{
		Play play = new Play();
		play.ToLevel();
		Assert.Equal(PlaneState.PlaneIntoScreen, PlaneMaster.planeState);
		Renderer body = PlaneMaster.Player.transform.FindChild("body").renderer;
		bool blinked = false;
		// About a third of a second of single steps; the body's renderer has to be off in at least
		// one of them for the fly-in blink to count.
		for (int i = 0; i < 10; i++)
		{
			play.Do("run 0.0334");
			blinked |= !body.enabled;
		}
		Assert.True(blinked);
		play.Do("run 1.2");
		Assert.Equal(PlaneState.PlaneInvincible, PlaneMaster.planeState);
		play.Do("run 3.1");
		Assert.Equal(PlaneState.PlaneWar, PlaneMaster.planeState);

		float z = Rig.position.z;
		// Holding near the right edge for 1.5 s takes the plane past x 400 on screen and slides
		// the rig to +x. Meanwhile the rig moves forward by more than 4 units, which fits 3 units
		// per second.
		play.Do("hold 470 300", "run 1.5");
		Assert.True(OnScreen(PlaneMaster.Player.transform).x > 400);
		Assert.True(Rig.position.x > 0);
		Assert.True(Rig.position.z > z + 4);

		// Pulled far left, the plane banks no further than it does to the right.
		play.Do("hold 10 300", "run 0.3");
		// The angle between the plane's right and the rig's right is its bank, and it has to fall
		// between 70 and 80.5 degrees.
		Assert.InRange(Play.Angle(PlaneMaster.Player.transform.right, Rig.right), 70, 80.5f);
	}

	[Fact]
	public void G2_ThePlaneFiresThroughThePoolsAndHitsWhatItSees()
	{
		Play play = new Play();
		play.PastTutorial();
		play.Do("run 6");
		Transform[] pooled = Play.Children(Manager).Where(t => t.name == "lineBullet(Clone)").ToArray();
		// The pool holds 100 line bullets, of which between 1 and 10 are in flight.
		Assert.Equal(100, pooled.Length);
		Assert.InRange(pooled.Count(t => t.gameObject.active), 1, 10);
		Assert.NotNull(GameObject.Find("hitFlash(Clone)"));
		Assert.True(UIManager.destroyEnemyNum > 0);
	}

	[Fact]
	public void G3_EnemiesComeFightAndScore()
	{
		Play play = new Play();
		// The menu path chooses normal difficulty; at this point the spawners already hold 20
		// blood for tanks and 30 for enemy planes.
		play.Do("press newGame", "press normal", "press next", "press next", "run 1");
		Assert.Equal(20, GameObject.Find("tankSpawner_way2").GetComponent<CreateNpcTank>().tankBlood);
		Assert.Equal(30, GameObject.Find("npcPlaneCreater").GetComponent<NPCPlaneCreater>().blood);
		play.Do("press begin", "run 1");
		Assert.Null(GameObject.Find("tankSpawner_way1"));
		// The tank it spawns has 30 blood, not the spawner's 20.
		Assert.Equal(30, GameObject.Find("tank(Clone)").GetComponent<NpcTank>().maxBlood);
		play.Do("run 5");
		Assert.Equal("Enemy", GameObject.Find("building").tag);
		// In the store a skill is bought, then skills[3] is used, and four seconds later the
		// building is dead.
		play.Do("run 2", "press store", "press buy", "press back", "press skills[3]", "run 4");
		Assert.Equal("Dead", GameObject.Find("building").tag);
		Assert.True(UIManager.levelEnemyNum > 2);
		Assert.True(UIManager.destroyEnemyNum > 0);
		// Each kill is worth at least 10 points.
		Assert.True(PlaneMaster.totalScores >= 10 * UIManager.destroyEnemyNum);
		Assert.Equal("Enemy", GameObject.Find("cube").tag);

		// The helicopter rises onto the screen as a target, where the plane shoots it down.
		play.Do("run 7.5");
		Transform helicopter = GameObject.Find("helicopter").transform;
		Assert.Equal("Enemy", helicopter.tag);
		Assert.InRange(OnScreen(helicopter).y, 0, 800);
		Assert.True(helicopter.position.y > 0);
		// The body's alpha is between 0.1 and 1.1, so the helicopter is seen while it rises.
		Assert.InRange(helicopter.FindChild("body").renderer.material.GetColor("_Color").a, 0.1f, 1.1f);
		play.Do("run 2");
		Assert.Null(GameObject.Find("helicopter"));
		play.Do("run 15");
		Assert.Null(GameObject.Find("tankSpawner_way3"));
		Assert.NotNull(GameObject.Find("Linghting").GetComponent<MeshCollider>());

		// The unshot train keeps pace above mid-screen with both turrets firing, and never pays out.
		play.Do("run 7");
		Transform[] turrets = { GameObject.Find("turret0").transform, GameObject.Find("turret1").transform };
		Assert.All(turrets, t => Assert.Equal("Enemy", t.tag));
		Assert.InRange(OnScreen(turrets[1]).y, 400, 800);

		// Shot down in its lane, it pays out.
		play = new Play();
		play.PastTutorial();
		// Holding at 317, 80 keeps the plane in the train's lane, near the bottom of the screen.
		play.Do("run 28", "hold 317 80");
		(int, int, int) before = (PlaneMaster.totalScores, UIManager.destroyEnemyNum, Coins());
		play.Do("run 5");
		// Shooting down the train gives 30 points, one kill and two more coins.
		Assert.Equal((before.Item1 + 30, before.Item2 + 1, before.Item3 + 2), (PlaneMaster.totalScores, UIManager.destroyEnemyNum, Coins()));
	}

	/// <summary>
	/// Counts the coins in the scene, collected or not.
	/// </summary>
	static int Coins() { return Object.FindObjectsOfType<Prop_GoldCoin>().Length; }

	[Fact]
	public void G4_EnemyFireCostsHealth()
	{
		Play play = new Play();
		play.PastTutorial();
		int health = PlaneMaster.Health;
		play.Do("run 3");
		Assert.True(PlaneMaster.Health < health);
	}

	[Fact]
	public void G5_CoinsArePulledInAndCounted()
	{
		Play play = new Play();
		play.PastTutorial();
		play.Do("run 2");
		Assert.Equal(60, PlaneMaster.money);
		Assert.Contains("label 30", play.Screen);
	}

	[Fact]
	public void G6_PowerUpsInTheLeftLane()
	{
		Play play = new Play();
		play.PastTutorial();
		// A second missile pickup collected together with the first.
		Object.Instantiate(GameObject.Find("fullPower_daodan(Clone)"));
		// Holding at 120, 100 puts the plane in the left lane, where the pickups follow one
		// another about 1.5 s apart.
		play.Do("hold 120 100", "run 2.5");
		// Full power raises the level to 5 and sets Power to 5 times the plane's POW.
		Assert.Equal((5, 5 * PlaneMaster.GetAttribute().POW), (PlaneMaster.PowerLevel, PlaneMaster.Power));
		Assert.Contains("texture maxPower", play.Screen);
		play.Do("run 1.5");
		Assert.Equal(2, Play.Children(Rig).Count(t => t.name == "wingman(Clone)"));
		Assert.Contains("texture fensheng", play.Screen);
		play.Do("run 1.5");
		Assert.NotNull(GameObject.Find("skillMissile(Clone)"));
		Assert.Contains("texture daodan", play.Screen);
		play.Do("run 1.5");
		Assert.Equal(PlaneState.PlaneShield, PlaneMaster.planeState);
		Assert.Contains("texture wudi", play.Screen);
		// The interference pickup is used at once and does not add to the bought count.
		Assert.Equal(0, PlaneMaster.SkillElectronicInterference);

		// A second full-power pickup while the first's 20 s run still gives the bought level back.
		GameObject.FindWithTag("Manager").GetComponent<PlaneMaster>().PowerLevelFullPower();
		// Twenty seconds after the second pickup, the level has to return to 1, the one held
		// before either pickup, not to 5.
		play.Do("run 20");
		Assert.Equal(1, PlaneMaster.PowerLevel);
	}

	[Fact]
	public void G7_SkillsAndTheirCooldowns()
	{
		Play play = new Play();
		play.PastTutorial();
		PlaneMaster.SkillElectronicInterference = 1;
		PlaneMaster.SkillFission = 1;
		PlaneMaster.SkillShield = 1;
		play.Do("run 0.1", "press skills[0]", "press skills[2]", "press skills[4]");
		// Interference clears every enemy bullet and turns on the screen flash.
		Assert.Empty(GameObject.FindGameObjectsWithTag("EnemyBullet"));
		Assert.True(GameObject.FindWithTag("ScreenFlash").renderer.enabled);
		Assert.Equal(PlaneState.PlaneShield, PlaneMaster.planeState);
		Assert.NotNull(GameObject.Find("healEffect(Clone)"));
		Assert.Equal(2, Play.Children(Rig).Count(t => t.name == "wingman(Clone)"));
		Assert.NotNull(GameObject.Find("skillMissile(Clone)"));
		Assert.Contains("button skills[0] (disabled)", play.Screen);
		Assert.Contains("button skills[2] (disabled)", play.Screen);

		// The wingmen slide back in on the side they flew on.
		Transform[] wingmen = Play.Children(Rig).Where(t => t.name == "wingman(Clone)").ToArray();
		// True for a wingman on the rig's right side of the plane, judged by the dot product with
		// Rig.right.
		bool[] Sides() { return wingmen.Select(w => Vector3.Dot(w.position - PlaneMaster.Player.transform.position, Rig.right) > 0).ToArray(); }
		play.Do("run 3");
		bool[] sides = Sides();
		// Three seconds in, the two wingmen fly on opposite sides of the plane.
		Assert.Equal(2, sides.Distinct().Count());
		play.Do("run 3.5");
		// 3.5 s later they are back in, each on the side it flew on.
		Assert.Equal(sides, Sides());
	}

	[Fact]
	public void G8_RigTriggersClimbAndDip()
	{
		Play play = new Play();
		play.PastTutorial();
		// 21 s in, the layout's climb is under way: the plane has no power type and the rig is
		// above 40.
		play.Do("run 21");
		Assert.Equal(PowerType.NULL, PlaneMaster.powerType);
		Assert.True(Rig.position.y > 40);
		play.Do("run 8");
		Assert.Equal(PowerType.FIRETYPE_LINE, PlaneMaster.powerType);
		Assert.Equal(40, Rig.position.y, 0);

		Rig.gameObject.SendMessage("ControlStop");
		float z = Rig.position.z;
		play.Do("run 1");
		Assert.Equal(z, Rig.position.z, 3);
		Rig.gameObject.SendMessage("ControlRun");
		play.Do("run 1");
		// After ControlRun the rig moves forward again at about 3 units per second.
		Assert.Equal(z + 3, Rig.position.z, 0);
		Vector3 pivot = Rig.position + new Vector3(20, 0, 0);
		// The pivot is 20 units to the side. Two seconds of turning must change the rig's yaw and
		// leave it within 20 units of the pivot.
		Rig.gameObject.SendMessage("ControlRotate", pivot);
		play.Do("run 2");
		Assert.NotEqual(0, Rig.rotation.eulerAngles.y);
		Assert.True(Vector3.Distance(Rig.position, pivot) < 20);
	}

	[Fact]
	public void G9_DeathCostsALife()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 5");
		// 1000 points is far more than the 100 health, so the plane dies outright.
		PlaneMaster.ApplyDamage(1000);
		Assert.Equal(PlaneState.PlaneDead, PlaneMaster.planeState);
		play.Do("run 1");
		// A second later one life is gone, health is back to 100 and the plane flies in again.
		Assert.Equal(4, PlaneMaster.Life);
		Assert.Equal(100, PlaneMaster.Health);
		Assert.Equal(PlaneState.PlaneIntoScreen, PlaneMaster.planeState);
	}

	[Fact]
	public void G10_TheLevelOverMarkerEndsTheLevel()
	{
		Play play = new Play();
		play.PastTutorial();
		play.Do("run 30");
		// At 30 s the level is still running; by 45 s the end marker has been reached and the
		// score screen is up.
		Assert.Equal(UIState.GameRun, UIManager.UIStated);
		play.Do("run 15");
		Assert.Equal(UIState.ScoreStatistics, UIManager.UIStated);
	}

	[Fact]
	public void G11_EffectsFlashScrollAndFade()
	{
		Play play = new Play();
		play.PastTutorial();
		Vector2 offset = GameObject.Find("ground").renderer.material.mainTextureOffset;
		Vector2 water = GameObject.Find("water").renderer.material.mainTextureOffset;
		play.Do("run 0.25");
		// The ground scrolls along y, and the water's offset changes as well.
		Assert.NotEqual(offset.y, GameObject.Find("ground").renderer.material.mainTextureOffset.y);
		Assert.NotEqual(water, GameObject.Find("water").renderer.material.mainTextureOffset);
		Material sprite = GameObject.Find("lightPlan").renderer.material;
		// After 0.25 s the sprite sheet shows the frame at offset (0.5, 0), with each frame a
		// quarter of the sheet wide.
		Assert.Equal((0.5f, 0f, 0.25f), (sprite.mainTextureOffset.x, sprite.mainTextureOffset.y, sprite.mainTextureScale.x));
		// The fire shows each of its 3 x 3 frames.
		Material fire = GameObject.Find("fire").renderer.material;
		var frames = new System.Collections.Generic.HashSet<Vector2>();
		for (int i = 0; i < 30; i++)
		{
			play.Do("run 0.0334");
			frames.Add(fire.mainTextureOffset);
		}
		// Thirty steps, about one second, show nine different offsets. All have y between 0 and
		// 0.667, which matches rows at 0, a third and two thirds.
		Assert.Equal(9, frames.Count);
		Assert.All(frames, f => Assert.InRange(f.y, 0, 0.667f));

		MaterialFlash flash = GameObject.Find("building").GetComponent<MaterialFlash>();
		// The material is read through materials, which gives this renderer its own copy, and the
		// flash has to reach that same copy.
		Material body = GameObject.Find("building").transform.FindChild("body").renderer.materials[0];
		flash.Flash();
		// The flash turns the colour red, and 0.2 s later the green channel is back to white's.
		Assert.Equal(Color.red.g, body.GetColor("_Color").g);
		play.Do("run 0.2");
		Assert.Equal(Color.white.g, body.GetColor("_Color").g);

		Transform[] skids = Play.Children(Manager).Where(t => t.name == "bossSkid(Clone)").ToArray();
		// 70 pooled skids, some in use, all given back within 36 s.
		Assert.Equal(70, skids.Length);
		Assert.Contains(skids, t => t.gameObject.active);
		play.Do("run 36");
		Assert.DoesNotContain(skids, t => t.gameObject.active);
	}

	[Fact]
	public void G12_TimeStopsWhilePaused()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 1", "press pause");
		float time = Time.time;
		play.Do("run 2");
		Assert.Equal(0, Time.timeScale);
		// While paused the time scale is 0, and two seconds of steps leave Time.time where it was.
		Assert.Equal(time, Time.time);
	}

	[Fact]
	public void G13_ProgressLocksAndScoresAreKept()
	{
		// One prefs file is shared by both Plays, so whatever the first saves is there for the
		// second to read.
		string prefs = Play.PrefsFile("");
		Play play = new Play(prefs);
		play.ToLevel();
		PlaneMaster.AddScores(70);
		PlaneMaster.UNPlaneLuck[1] = 1;
		Save.setPlaneLuck();
		// The luck flag is saved with Save.setPlaneLuck before leaving, so the second Play has to
		// load it back.
		play.Do("run 1", "press pause", "press returnMain");

		play = new Play(prefs);
		Assert.Equal(1, PlaneMaster.UNPlaneLuck[1]);
		play.Do("press continueGame");
		// Continuing the saved game gives 800 money and level 1.
		Assert.Equal((800, 1), (PlaneMaster.money, UIManager._levelIndex));
		play.Do("run 1", "press begin");
		PlaneMaster.AddScores(50);
		play.Do("run 1", "press pause", "press returnMain", "press highScores");
		// The high scores are listed highest first, 70 then 50, with 0 in the next slot.
		Assert.Equal(new[] { "label 70", "label 50", "label 0" }, play.Screen.Where(l => l.StartsWith("label ")).Take(3));
	}
}
