/*
 * Runs one scripted scenario chosen by the first command-line argument and prints what the player
 * would see at each step. Each Play method builds its scene through Scenes, advances time with
 * Play, and acts as the player by calling GUI methods, sending messages, shooting NPCs or hiding
 * objects. Between these steps it reads back static flags and component state and prints them with
 * Say. Builders that reset the scene are called again when a scenario needs a fresh level, as
 * PlayLevel does for its second half.
 */
using System;
using UnityEngine;
using static Scenes;

/// <summary>
/// Loads the scene named on the command line and plays it, printing what each step did.
/// </summary>
public static class Program {
	/// <summary>
	/// Every report goes through this one line to standard output, so the program's output is the
	/// sequence of these lines.
	/// </summary>
	static void Say(string line) { Console.WriteLine(line); }

	public static int Main(string[] args) {
		// A missing argument becomes the empty string, which matches no case and falls through to
		// the usage text with exit code 1. Every known name runs its scenario and returns 0.
		switch(args.Length > 0 ? args[0] : "") {
		case "level": PlayLevel(); break;
		case "boss3": PlayBoss3(); break;
		case "boss5": PlayBoss5(); break;
		case "boss6": PlayBoss6(); break;
		case "lab": PlayLab(); break;
		case "menu": PlayMenu(); break;
		case "stats": PlayStats(); break;
		default:
			Say("usage: dotnet run --project example -- level|boss3|boss5|boss6|lab|menu|stats");
			return 1;
		}
		return 0;
	}

	static void PlayLevel() {
		Level();
		// At the default 0.05 s frame this is two frames, enough for the new components to run
		// their start-up before the HUD is read.
		Play(0.1f);
		var gui = GameGUI.Instance;
		Say($"a. HUD start: HP {gui.UI_HP.fillAmount}, shield {gui.UI_HPShild.fillAmount}, scores {gui.UI_Scores.text}, coins {gui.UI_Coins.text}, stage made {StageEnviroment.Current != null}, audio listener on {gui.ALisner.enabled}");
		gui.BtnDown();
		Say($"b. BtnDown: ButtonDown {ShipContol.ButtonDown}");
		// isStoped is forced on before BtnUp so the next line shows what BtnUp leaves it as.
		TapControl.isStoped = true;
		gui.BtnUp();
		Say($"   BtnUp: ButtonDown {ShipContol.ButtonDown}, isStoped {TapControl.isStoped}");
		gui.BtnDown();
		// The same setup is repeated so that BtnStopUp starts from the state BtnUp started from.
		TapControl.isStoped = true;
		gui.BtnStopUp();
		Say($"   BtnStopUp, not paused: ButtonDown {ShipContol.ButtonDown}, isStoped {TapControl.isStoped}");
		gui.Pause();
		// The HUD's last child is taken as the menu Pause made, and its Canvas camera is printed.
		var menu = gui.transform.GetChild(gui.transform.childCount - 1).gameObject;
		Say($"c. Pause: {menu.name} under {menu.transform.parent.name}, drawn by {menu.GetComponent<Canvas>().worldCamera.name}");
		// SendMessage calls OnApplicationPause on every component of the HUD object that has it;
		// Count then shows whether another PauseMenu clone was added.
		gui.gameObject.SendMessage("OnApplicationPause", true);
		Say($"   OnApplicationPause(true): {Count(gui.gameObject, "PauseMenu(Clone)")} pause menus");
		// The flag is set by hand so the second Pause call runs in the already-paused case.
		GameGUI.isPaused = true;
		gui.Pause();
		Say($"   Pause while paused: {Count(gui.gameObject, "PauseMenu(Clone)")} pause menus");
		gui.gameObject.SendMessage("FailRec", "no permission");
		Say($"e. FailRec: RecIndicator shown {gui.RecIndicator.activeSelf}");
		gui.gameObject.SendMessage("FailStop", "still recording");
		Say($"   FailStop: RecIndicator shown {gui.RecIndicator.activeSelf}");
		gui.Menu();
		Play(0.1f);
		Say($"d. Menu: Lose panel {gui.Lose.activeSelf}, Win panel {gui.Win.activeSelf}");

		// The level is built again from scratch; this time its return value, the Finish prefab, is
		// kept.
		var finish = Level();
		Play(0.1f);
		// gui is fetched again because the rebuilt scene has a new HUD.
		gui = GameGUI.Instance;
		// timeScale is set to 0.5 before the finish appears, so the print shows what the finish
		// leaves it at.
		Time.timeScale = 0.5f;
		// Instantiating the prefab brings its GameOver component into the scene.
		UnityEngine.Object.Instantiate(finish);
		Play(0.1f);
		var ship = ShipContol.Player;
		Say($"f. Finish: boost buttons shown {gui.BoostButtons.gameObject.activeSelf}, touch anim {TapControl.Instance.TouchAnim.GetBool("show")}, timeScale {Time.timeScale}, ship gun on {ship.GetComponentsInChildren<Turret>()[0].enabled}, control {ShipContol.Instance.ControlType}");
		Play(0.1f);
		Say($"   game over: Lose panel {gui.Lose.activeSelf}, Win panel {gui.Win.activeSelf}");
		Play(2);
		// The object is found once and kept, so the same object's position can be read again 2.5 s
		// later.
		var move = GameObject.Find("ShipMove(Clone)");
		Say($"   hyperspace at {GameObject.Find("HyperExit(Clone)").transform.position}, ship shown {ship.activeSelf}, stand-in ship at {move.transform.position}");
		Play(2.5f);
		Say($"   hyperspace still there {GameObject.Find("HyperExit(Clone)") != null}, stand-in ship moved to {move.transform.position}");
		Play(1);
		Say($"   stand-in ship still there {GameObject.Find("ShipMove(Clone)") != null}");
	}

