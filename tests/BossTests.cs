/*
 * Drives three boss fights, from Boss3, Boss5 and Boss6, and checks the boss, its HP bar on
 * GameGUI and the StageEnviroment results at fixed points of play. Each check depends on the total
 * of the Play calls before it, and the Shoot calls between them deal the damage. Some tests swap a
 * boss's TimeLine or HealthLine for a short list of Boss3Event to test one rule alone. A destroyed
 * boss or fountain is found with ==, which Object makes equal to null once it is destroyed.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Scenes;

public class BossTests : SceneTest {
	/// <summary>
	/// Reads activeSelf two levels above the HP image, so it reports that object's own flag even
	/// when an ancestor is hidden.
	/// </summary>
	static bool BarShown() { return GameGUI.Instance.UI_BossHP.transform.parent.parent.gameObject.activeSelf; }

	[Fact]
	public void Boss3FightsToTheWin() {
		var boss = Boss3();
		var npc = boss.GetComponent<NPCControl>();
		var anim = boss.GetComponent<Animator>();
		Play(0.1f);
		Assert.False(GameGUI.Instance.StageMusic.GetComponent<AudioSource>().isPlaying);
		Assert.True(BarShown());
		Play(1);
		Assert.True(boss.LeftEar.activeSelf && boss.RightEar.activeSelf);
		Play(2);
		Assert.False(boss.LeftEar.activeSelf);
		Play(1);
		Assert.True(anim.GetBool("AttackLeftHand"));
		Shoot(npc, 150);
		Play(0.1f);
		// 150 is a quarter of the 600 this test shoots in all before the boss is gone, so the bar
		// stands at 0.75.
		Assert.Equal(0.75f, GameGUI.Instance.UI_BossHP.fillAmount);
		Shoot(npc, 100);
		Play(0.5f);
		Assert.True(anim.GetBool("Damaged"));
		Assert.Equal(boss.DmgList[0].GetComponent<MeshRenderer>(), npc.mrList[0]);
		Shoot(npc, 50);
		Play(0.05f);
		var spark = GameObject.Find("Spark(Clone)").GetComponent<CoinBonus>();
		Assert.Equal(0, spark.transform.position.y);
		Assert.Equal(0, spark.Velosity.y);
		Assert.True(spark.Velosity.x < 0 && spark.Velosity.z > 0);
		Shoot(npc, 100);
		Play(0.5f);
		Assert.False(anim.GetBool("Damaged"));
		Assert.Equal("Armor", npc.mrList[0].name);
		Shoot(npc, 200);
		Play(0.1f);
		Assert.True(boss == null);
		Assert.False(BarShown());
		Assert.True(StageEnviroment.Win);
		Assert.Equal(1, StageEnviroment.KillBoss);
	}

	[Fact]
	public void Boss3FontainTakesTheFaceOfTheDeathArt() {
		var boss = Boss3();
		var fontain = GameObject.Find("Boss3Fontain").GetComponent<Boss3Fontain>();
		Play(0.5f);
		Assert.Null(fontain.f.Source);
		Shoot(boss.GetComponent<NPCControl>(), 600);
		Play(0.1f);
		Assert.Equal("FaceDown", fontain.f.Source.name);
		Assert.Equal("s3_BossDeath(Clone)", fontain.f.Source.parent.parent.name);
		Assert.True(fontain == null);
	}

	[Fact]
	public void Boss3PunchesNoCloserThanTheirGap() {
		var boss = Boss3();
		// Play totals are 2.6, 3.6 and 5.6 seconds at the three checks below: the left-hand attack
		// is expected on, off, then on again.
		boss.TimeLine = new List<Boss3Event> { E3(Boss3Action.Punch, 2.5f), E3(Boss3Action.PunchUp, 0.5f), E3(Boss3Action.Punch, 0.5f),
			E3(Boss3Action.PunchUp, 0.5f), E3(Boss3Action.Punch, 1.5f), E3(Boss3Action.Ears, 100) };
		var anim = boss.GetComponent<Animator>();
		Play(2.6f);
		Assert.True(anim.GetBool("AttackLeftHand"));
		Play(1);
		Assert.False(anim.GetBool("AttackLeftHand"));
		Play(2);
		Assert.True(anim.GetBool("AttackLeftHand"));
	}

	[Fact]
	public void Boss3KnockInKeepsTheTimelineClock() {
		var boss = Boss3();
		boss.TimeLine = new List<Boss3Event> { E3(Boss3Action.Ears, 3) };
		boss.HealthLine = new List<Boss3Event> { E3(Boss3Action.KnockOut, 500), E3(Boss3Action.KnockIn, 400) };
		var npc = boss.GetComponent<NPCControl>();
		// The shots land at 1 and 3 seconds of play; the checks follow at 3.5 and 4.2.
		Play(1);
		Shoot(npc, 100);
		Play(2);
		Shoot(npc, 100);
		Play(0.5f);
		Assert.False(boss.LeftEar.activeSelf);
		Play(0.7f);
		Assert.True(boss.LeftEar.activeSelf);
	}

	[Fact]
	public void Boss5FightsToTheWin() {
		var boss = Boss5();
		var gens = boss.GetComponentsInChildren<NPCControl>();
		Play(0.5f);
		Assert.False(gens[0].GetComponent<Collider>().enabled);
		Play(0.6f);
		Assert.True(gens[0].GetComponent<Collider>().enabled);
		Assert.True(boss._turrets[0].enabled);
		Assert.False(boss._turrets[1].enabled);
		Assert.False(boss._TopTurrets[0].activeSelf);
		Play(2.1f);
		Assert.True(boss._TopTurrets[0].activeSelf);
		var turn = boss.TopTurrets.transform.localRotation * Vector3.forward;
		Play(0.1f);
		var now = boss.TopTurrets.transform.localRotation * Vector3.forward;
		// This equals minus the sine of the yaw between the samples: forward (0,0,1) turned by a
		// small positive θ about Y becomes (sin θ, 0, cos θ), giving −sin θ, so below zero means a
		// positive turn and the later check wants the opposite direction.
		Assert.True(turn.x * now.z - turn.z * now.x < 0);
		Play(3);
		turn = boss.TopTurrets.transform.localRotation * Vector3.forward;
		Play(0.1f);
		now = boss.TopTurrets.transform.localRotation * Vector3.forward;
		Assert.True(turn.x * now.z - turn.z * now.x > 0);
		Shoot(gens[0], 100);
		Play(0.1f);
		// Shooting one of the three generators leaves two thirds of the bar.
		Assert.Equal(2f / 3, GameGUI.Instance.UI_BossHP.fillAmount, 3);
		Assert.Equal(boss.RotationStartSpeed + boss.AddRotationSpeedOnDie, boss._RSpeed);
		Shoot(gens[1], 100);
		Shoot(gens[2], 100);
		Play(0.1f);
		Assert.False(boss._turrets[0].gameObject.activeSelf);
		Assert.True(boss.GetComponent<Animator>().GetBool("Death"));
		Assert.True(boss.BlastSound.GetComponent<AudioSource>().isPlaying);
		Assert.True(StageEnviroment.Win);
		Assert.Equal(1, StageEnviroment.KillBoss);
		Play(1.1f);
		Assert.NotNull(GameObject.Find("Coin(Clone)"));
		Play(1.4f);
		Assert.True(boss.FontainCoins == null);
		Assert.True(UI_ShowDialog.IsShow);
		Play(5.5f);
		Assert.NotNull(GameObject.Find("Finish(Clone)"));
		Play(0.2f);
		Assert.True(GameGUI.Instance.Win.activeSelf);
	}

	[Fact]
	public void Boss5CountsAGeneratorOnceWhateverItsDeaths() {
		var boss = Boss5();
		var gens = boss.GetComponentsInChildren<NPCControl>();
		Play(1.1f);
		Shoot(gens[0], 100);
		Shoot(gens[0], 100);
		Shoot(gens[1], 100);
		Play(0.1f);
		// Two hits on gens[0] and one on gens[1] would count three if repeats counted; Death waits
		// for gens[2], the third distinct generator.
		Assert.False(boss.GetComponent<Animator>().GetBool("Death"));
		Shoot(gens[2], 100);
		Play(0.1f);
		Assert.True(boss.GetComponent<Animator>().GetBool("Death"));
	}

	[Fact]
	public void Boss6FightsToTheWin() {
		var boss = Boss6();
		var lasers = boss.LaserTurrets.GetComponent<TurretControl>().Turrets;
		var centre = boss.CenterTurrets.GetComponents<Turret>();
		Assert.Equal(25, PlayFarthestZ(boss.transform, 2.6f), 4);
		Assert.Equal(20, boss.transform.position.z, 4);
		Assert.Equal(1, GameGUI.Instance.UI_BossHP.fillAmount);
		Play(0.9f);
		Assert.True(boss.LaserTurrets.activeSelf);
		// Exactly one laser is enabled, the pattern TurretControl.StartControl leaves when given
		// index 1.
		Assert.True(!lasers[0].enabled && lasers[1].enabled && !lasers[2].enabled);
		Play(2);
		Assert.True(boss.CenterTurrets.activeSelf);
		Assert.True(!centre[0].enabled && !centre[1].enabled && centre[2].enabled);
		Play(2);
		Assert.False(boss.CenterTurrets.activeSelf || boss.LaserTurrets.activeSelf || boss.BolderDush.activeSelf);
		var ring = boss.RotationCenter.transform;
		for(int p = 0; p < 3; p++) {
			var markers = boss.GetComponentsInChildren<NPCRemote>();
			Assert.Equal(2, markers.Length);
			foreach(var m in markers) {
				Assert.Equal(boss.GenPlane[p], m.NPC.transform.parent.gameObject);
				Shoot(m.NPC, 60);
			}
			Play(2.1f);
			if(p == 0) {
				// Each of the three planes is worth a third of the bar, and after the first the
				// ring is expected at 120 degrees about X; three such steps make 360.
				Assert.Equal(2f / 3, GameGUI.Instance.UI_BossHP.fillAmount, 3);
				Assert.Equal((Quaternion.Euler(120, 0, 0) * Vector3.up).z, (ring.localRotation * Vector3.up).z, 3);
			}
		}
		Assert.True(boss == null);
		Assert.NotNull(GameObject.Find("s6_BossDeath(Clone)"));
		Assert.True(StageEnviroment.Win);
		Assert.Equal(1, StageEnviroment.KillBoss);
	}
}
