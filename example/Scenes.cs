// The scenes and prefabs, built in code as the Unity editor would have saved them, with the
// inspector values the game's scripts read. Art and sound are blank placeholders named after their
// field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Scenes
{
	public const string Menu = "Menu";
	public const string LevelNull = "LevelNull";

	/// <summary>Scene 0 is the menu, scenes 1 to 18 the levels, then the empty scene.</summary>
	public static List<KeyValuePair<string, Action>> All()
	{
		List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		scenes.Add(new KeyValuePair<string, Action>(Menu, BuildMenu));
		for (int i = 1; i <= 18; i++) scenes.Add(new KeyValuePair<string, Action>("Level" + i, BuildLevel));
		scenes.Add(new KeyValuePair<string, Action>(LevelNull, () => { }));
		return scenes;
	}

	// ------------------------------------------------------------------ placeholders

	/// <summary>How many items an art or sound array holds: as many as the code indexes.</summary>
	static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
	{
		{ "levelTitle", 6 }, { "levelName", 6 }, { "levelTexture", 54 }, { "difficulty", 6 },
		{ "levelButton", 18 }, { "planeName", 4 }, { "loading", 8 }, { "pageSkills", 2 },
		{ "pageAttributes", 2 }, { "pageProps", 2 }, { "luckPlaneT", 3 }, { "skills", 5 },
		{ "ShopFlash", 2 }, { "newSkill", 9 }, { "freshmanTex", 6 }, { "bgLevel", 3 },
	};

	/// <summary>Fills every empty Texture, GUIStyle, Font and AudioClip field and array with placeholders named after the field.</summary>
	static void Fill(Component c)
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
		{
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
			Type t = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			if (!Placeholder(t)) continue;
			if (!f.FieldType.IsArray)
			{
				if (f.GetValue(c) == null) f.SetValue(c, Blank(t, f.Name));
				continue;
			}
			Array items = (Array)f.GetValue(c);
			int length;
			if (items.Length == 0 && Lengths.TryGetValue(f.Name, out length)) items = Array.CreateInstance(t, length);
			for (int i = 0; i < items.Length; i++)
			{
				if (items.GetValue(i) == null) items.SetValue(Blank(t, f.Name + "[" + i + "]"), i);
			}
			f.SetValue(c, items);
		}
	}

	static bool Placeholder(Type t)
	{
		return typeof(Texture).IsAssignableFrom(t) || t == typeof(GUIStyle) || t == typeof(Font) || t == typeof(AudioClip);
	}

	static object Blank(Type t, string name)
	{
		if (typeof(Texture).IsAssignableFrom(t)) return new Texture2D(256, 64) { name = name };
		if (t == typeof(Font)) return new Font { name = name };
		if (t == typeof(AudioClip)) return new AudioClip { name = name, length = 3 };
		GUIStyle style = new GUIStyle { name = name };
		style.normal.background = new Texture2D(256, 64) { name = name };
		return style;
	}

	// ------------------------------------------------------------------ building blocks

	static T Add<T>(GameObject go) where T : Component, new()
	{
		T c = go.AddComponent<T>();
		Fill(c);
		return c;
	}

	static GameObject Make(string name, Transform parent, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A part that is seen: a child with a renderer.</summary>
	static GameObject Body(Transform parent, string name)
	{
		GameObject go = Make(name, parent, 0, 0, 0);
		go.AddComponent<MeshRenderer>();
		return go;
	}

	static Collider Solid(GameObject go, float radius, bool target)
	{
		Collider c = go.AddComponent<Collider>();
		c.radius = radius;
		// Player bullets and missiles look for targets on layer 8.
		if (target) go.layer = 8;
		return c;
	}

	/// <summary>An enemy the plane can shoot: a collider on layer 8 and a body that flashes when hit.</summary>
	static GameObject Target(GameObject go, float radius)
	{
		Solid(go, radius, true);
		GameObject body = Body(go.transform, "body");
		Flash(go, body);
		return body;
	}

	static MaterialFlash Flash(GameObject go, params GameObject[] body)
	{
		MaterialFlash flash = Add<MaterialFlash>(go);
		flash.body = Array.ConvertAll(body, b => b.transform);
		return flash;
	}

	static Attack Gun(GameObject go, float interval)
	{
		Attack attack = Add<Attack>(go);
		attack.bullet = enemyBullet;
		attack.intervalTime = interval;
		attack.enabled = false;
		return attack;
	}

	static GameObject Effect(string name)
	{
		return Host.Prefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<MeshRenderer>();
			return go;
		});
	}

	static GameObject Sound<T>(string name) where T : MonoBehaviour, new()
	{
		return Host.Prefab(() =>
		{
			GameObject go = new GameObject(name);
			go.AddComponent<AudioSource>();
			Add<T>(go);
			return go;
		});
	}

	// ------------------------------------------------------------------ prefabs

	static GameObject explosion, explodeSound, miss, hit, enemyBullet, coin, tank, ring, skid;
	static GameObject[] planes, bullets, skillSounds, fullPowers;

	public static void MakePrefabs()
	{
		explosion = Effect("explosion");
		hit = Effect("hitFlash");
		miss = Effect("miss");
		enemyBullet = Effect("enemyBullet");
		explodeSound = Sound<SoundEffect>("explodeSound");
		skillSounds = new GameObject[5];
		for (int i = 0; i < 5; i++) skillSounds[i] = Sound<SkillSoundEffect>("skillSound" + i);

		GameObject label = Host.Prefab(() =>
		{
			GameObject go = new GameObject("goldNum");
			Add<PropGUIGoldNum>(go);
			return go;
		});
		coin = Host.Prefab(() =>
		{
			GameObject go = new GameObject("goldCoin");
			go.AddComponent<MeshRenderer>();
			Solid(go, 2, false);
			Prop_GoldCoin c = Add<Prop_GoldCoin>(go);
			c.GoldGUINum = label;
			c.Num = GoldValue.Value30;
			return go;
		});
		fullPowers = new GameObject[4];
		foreach (type t in Enum.GetValues(typeof(type)))
		{
			fullPowers[(int)t] = Host.Prefab(() =>
			{
				GameObject go = new GameObject("fullPower_" + t);
				go.AddComponent<MeshRenderer>();
				Solid(go, 2, false);
				Add<FullPower>(go).t = t;
				return go;
			});
		}

		bullets = new GameObject[4];
		string[] bulletNames = { "lineBullet", "sectorBullet", "firstBullet", "ComprehensiveBullet" };
		for (int i = 0; i < 4; i++)
		{
			int kind = i;
			bullets[i] = Host.Prefab(() =>
			{
				GameObject go = new GameObject(bulletNames[kind]);
				Body(go.transform, "bullet");
				if (kind % 2 == 0)
				{
					LineBullet b = Add<LineBullet>(go);
					b.ParticleFlash = hit.transform;
					b.speedUp = 0.5f;
				}
				else
				{
					SectorBullet b = Add<SectorBullet>(go);
					b.ParticleFlash = hit.transform;
					b.speedUp = 0.5f;
				}
				return go;
			});
		}

		GameObject missile = Host.Prefab(() =>
		{
			GameObject go = new GameObject("skillMissile");
			go.AddComponent<MeshRenderer>();
			Add<SkillMissile>(go).ParticleFlash = hit.transform;
			return go;
		});
		GameObject wave = Host.Prefab(() =>
		{
			GameObject go = new GameObject("interferenceWave");
			go.AddComponent<MeshRenderer>();
			Solid(go, 6, false);
			Add<Skilldaodan>(go);
			return go;
		});
		GameObject heal = Effect("healEffect");
		GameObject wingman = Host.Prefab(() =>
		{
			GameObject go = new GameObject("wingman");
			Body(go.transform, "body");
			SkillFissionScript s = Add<SkillFissionScript>(go);
			s.Fire_point = new[] { Make("firePoint0", go.transform, 0, 0, 1).transform, Make("firePoint1", go.transform, -0.5f, 0, 0).transform, Make("firePoint2", go.transform, 0.5f, 0, 0).transform };
			s.exploed = explosion;
			return go;
		});

		PowerType[] powers = { PowerType.FIRETYPE_LINE, PowerType.FIRETYPE_SECTOR, PowerType.FIRST, PowerType.COMPREHENSIVE };
		planes = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			int index = i;
			planes[i] = Host.Prefab(() =>
			{
				GameObject go = new GameObject("plane" + index);
				go.tag = "Player";
				Solid(go, 1.5f, false);
				GameObject body = Body(go.transform, "body");
				GameObject shield = Body(go.transform, "shield");
				shield.renderer.enabled = false;
				PlaneCtrl ctrl = Add<PlaneCtrl>(go);
				ctrl.body = body;
				ctrl.explodeParticle = explosion;
				PlaneBullet gun = Add<PlaneBullet>(go);
				gun.Fire_point = new[] { Make("firePoint0", go.transform, 0, 0, 2).transform, Make("firePoint1", go.transform, -1, 0, 1).transform, Make("firePoint2", go.transform, 1, 0, 1).transform };
				gun.powerType = powers[index];
				PlaneSkill skill = Add<PlaneSkill>(go);
				skill.skillMissile = missile.transform;
				skill.bulletFlash = hit;
				skill.skillShieldBody = shield;
				skill.mat1 = new Material((Shader)null) { name = "mat1" };
				skill.mat2 = new Material((Shader)null) { name = "mat2" };
				skill.cube = wave.transform;
				skill.skillFission = wingman;
				skill.Health = heal;
				Flash(go, body);
				return go;
			});
		}

		tank = Host.Prefab(() =>
		{
			GameObject go = new GameObject("tank");
			Solid(go, 2, true);
			GameObject hull = Body(go.transform, "hull"), turret = Body(go.transform, "turret");
			GameObject smoke = Make("smoke", go.transform, 0, 1, 0);
			smoke.AddComponent<ParticleEmitter>();
			NpcTank t = Add<NpcTank>(go);
			t.explodePrefab = explosion;
			t.explodeSoundEffect = explodeSound;
			t.smokingParticle = smoke.transform;
			t.brokenBody = new[] { hull.transform, turret.transform };
			Flash(go, hull, turret);
			Gun(go, 4);
			return go;
		});
		skid = Host.Prefab(() =>
		{
			GameObject go = new GameObject("bossSkid");
			Add<TankSkid>(go).skid = Body(go.transform, "skid").transform;
			return go;
		});
		ring = Host.Prefab(() =>
		{
			GameObject go = new GameObject("SelectPlaneCamera");
			go.tag = "SelectPlaneCamera";
			Transform[] models = new Transform[6];
			for (int i = 0; i < 6; i++) models[i] = Effect("planeModel" + i).transform;
			Add<SelectPlaneCameraRenderTexture>(go).planes = models;
			return go;
		});
	}

	// ------------------------------------------------------------------ scene 0: the menu

	static void BuildMenu()
	{
		Language language = Add<Language>(new GameObject("Language"));
		language.managerCN = Manager("managerCN");
		language.managerEN = Manager("managerEN");
	}

	/// <summary>One of the two managers; Language.Awake activates the one for the system language.</summary>
	static GameObject Manager(string name)
	{
		GameObject go = new GameObject(name);
		go.tag = "Manager";
		go.active = false;
		UIManager ui = Add<UIManager>(go);
		ui.planeNum = 3;
		ui.levelNumMin = 0;
		ui.levelNum = 5;
		ui.closeLevelNum = 0;
		ui.n = 1;
		ui.selectPlaneCameraRenderTexture = ring.transform;
		ui.skillSoundEffect = skillSounds;
		Add<PlaneMaster>(go);
		Master master = Add<Master>(go);
		master.p = planes;
		master.miss = miss;
		master.exploed1 = explosion;
		master.exploedSound1 = explodeSound;
		BulletMaster bulletMaster = Add<BulletMaster>(go);
		bulletMaster.lineBullet = bullets[0];
		bulletMaster.sectorBullet = bullets[1];
		bulletMaster.firstBullet = bullets[2];
		bulletMaster.ComprehensiveBullet = bullets[3];
		Add<SkidManager>(go).bossSkidPrefab = skid.transform;
		Add<DianJin>(go);
		go.AddComponent<AudioSource>();
		Add<SoundBackground>(go);
		return go;
	}

	// ------------------------------------------------------------------ scenes 1 to 18: the levels

	/// <summary>
	/// The rig flies along +z at Control's own 3 a second, 40 above the ground; the plane flies 30
	/// below it and the camera, 60 above it and 44 ahead, looks straight down, so the screen shows the
	/// ground from 14 behind the rig to 102 ahead of it, and the plane flies in from the bottom edge.
	/// </summary>
	static void BuildLevel()
	{
		GameObject rig = Make("Control", null, 0, 40, 0);
		rig.tag = "Control";
		Add<Control>(rig);
		GameObject eye = Make("Main Camera", rig.transform, 0, 60, 44);
		eye.tag = "MainCamera";
		eye.transform.rotation = Quaternion.Euler(90, 0, 0);
		eye.AddComponent<Camera>();
		// Enemies placed disabled wake when these volumes ahead of the rig reach them.
		GameObject trigger = Make("trigger", rig.transform, 0, -40, 70);
		trigger.tag = "Trigger";
		Solid(trigger, 35, false);
		GameObject trigger1 = Make("trigger1", rig.transform, 0, -30, 70);
		trigger1.tag = "Trigger1";
		Solid(trigger1, 35, false);
		GameObject screenFlash = Make("ScreenFlash", rig.transform, 0, -5, 15);
		screenFlash.tag = "ScreenFlash";
		screenFlash.AddComponent<MeshRenderer>();
		Add<ScreenFlash>(screenFlash);

		GameObject ground = Make("ground", null, 0, 0, 300);
		ground.AddComponent<MeshRenderer>();
		Add<TextrueMove>(ground);
		GameObject water = Make("water", null, 8, 0, 120);
		water.AddComponent<MeshRenderer>();
		Add<tex4>(water);
		GameObject fire = Make("fire", null, -8, 0, 220);
		fire.AddComponent<MeshRenderer>();
		Add<tex9>(fire);
		GameObject light = Make("lightPlan", null, 0, 5, 260);
		light.AddComponent<MeshRenderer>();
		LightPlan plan = Add<LightPlan>(light);
		plan._thisTransform = light.transform;
		plan.index = 2;

		changeBlood blood = Add<changeBlood>(Make("changeBlood", null, 0, 0, 0));
		blood.a = 30;
		blood.b = 20;
		GameObject planeSpawner = Make("npcPlaneCreater", null, 0, 10, 200);
		planeSpawner.tag = "npcCreate";
		Add<NPCPlaneCreater>(planeSpawner);

		Coin(0, 38);
		Coin(0, 42);
		// Pickups off screen when the level starts remove themselves 15 s later, so these come early.
		float z = 46.5f;
		foreach (GameObject power in fullPowers)
		{
			Instantiate(power, -14, 10, z);
			z += 4.5f;
		}

		Building(-6, 75, coin.transform, fullPowers[(int)type.maxpower].transform);
		TankSpawner(CreateNpcTank.CreatWay.way1, 0, 90, 80, 0);
		TankSpawner(CreateNpcTank.CreatWay.way2, 8, 130, 110, 40);
		TankSpawner(CreateNpcTank.CreatWay.way3, -8, 150, 130, 60);
		BossTank(6, 95);
		Cube(8, 120);
		Helicopter(0, 167);
		// The plane climbs and dips with the rig from about 26 s to 36 s, over nothing at its height;
		// the dip starts once the climb is over.
		RigTrigger<ControlUp>(0, 178);
		RigTrigger<ControlDown>(0, 286);
		// The train comes up from far behind and passes mid-screen after the dip, since each rig move
		// carries the rig 60 ahead and would drop the slowed train below mid-screen, where its turrets
		// close and it pays out unshot; slowed to Control's speed, it keeps pace near the top.
		Train(10, -464);
		LightningPair(0, 300);
		LightningHazard(-8, 320);

		// This comes on screen after 40 s.
		GameObject end = Make("levelOver", null, 0, 0, 340);
		Add<LevelOver>(end);
	}

	static GameObject Instantiate(GameObject prefab, float x, float y, float z)
	{
		return (GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(x, y, z), prefab.transform.rotation);
	}

	static void Coin(float x, float z) { Instantiate(coin, x, 10, z); }

	static void Building(float x, float z, params Transform[] awards)
	{
		Building b = Turret(Make("building", null, x, 0, z), 3, 3);
		b.awardPrefab = awards;
		b.enabled = false;
	}

	/// <summary>A Building: it opens, fires through its Attack and tags itself Dead when destroyed or past mid-screen.</summary>
	static Building Turret(GameObject go, float radius, float interval)
	{
		GameObject body = Target(go, radius);
		GameObject anima = Make("animaBuilding", go.transform, 0, 0, 0);
		anima.AddComponent<Animation>();
		Gun(go, interval);
		Building b = Add<Building>(go);
		b.animaBuilding = anima.transform;
		b.brokenBody = new[] { body.transform };
		b.explodeParticles = explosion;
		b.explodeSoundEffect = explodeSound;
		return b;
	}

	/// <summary>The train with its two turrets, each a Building that tags itself Dead when destroyed.</summary>
	static void Train(float x, float z)
	{
		GameObject go = Make("train", null, x, 0, z);
		Body(go.transform, "carriage");
		Transform[] turrets = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject turret = Make("turret" + i, go.transform, 0, 1, i == 0 ? 3 : -3);
			Turret(turret, 3, 3).maxBlood = 60;
			turrets[i] = turret.transform;
		}
		MinTrain train = Add<MinTrain>(go);
		train.cubeCollision = turrets;
		train.awardPrefab = new[] { coin.transform, coin.transform };
	}

	static void TankSpawner(CreateNpcTank.CreatWay way, float x, float z, float pathFrom, float pathTo)
	{
		GameObject go = Make("tankSpawner_" + way, null, x, 0, z);
		go.tag = "npcCreate1";
		Solid(go, 3, true);
		CreateNpcTank spawner = Add<CreateNpcTank>(go);
		spawner.creatWay = way;
		spawner.tankPrefab = tank.transform;
		spawner.awardPrefab = coin;
		spawner.tankPathPos = new[] { Make("path", null, x, 0, pathFrom).transform, Make("path", null, -x, 0, pathTo).transform };
		spawner.tankPos = Make("tankPos", go.transform, 0, 0, -3).transform;
		spawner.explodeEffect = explosion;
		spawner.explodeSoundEffect = explodeSound;
		spawner.TankNum = way == CreateNpcTank.CreatWay.way1 ? 1 : 3;
		spawner.shootWaitTime = 1;
		spawner.setEnemyWaitTime = 1;
		if (way == CreateNpcTank.CreatWay.way2)
		{
			// The bridge: two standing parts and the wreck shown once it is shot down.
			GameObject[] bridge = { Body(go.transform, "bridge0"), Body(go.transform, "bridge1"), Body(go.transform, "bridgeBroken") };
			bridge[2].renderer.enabled = false;
			spawner.bridge = Array.ConvertAll(bridge, b => b.transform);
			spawner.houseBody = new[] { Body(go.transform, "house").transform };
			spawner.explodePos = new[] { Make("explodePos", go.transform, 2, 0, 0).transform };
			Flash(go, bridge[0], bridge[1]);
		}
		spawner.enabled = false;
	}

	/// <summary>A tank placed in the level on its own path; as a boss it leaves track marks.</summary>
	static void BossTank(float x, float z)
	{
		GameObject go = Instantiate(tank, x, 0, z);
		go.name = "bossTank";
		NpcTank boss = go.GetComponent<NpcTank>();
		boss.BossEnemy = true;
		boss._isAttack = true;
		boss.maxBlood = 80;
		boss.scores = 50;
		boss.path = new[] { Make("path", null, x, 0, z - 7).transform, Make("path", null, 0, 0, z - 20).transform };
	}

	static void Helicopter(float x, float z)
	{
		// It waits below the ground. It moves along its own axes, so its pitch turns its path twice:
		// it rises nearly straight up to above the plane's height, on screen, and fades in there as it
		// becomes a target.
		GameObject go = Make("helicopter", null, x, -134, z);
		go.transform.rotation = Quaternion.Euler(13.3f, 0, 0);
		helicopter h = Add<helicopter>(go);
		h.plane = Target(go, 3);
		h.explode = explosion;
	}

	static void Cube(float x, float z)
	{
		GameObject go = Make("cube", null, x, 10, z);
		Target(go, 1.5f).renderer.enabled = false;
		cube c = Add<cube>(go);
		c.awardPrefab = fullPowers[(int)type.fensheng];
		c.explode = explosion;
		c.enabled = false;
	}

	/// <summary>MatouMove with its two LinghtingPoint ends, joined by connectLinghting's beam.</summary>
	static void LightningPair(float x, float z)
	{
		GameObject go = Make("matou", null, x, 10, z);
		Solid(go, 1, false);
		Transform[] ends = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject end = Make("linghtingPoint" + i, go.transform, i == 0 ? -2 : 2, 0, 0);
			Target(end, 1.5f).renderer.enabled = false;
			LinghtingPoint p = Add<LinghtingPoint>(end);
			p.awardPrefab = fullPowers[(int)type.daodan];
			p.enabled = false;
			ends[i] = end.transform;
		}
		MatouMove move = Add<MatouMove>(go);
		move.cube = ends;
		move.explode = explosion;
		move.enabled = false;
		connectLinghting beam = Add<connectLinghting>(go);
		beam.linghtingPoint = ends;
		beam.mat = new Material((Shader)null) { name = "linghting" };
		beam.explode = explosion;
		beam.enabled = false;
	}

	static void LightningHazard(float x, float z)
	{
		GameObject go = Make("shandian", null, x, 10, z);
		go.AddComponent<MeshRenderer>();
		Solid(go, 2, false);
		shandian s = Add<shandian>(go);
		s.flashLighting = hit;
		s.countTime = 1;
	}

	static void RigTrigger<T>(float x, float z) where T : MonoBehaviour, new()
	{
		Add<T>(Make(typeof(T).Name, null, x, 0, z));
	}
}