	static void PlayBoss3() {
		var boss = Boss3();
		var npc = boss.GetComponent<NPCControl>();
		var anim = boss.GetComponent<Animator>();
		// The reference is taken before the fight, because the end of the scenario checks whether
		// the Boss3Fontain component has been removed.
		var fountain = GameObject.Find("Boss3Fontain").GetComponent<Boss3Fontain>().f;
		Play(0.1f);
		Say($"stage music playing {GameGUI.Instance.StageMusic.GetComponent<AudioSource>().isPlaying}, boss bar shown {GameGUI.Instance.UI_BossHP.transform.parent.parent.gameObject.activeSelf}");
		// The loop runs while npc still tests true. Unity's overloaded bool turns false once the
		// boss object is destroyed. With 600 health from Scenes.Boss3 and 60 damage on every even
		// second, ten hits are needed, the last at t = 20, if nothing else changes its health.
		for(int t = 1; npc; t++) {
			Play(1);
			// npc is tested again because the second just played may already have destroyed the
			// boss.
			if(t % 2 == 0 && npc) Shoot(npc, 60);
			Say($"t={t}s health {npc.Health} bar {GameGUI.Instance.UI_BossHP.fillAmount:F2} ears {boss.LeftEar.activeSelf} cheeks {boss.LeftCheeks.activeSelf || boss.RightCheeks.activeSelf} arms L{anim.GetBool("AttackLeftHand")} R{anim.GetBool("AttackRightHand")} C{anim.GetBool("AttackCentre")} knocked out {anim.GetBool("Damaged")} spark {GameObject.Find("Spark(Clone)") != null}");
		}
		Play(0.1f);
		Say($"boss dead: bar shown {GameGUI.Instance.UI_BossHP.transform.parent.parent.gameObject.activeSelf}, Win {StageEnviroment.Win}, KillBoss {StageEnviroment.KillBoss}");
		Say($"b. coin fountain source: {fountain.Source.name} of {fountain.Source.parent.parent.name}, Boss3Fontain removed {GameObject.Find("Boss3Fontain").GetComponent<Boss3Fontain>() == null}");
	}

