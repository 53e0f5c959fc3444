/*
 * Builds each scenario's scene in code and drives it. Level, Lab, Menu and Stats each begin with
 * PlayerLoop.Clear, and the boss builders start from Level, so every builder starts from an
 * emptied scene. Objects come from Obj, Hidden and Prefab and are wired by setting the components'
 * public fields. Play and PlayFarthestZ advance time only through PlayerLoop.Frame. Shoot, Count
 * and Tutorial let a scenario act on the scene and read it back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds each scene as the editor's scene and prefabs would hold it (objects,
/// components, inspector fields), plays it frame by frame and stands in for the player.
/// </summary>
public static class Scenes {
	/// <summary>
	/// With ui set, the RectTransform is given at construction, so UI objects never hold a plain
	/// Transform. SetParent with false keeps the local values, so positions set afterwards are
	/// relative to the parent. A null parent leaves the object at the root.
	/// </summary>
	public static GameObject Obj(string name, GameObject parent = null, bool ui = false) {
		var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		if(parent) go.transform.SetParent(parent.transform, false);
		return go;
	}
	// Saved hidden in the scene: it is hidden before its components come, as the editor loads it.
	public static GameObject Hidden(string name, GameObject parent = null) {
		var go = Obj(name, parent);
		go.SetActive(false);
		return go;
	}
	public static GameObject Prefab(string name) { return PlayerLoop.Prefab(new GameObject(name)); }
	public static void Play(float seconds, float dt = 0.05f) {
		// The frame count is seconds / dt rounded to the nearest integer: 0.1 s at 0.05 gives 2
		// frames, and Play(600, 1) gives 600. Anything under half a frame runs none, and
		// Math.Round sends an exact half to the even number.
		for(int i = (int)Math.Round(seconds / dt); i > 0; i--) PlayerLoop.Frame(dt);
	}
	// Plays and returns the farthest z that the object reached.
	public static float PlayFarthestZ(Transform t, float seconds) {
		// Starting from the current z means the result is never below the start position.
		float far = t.position.z;
		for(int i = (int)Math.Round(seconds / 0.05f); i > 0; i--) {
			PlayerLoop.Frame(0.05f);
			far = Mathf.Max(far, t.position.z);
		}
		return far;
	}
	// A shot of the player's: the collision message, then the damage.
	public static void Shoot(NPCControl npc, float damage) {
		// The contact sits at the NPC's own position with a fixed normal. The message is sent
		// before DoDamage, so NPCControl.LastHit already holds this collision when the damage, and
		// any OnDie it triggers, runs.
		var hit = new ContactPoint { point = npc.transform.position, normal = new Vector3(0.6f, 0.5f, -0.6f) };
		npc.gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { hit } });
		npc.DoDamage(new DmgPar(damage, Vector3.forward));
	}
	/// <summary>
	/// Only direct children are counted, and only on an exact name match such as
	/// "PauseMenu(Clone)".
	/// </summary>
	public static int Count(GameObject parent, string name) {
		int n = 0;
		for(int i = 0; i < parent.transform.childCount; i++) if(parent.transform.GetChild(i).name == name) n++;
		return n;
	}
	/// <summary>
	/// A linear search for the first entry with that Id, null for an unknown id. DataBase is
	/// static, so a Done set here stays for the rest of the process.
	/// </summary>
	public static TutorInfo Tutorial(string id) {
		foreach(var t in GameEnvironment.DataBase.Tutorials) if(t.Id == id) return t;
		return null;
	}

	// The level: the HUD, the ship, the tap control, the camera slider. Returns the Finish prefab.
	public static GameObject Level() {
		PlayerLoop.Clear();
		var hud = Obj("HUD", null, true);
		var gui = hud.AddComponent<GameGUI>();
		gui.UI_HP = Obj("HP", hud, true).AddComponent<Image>();
		gui.UI_HPShild = Obj("Shield", hud, true).AddComponent<Image>();
		var bossPanel = Obj("BossPanel", hud, true);
		gui.UI_BossHP = Obj("BossHP", Obj("BossBar", bossPanel, true), true).AddComponent<Image>();
		// The panel is hidden after its bar is built; Program reads it as
		// UI_BossHP.transform.parent.parent.
		bossPanel.SetActive(false);
		gui.UI_Scores = Obj("Scores", hud, true).AddComponent<Text>();
		gui.UI_Coins = Obj("Coins", hud, true).AddComponent<Text>();
		// The cast holds because Obj with ui true gives the object a RectTransform.
		gui.BoostButtons = (RectTransform)Obj("BoostButtons", hud, true).transform;
		gui.RecIndicator = Obj("RecIndicator", hud, true);
		// Both end panels start hidden; CameraSlider.ShowEnd shows one of them.
		gui.Win = Hidden("Win", hud);
		gui.Lose = Hidden("Lose", hud);
		gui.UICamera = Obj("UICamera", hud).AddComponent<Camera>();
		gui.ALisner = hud.AddComponent<AudioListener>();
		var music = Obj("StageMusic", hud);
		// The AudioSource is started here, so the music is already playing when a scenario first
		// checks it.
		music.AddComponent<AudioSource>().Play();
		gui.StageMusic = music.AddComponent<PlaySound>();
		gui.pause = Prefab("PauseMenu");
		gui.pause.AddComponent<Canvas>();
		var ship = Obj("Ship");
		ship.AddComponent<ShipContol>();
		Gun("ShipGun", ship, Vector3.forward);
		var tap = Obj("TapControl");
		// TouchAnim is the Animator on the same object, and show starts true so a later change to
		// it can be seen.
		tap.AddComponent<TapControl>().TouchAnim = tap.AddComponent<Animator>();
		tap.GetComponent<Animator>().SetBool("show", true);
		// Adding CameraSlider runs its OnEnable, which sets Instance and clears isGameOver and
		// isRevive for the new level.
		Obj("CameraSlider").AddComponent<CameraSlider>().transform.position = new Vector3(0, 0, -10);
		var finish = Prefab("Finish");
		var end = finish.AddComponent<GameOver>();
		end.HyperExitPrefab = Prefab("HyperExit");
		end.MovePrefab = Prefab("ShipMove");
		return finish;
	}
	/// <summary>
	/// Each gun gets its own Bullet prefab and TimeForShooting 2; callers that need the object take
	/// .gameObject.
	/// </summary>
	static Turret Gun(string name, GameObject parent, Vector3 position) {
		var t = Obj(name, parent).AddComponent<Turret>();
		t.transform.localPosition = position;
		t.Bullet = Prefab("Bullet");
		t.TimeForShooting = 2;
		return t;
	}
	/// <summary>
	/// The AudioSource comes first because PlaySound.Play and Stop fetch it with GetComponent on
	/// the same object.
	/// </summary>
	static PlaySound Sound(string name, GameObject parent) {
		var go = Obj(name, parent);
		go.AddComponent<AudioSource>();
		return go.AddComponent<PlaySound>();
	}

	public static Boss3 Boss3() {
		Level();
		var go = Obj("Boss3");
		go.transform.position = new Vector3(2, 0, 20);
		go.AddComponent<Animator>();
		var npc = go.AddComponent<NPCControl>();
		npc.Health = 600;
		npc.mrList.Add(Obj("Armor", go).AddComponent<MeshRenderer>());
		npc.ArtOfDie = Prefab("s3_BossDeath");
		Obj("FaceDown", Obj("Head", npc.ArtOfDie));
		var b = go.AddComponent<Boss3>();
		b.DmgList = new List<GameObject> { Obj("Brain", go) };
		b.DmgList[0].AddComponent<MeshRenderer>();
		// The timers add up to 1 + 3 + 1 + 1 + 1 + 1 + 2 + 1 = 11 s for one pass of the timeline.
		b.TimeLine = new List<Boss3Event> { E3(Boss3Action.Ears, 1), E3(Boss3Action.Punch, 3), E3(Boss3Action.PunchUp, 1),
			E3(Boss3Action.Cheeks, 1), E3(Boss3Action.MidPunch, 1), E3(Boss3Action.MidPunchUp, 1), E3(Boss3Action.AimPunch, 2), E3(Boss3Action.PunchUp, 1) };
		// HealthLine reuses Boss3Event, with Timer values 400 and 250, both below the 600 health
		// set above.
		b.HealthLine = new List<Boss3Event> { E3(Boss3Action.KnockOut, 400), E3(Boss3Action.KnockIn, 250) };
		b.LeftEar = Gun("LeftEar", go, -Vector3.right).gameObject;
		b.RightEar = Gun("RightEar", go, Vector3.right).gameObject;
		b.LeftCheeks = Gun("LeftCheeks", go, -Vector3.right).gameObject;
		b.RightCheeks = Gun("RightCheeks", go, Vector3.right).gameObject;
		b.PunchSound = Sound("PunchSound", go);
		b.Spark = Prefab("Spark");
		b.Spark.AddComponent<CoinBonus>();
		// The fountain starts hidden, so its Start, and with it the coin throwing, waits until it
		// is activated.
		var fountain = Hidden("Fountain");
		fountain.AddComponent<FontainOfCoins>().Coin = Prefab("Coin");
		Obj("Boss3Fontain").AddComponent<Boss3Fontain>().f = fountain.GetComponent<FontainOfCoins>();
		return b;
	}
	public static Boss3Event E3(Boss3Action action, float timer) { return new Boss3Event { Action = action, Timer = timer }; }

	public static Boss5 Boss5() {
		// The Finish prefab from this Level goes into b.Finish below.
		var finish = Level();
		var go = Obj("Boss5");
		go.transform.position = new Vector3(0, 0, 20);
		go.AddComponent<Animator>();
		var b = go.AddComponent<Boss5>();
		b.LaunchDelay = 1;
		b.RotationDelay = 2;
		b.RotationTime = 1;
		b.pointer = Obj("Pointer", Obj("Aim", go));
		b.TopTurrets = Obj("TopTurrets", go);
		b._TopTurrets = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			var g = Obj("Generator" + i, go);
			// i * 3 - 3 spaces the generators at x -3, 0 and 3, two units up.
			g.transform.localPosition = new Vector3(i * 3 - 3, 2, 0);
			g.AddComponent<Collider>();
			g.AddComponent<ObjectSliderFromCameraToCamera>().GO = g;
			g.AddComponent<Boss5Generator>();
			var top = b._TopTurrets[i] = Hidden("TopTurret" + i, b.TopTurrets);
			top.transform.localRotation = Quaternion.Euler(0, i * 120, 0);
			// Rotating (0, 3, -4) by the turret's own yaw places it on a ring. For i = 1 (120°)
			// this gives about (-3.46, 3, 2).
			top.transform.localPosition = top.transform.localRotation * new Vector3(0, 3, -4);
			top.AddComponent<Turret>().Bullet = Prefab("Laser");
			// Each hidden top turret carries an NPCRemote pointing at its generator's NPCControl,
			// which is added right here.
			top.AddComponent<NPCRemote>().NPC = g.AddComponent<NPCControl>();
		}
		// Relative to the boss, the front gun sits at z -3 and the back gun at z +3.
		b._turrets = new[] { Gun("FrontGun", go, new Vector3(0, 0, -3)), Gun("BackGun", go, new Vector3(0, 0, 3)) };
		b.SelfActivateTurret = new[] { Gun("SelfGun", go, Vector3.up).gameObject };
		b.FontainCoins = Hidden("Fountain");
		var f = b.FontainCoins.AddComponent<FontainOfCoins>();
		f.Source = go.transform;
		f.Coin = Prefab("Coin");
		// Five coins instead of the default ten; with the default 0.1 s Delay, the last one is
		// thrown 0.4 s after the fountain starts.
		f.Count = 5;
		b.Finish = finish;
		b.BlastSound = Sound("BlastSound", go);
		b.LaserSound = Sound("LaserSound", go);
		return b;
	}

	public static Boss6 Boss6() {
		Level();
		var go = Obj("Boss6");
		go.transform.position = new Vector3(0, 0, 20);
		var b = go.AddComponent<Boss6>();
		b.Anim = go.AddComponent<Animator>();
		go.AddComponent<NPCControl>().Health = 100;
		b.ArtOfDie = Prefab("s6_BossDeath");
		b.DownDistance = 5;
		b.DownSpeed = 5;
		b.UpSpeed = 10;
		b.BolderDush = Obj("BolderDush", go);
		b.CenterTurrets = Obj("CenterTurrets", go);
		// The three Turret components share one object, so GetComponents on it returns all three
		// in the order added.
		for(int i = 0; i < 3; i++) b.CenterTurrets.AddComponent<Turret>().Bullet = Prefab("Bullet");
		b.LaserTurrets = Obj("LaserTurrets", go);
		b.LaserTurrets.AddComponent<TurretControl>().Turrets = new[] {
			Gun("Laser0", b.LaserTurrets, -Vector3.right), Gun("Laser1", b.LaserTurrets, Vector3.up), Gun("Laser2", b.LaserTurrets, Vector3.right) };
		b.RotationCenter = Obj("RotationCenter", go);
		b.RotationCenter.AddComponent<Animator>();
		b.RotationMiddle = Obj("RotationMiddle", b.RotationCenter);
		b.RotationMiddle.AddComponent<Animator>();
		b.GenPlane = new GameObject[3];
		for(int p = 0; p < 3; p++) {
			b.GenPlane[p] = Obj("Plane" + p, b.RotationMiddle);
			for(int i = 0; i < 2; i++) {
				// This makes six generators of 50 health. Their markers hang from the boss root
				// rather than the plane, so Program's Markers finds them on the boss.
				var n = Obj("Generator" + p + i, b.GenPlane[p]).AddComponent<NPCControl>();
				n.Health = 50;
				Obj("Marker" + p + i, go).AddComponent<NPCRemote>().NPC = n;
			}
		}
		b.TimeLine = new List<Boss6Event> { E6(Boss6Action.BolderDash, 1), E6(Boss6Action.Laser2, 2), E6(Boss6Action.Center3, 2), E6(Boss6Action.Idle, 2) };
		return b;
	}
	static Boss6Event E6(Boss6Action action, float timer) { return new Boss6Event { Action = action, Timer = timer }; }

	// The click hint: its pointer and the camera that draws it.
	static GameObject ClickHint() {
		var hint = Prefab("ClickHint");
		var ct = hint.AddComponent<UI_ClickTutorial>();
		ct.Pos = Obj("Pointer", hint).transform;
		ct.Cam = Obj("HintCamera", hint).AddComponent<Camera>();
		ct.Cam.transform.position = new Vector3(0, 0, -5);
		return hint;
	}
	static BtnClickTutor Tutor(GameObject host, string id, int scena, GameObject pref, GameObject btn, float startTime) {
		var t = host.AddComponent<BtnClickTutor>();
		t.Id = id;
		t.Scena = scena;
		t.Pref = pref;
		t.Btn = btn;
		t.StartTime = startTime;
		return t;
	}

	// The lab: the forge and its button, two mods (the second enabled), two core slots (the
	// second holding cores), and their tutors.
	public static UI_Forge Lab() {
		PlayerLoop.Clear();
		var lab = Obj("Lab", null, true);
		var forge = Obj("Forge", lab, true).AddComponent<UI_Forge>();
		var forgeBtn = Obj("ForgeButton", lab, true);
		forgeBtn.AddComponent<Button>();
		var mods = new UI_Mod[2];
		var cores = new UI_Core[2];
		for(int i = 0; i < 2; i++) {
			mods[i] = Obj("Mod" + i, lab, true).AddComponent<UI_Mod>();
			mods[i].transform.localPosition = new Vector3(i * 100, -200, 0);
			// Only the second mod, index 1, is enabled.
			mods[i].Mod = new ModInfo { Enabled = i == 1 };
			cores[i] = Obj("Core" + i, lab, true).AddComponent<UI_Core>();
			cores[i].transform.localPosition = new Vector3(i * 100, -300, 0);
		}
		cores[1].core.AddRange(new[] { 3, 4 });
		// One DragHint prefab is shared by both drag tutors.
		var drag = Prefab("DragHint");
		drag.AddComponent<UI_DragDropTutorial>();
		var dm = Obj("DragModTutor", lab, true).AddComponent<DragModTutor>();
		dm.Id = "LabDragMod";
		dm.Pref = drag;
		dm.Mods = mods;
		dm.Forge = forge.gameObject;
		var dc = Obj("DragCoreTutor", lab, true).AddComponent<DragCoreTutor>();
		dc.Id = "LabDragCore";
		dc.Pref = drag;
		dc.Cores = cores;
		dc.Forge = forge.gameObject;
		// One click-hint prefab serves the tutors for scenes 0, 6 and 7, all pointing at the forge
		// button after 0.5 s.
		var click = ClickHint();
		Tutor(Obj("PointsTutor", lab, true), "LabPoints", 0, click, forgeBtn, 0.5f);
		Tutor(Obj("ProcessTutor", lab, true), "LabProcess", 6, click, forgeBtn, 0.5f);
		Tutor(Obj("EndProcessTutor", lab, true), "LabEndProcess", 7, click, forgeBtn, 0.5f);
		return forge;
	}

	// The main menu on a force-touch device, with the shop shown.
	public static MainGUI Menu() {
		PlayerLoop.Clear();
		// Set before the menu is built, so GameEnvironment.DefaultForceTouch returns true from the
		// start.
		Input.touchPressureSupported = true;
		// The GameEnvironment object is what accumulates GameTime in its Update.
		Obj("GameEnvironment").AddComponent<GameEnvironment>();
		var gui = Obj("MainGUI", null, true).AddComponent<MainGUI>();
		var cam = Obj("MenuCamera", gui.gameObject).AddComponent<Camera>();
		cam.transform.position = new Vector3(0, 0, -10);
		var menu = Obj("Menu", gui.gameObject, true);
		menu.AddComponent<Canvas>().worldCamera = cam;
		var labBtn = Obj("LabButton", menu, true);
		labBtn.transform.position = new Vector3(3, -2, 0);
		// These windows are saved hidden; the shop below is the only window left active.
		Hidden("LabWindow", gui.gameObject).AddComponent<UI_Wnd_Lab>();
		Hidden("PlayerInfoWindow", gui.gameObject).AddComponent<UI_Wnd_PlayerInfo>();
		Hidden("SettingsPanel", gui.gameObject).AddComponent<UI_Pnl_Settings>();
		Hidden("StageInfoWindow", gui.gameObject).AddComponent<UI_Wnd_StageInfo>();
		Obj("ShopWindow", gui.gameObject, true).AddComponent<UI_Wnd_IAP>();
		Tutor(Obj("LabTutor", menu, true), "MainMenuLab", 2, ClickHint(), labBtn, 1);
		// The play and shop tutors are given no button, only a hint prefab.
		Tutor(Obj("PlayTutor", menu, true), "MainMenuPlay", 3, Prefab("PlayHint"), null, 1);
		Tutor(Obj("ShopTutor", menu, true), "MainMenuShop", 4, Prefab("ShopHint"), null, 2);
		// The pause hint closes when the player presses its Ok button, which hides the button.
		var pauseHint = Prefab("PauseHint");
		pauseHint.AddComponent<UI_ClickTutorial>().Parent = Obj("Ok", pauseHint);
		Tutor(Obj("PauseTutor", menu, true), "MainMenuPause", 5, pauseHint, null, 3);
		var ft = Obj("ForceTouchButton", menu, true).AddComponent<ForceTouchTutor>();
		ft.Id = "ForceTouch";
		ft.Pref = ClickHint();
		ft.StartTime = 1;
		return gui;
	}

	// The final statistics over the stopped game: ten stat lines and the tutor of its Continue button.
	public static UI_Wnd_FinalStat Stats() {
		PlayerLoop.Clear();
		// timeScale is zero before any of the window's objects exist.
		Time.timeScale = 0;
		var gameCam = Obj("GameCamera");
		gameCam.AddComponent<Camera>();
		var wnd = Obj("FinalStat", Obj("StatsCanvas", null, true), true);
		var stat = wnd.AddComponent<UI_Wnd_FinalStat>();
		stat.Lines = new GameObject[10];
		for(int i = 0; i < 10; i++) stat.Lines[i] = Hidden("Line" + i, wnd);
		// The tutor sits on the stat window itself, with HideCam set to the game camera and DtPos
		// as an offset of one unit up.
		var t = Tutor(wnd, "FinalStat", 1, ClickHint(), Obj("Continue", wnd, true), 1);
		t.HideCam = gameCam;
		t.DtPos = new Vector3(0, 1, 0);
		return stat;
	}
}