	static void PlayBoss5() {
		var boss = Boss5();
		// Under the boss only the three generators carry NPCControl, so gens holds Generator0, 1
		// and 2 in creation order.
		var gens = boss.GetComponentsInChildren<NPCControl>();
		// With LaunchDelay 1, the prints at 0.5 s and 1.5 s fall before and after the launch.
		Play(0.5f);
		Say($"before launch: generator collider on {gens[0].GetComponent<Collider>().enabled}, front gun on {boss._turrets[0].enabled}");
		Play(1);
		Say($"launched {Boss5.isLaunched}: generator colliders on {gens[0].GetComponent<Collider>().enabled}, front gun (in sector) on {boss._turrets[0].enabled}, back gun (outside) on {boss._turrets[1].enabled}, boss bar {GameGUI.Instance.UI_BossHP.fillAmount:F2}");
		// Each generator gets 3 s of play, then 100 damage. That equals NPCControl's default
		// health, which Scenes.Boss5 does not change, so the hit brings Health to zero and
		// DoDamage destroys it.
		for(int i = 0; i < gens.Length; i++) {
			Play(3);
			Say($"top turrets at {boss.TopTurrets.transform.localRotation.eulerAngles.y:F0}°, rotation speed {boss._RSpeed}");
			Shoot(gens[i], 100);
			Play(0.1f);
			Say($"generator {i} destroyed: boss bar {GameGUI.Instance.UI_BossHP.fillAmount:F2}, rotation speed {boss._RSpeed}, Death {boss.GetComponent<Animator>().GetBool("Death")}");
		}
		Say($"guns on {boss._turrets[0].gameObject.activeSelf}, blast {boss.BlastSound.GetComponent<AudioSource>().isPlaying}, Win {StageEnviroment.Win}, KillBoss {StageEnviroment.KillBoss}");
		Play(1.1f);
		Say($"coin fountain running {boss.FontainCoins != null}");
		Play(1.4f);
		Say($"coin fountain done {boss.FontainCoins == null}, dialog shown {UI_ShowDialog.IsShow}");
		Play(5.5f);
		Say($"Finish instantiated {GameObject.Find("Finish(Clone)") != null}");
		Play(6);
		Say($"end of level: Win panel {GameGUI.Instance.Win.activeSelf}, ship shown {ShipContol.Player.activeSelf}");
	}

	static void PlayBoss6() {
		var boss = Boss6();
		var lasers = boss.LaserTurrets.GetComponent<TurretControl>().Turrets;
		var centre = boss.CenterTurrets.GetComponents<Turret>();
		// The boss is built at z 20, which is why the text gives 20.00 as the start. The prints
		// that follow land 2.6, 3.5, 5.5 and 7.5 s after the build.
		float far = PlayFarthestZ(boss.transform, 2.6f);
		Say($"boulder dash: the boss went from z 20.00 to {far:F2} and back to {boss.transform.position.z:F2}, boulder shown {boss.BolderDush.activeSelf}");
		Play(0.9f);
		Say($"Laser2: lasers on {lasers[0].enabled} {lasers[1].enabled} {lasers[2].enabled}");
		Play(2);
		Say($"Center3: centre turrets on {centre[0].enabled} {centre[1].enabled} {centre[2].enabled}, lasers shown {boss.LaserTurrets.activeSelf}");
		Play(2);
		Say($"Idle: centre shown {boss.CenterTurrets.activeSelf}, lasers shown {boss.LaserTurrets.activeSelf}");
		for(int p = 0; p < 3; p++) {
			Say($"plane {p}: markers live {Markers(boss)}");
			// Each plane holds two generators of 50 health, so a single 50-damage shot reaches
			// zero for each.
			foreach(var n in boss.GenPlane[p].GetComponentsInChildren<NPCControl>()) Shoot(n, 50);
			Play(2.5f);
			// Rotating the up vector by the ring's local rotation prints the direction the ring
			// now faces.
			Say($"plane {p} cleared: boss bar {GameGUI.Instance.UI_BossHP.fillAmount:F2}, ring turned to {boss.RotationCenter.transform.localRotation * Vector3.up}");
		}
		Say($"boss dead {boss == null}: death art {GameObject.Find("s6_BossDeath(Clone)") != null}, Win {StageEnviroment.Win}, KillBoss {StageEnviroment.KillBoss}");
	}
	/// <summary>
	/// Joins the names of all NPCRemote markers still under the boss, each followed by a space. The
	/// result is empty once none remain.
	/// </summary>
	static string Markers(Boss6 boss) {
		string s = "";
		foreach(var r in boss.GetComponentsInChildren<NPCRemote>()) s += r.name + " ";
		return s;
	}

	static void PlayLab() {
		var forge = Lab();
		Play(0.5f);
		var drag = GameObject.Find("DragHint(Clone)").GetComponent<UI_DragDropTutorial>();
		Say($"b. DragModTutor: hint drags {drag.GetPos.name} to {drag.DropPos.name}, pointer at {drag.transform.position}");
		// Mod1 is the only mod Scenes.Lab enables.
		forge.DropMod(GameObject.Find("Mod1").GetComponent<UI_Mod>());
		Play(0.5f);
		// The hint is looked up again so the next prints read whichever DragHint clone exists
		// after the drop.
		drag = GameObject.Find("DragHint(Clone)").GetComponent<UI_DragDropTutorial>();
		Say($"   mod dropped: LabDragMod done {Tutorial("LabDragMod").Done}");
		Say($"c. DragCoreTutor: hint drags {drag.GetPos.name} to {drag.DropPos.name}");
		// Core1 is the slot that Scenes.Lab fills with cores 3 and 4.
		forge.DropCore(GameObject.Find("Core1").GetComponent<UI_Core>());
		Play(1);
		Say($"   core dropped, points {UI_Forge.ActiveMod.Mod.Points}: LabDragCore done {Tutorial("LabDragCore").Done}, drag hint gone {GameObject.Find("DragHint(Clone)") == null}");
		// Counting under the forge's parent, the Lab object, covers the hints placed next to the
		// tutors.
		Say($"a. Scena 0: click hints {Count(forge.transform.parent.gameObject, "ClickHint(Clone)")}, LabPoints done {Tutorial("LabPoints").Done}");
		forge.BtnForge();
		Play(1);
		Say($"   Scena 6, processing: click hints {Count(forge.transform.parent.gameObject, "ClickHint(Clone)")}, LabProcess done {Tutorial("LabProcess").Done}");
		Play(2);
		Say($"   Scena 7, processed: click hints {Count(forge.transform.parent.gameObject, "ClickHint(Clone)")}, LabEndProcess done {Tutorial("LabEndProcess").Done}");
	}

	static void PlayMenu() {
		var gui = Menu();
		Play(1);
		GameObject.Find("ShopWindow").SetActive(false);
		Say("the player closes the shop");
		Play(1.5f);
		Say($"a. Scena 3 after 1 s: play hint {GameObject.Find("PlayHint(Clone)") != null}, done {Tutorial("MainMenuPlay").Done}");
		Play(1);
		Say($"   Scena 4 after 2 s: shop hint {GameObject.Find("ShopHint(Clone)") != null}, done {Tutorial("MainMenuShop").Done}");
		Play(1);
		Say($"   Scena 5 after 3 s: pause hint {GameObject.Find("PauseHint(Clone)") != null}, timeScale {Time.timeScale}");
		GameObject.Find("Ok").SetActive(false);
		Play(0.2f);
		Say($"   Ok pressed: pause hint {GameObject.Find("PauseHint(Clone)") != null}, timeScale {Time.timeScale}, done {Tutorial("MainMenuPause").Done}");
		// With a 1 s frame this runs 600 frames, a quick way to move GameTime about 600 s forward.
		Play(600, 1);
		var hint = GameObject.Find("ClickHint(Clone)").GetComponent<UI_ClickTutorial>();
		Say($"   Scena 2 at GameTime {GameEnvironment.GameTime:F0}: hint under {hint.transform.parent.name}, pointer at {hint.Pos.position} for the lab button at {hint.Parent.transform.position}, done {Tutorial("MainMenuLab").Done}");
		// The slide tutorial is marked done by hand, since nothing in this scene completes it.
		Tutorial("MainMenuSlideStage").Done = 1;
		Say("the player finishes the main menu slide");
		// Another 1200 one-second frames.
		Play(1200, 1);
		var ft = GameObject.Find("ForceTouchButton");
		Say($"d. ForceTouchTutor at GameTime {GameEnvironment.GameTime:F0}: click hints under MainGUI {Count(gui.gameObject, "ClickHint(Clone)")}, done {Tutorial("ForceTouch").Done}");
		ft.SetActive(false);
		Play(0.2f);
		Say($"   force touch used: done {Tutorial("ForceTouch").Done}");
	}

	static void PlayStats() {
		var stat = Stats();
		// Stats sets timeScale to 0, so the first print shows what the stat window plays at over
		// the stopped game.
		Play(2.5f);
		Say($"timeScale {Time.timeScale}: {stat.ShowCounter} stat lines shown, FinalStat done {Tutorial("FinalStat").Done}, hint {GameObject.Find("ClickHint(Clone)") != null}");
		Play(1);
		Say($"{stat.ShowCounter} stat lines shown, hint {GameObject.Find("ClickHint(Clone)") != null}");
		Play(1);
		var hint = GameObject.Find("ClickHint(Clone)").GetComponent<UI_ClickTutorial>();
		Say($"a. Scena 1: hint under {hint.transform.parent.name}, pointer at {hint.Pos.position} over the Continue button at {hint.Parent.transform.position}, game camera shown {GameObject.Find("GameCamera") != null}");
	}
}
