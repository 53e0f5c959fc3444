/*
 * Tests the level HUD held by GameGUI. Each test builds a level with the Scenes helpers and lets
 * it run with Play. It then calls GameGUI methods, sends it messages or sets the static flags the
 * scripts share, and checks HUD objects, pause-menu clones and the finish sequence. SceneTest
 * resets the shared static data before each test.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class LevelTests : SceneTest {
	[Fact]
	public void HudStartsFullWithTheListenerOnlyWithoutMainMenu() {
		Level();
		// The environment is cleared before the first frame, so the later NotNull check shows that
		// starting the HUD sets it again.
		StageEnviroment.Current = null;
		Play(0.1f);
		var gui = GameGUI.Instance;
		Assert.Equal(1, gui.UI_HP.fillAmount);
		Assert.Equal(1, gui.UI_HPShild.fillAmount);
		Assert.Equal("00000", gui.UI_Scores.text);
		Assert.Equal("00000", gui.UI_Coins.text);
		Assert.NotNull(StageEnviroment.Current);
		Assert.True(gui.ALisner.enabled);

		// A second level with a MainGUI component present must leave the listener disabled, unlike
		// the first.
		Level();
		Obj("MainGUI").AddComponent<MainGUI>();
		Play(0.1f);
		Assert.False(GameGUI.Instance.ALisner.enabled);
	}

	[Fact]
	public void ControlButtonsSetButtonDownAndClearTheStop() {
		Level();
		Play(0.1f);
		var gui = GameGUI.Instance;
		gui.BtnDown();
		Assert.True(ShipContol.ButtonDown);
		// BtnUp must clear isStoped as well as ButtonDown.
		TapControl.isStoped = true;
		gui.BtnUp();
		Assert.False(ShipContol.ButtonDown);
		Assert.False(TapControl.isStoped);

		gui.BtnDown();
		TapControl.isStoped = true;
		// While not paused, BtnStopUp clears ButtonDown but keeps isStoped true. It clears
		// isStoped only once GameGUI.isPaused is set.
		gui.BtnStopUp();
		Assert.False(ShipContol.ButtonDown);
		Assert.True(TapControl.isStoped);
		GameGUI.isPaused = true;
		gui.BtnStopUp();
		Assert.False(TapControl.isStoped);
	}

	[Fact]
	public void PauseAndAppPausePutAMenuUnderTheHud() {
		Level();
		Play(0.1f);
		var gui = GameGUI.Instance;
		gui.Pause();
		// The pause menu is the newest child of the HUD, and its Canvas renders through the HUD's
		// UI camera.
		var menu = gui.transform.GetChild(gui.transform.childCount - 1);
		Assert.Equal("PauseMenu(Clone)", menu.name);
		Assert.Same(gui.UICamera, menu.GetComponent<Canvas>().worldCamera);
		// OnApplicationPause with false adds no menu, and with true it adds a second one, so the
		// count goes from 1 to 2.
		gui.gameObject.SendMessage("OnApplicationPause", false);
		Assert.Equal(1, Count(gui.gameObject, "PauseMenu(Clone)"));
		gui.gameObject.SendMessage("OnApplicationPause", true);
		Assert.Equal(2, Count(gui.gameObject, "PauseMenu(Clone)"));
	}

	[Fact]
	public void NoPauseWhilePausedAfterGameOverOrWithoutShip() {
		Level();
		Play(0.1f);
		var gui = GameGUI.Instance;
		// Three guards are tried in turn, each reset before the next: isPaused, isGameOver, then a
		// destroyed player. None may leave a menu.
		GameGUI.isPaused = true;
		gui.Pause();
		GameGUI.isPaused = false;
		CameraSlider.isGameOver = true;
		gui.Pause();
		CameraSlider.isGameOver = false;
		Object.Destroy(ShipContol.Player);
		// The frame lets the Destroy call take effect before Pause is tried.
		Play(0.1f);
		gui.Pause();
		Assert.Equal(0, Count(gui.gameObject, "PauseMenu(Clone)"));
	}

	[Fact]
	public void MenuEndsTheLevelWithTheLosePanel() {
		Level();
		Play(0.1f);
		GameGUI.Instance.Menu();
		Play(0.1f);
		Assert.True(GameGUI.Instance.Lose.activeSelf);
		Assert.False(GameGUI.Instance.Win.activeSelf);
	}

	[Fact]
	public void RecorderMessagesHideAndShowTheIndicator() {
		Level();
		Play(0.1f);
		var gui = GameGUI.Instance;
		// FailRec must hide the recording indicator, and FailStop must show it again.
		gui.gameObject.SendMessage("FailRec", "denied");
		Assert.False(gui.RecIndicator.activeSelf);
		gui.gameObject.SendMessage("FailStop", "busy");
		Assert.True(gui.RecIndicator.activeSelf);
	}

	[Fact]
	public void FinishLocksTheShipShowsTheWinAndFliesOut() {
		var finish = Level();
		Play(0.1f);
		var gui = GameGUI.Instance;
		var ship = ShipContol.Player;
		// The ship is placed at z 2 so the HyperExit spawned later can be checked against the
		// ship's z.
		ship.transform.position = new Vector3(1, 0, 2);
		StageEnviroment.Win = true;
		// The time scale is halved so the check after finishing shows it reset to 1.
		Time.timeScale = 0.5f;
		Object.Instantiate(finish);
		Play(0.2f);
		Assert.False(gui.BoostButtons.gameObject.activeSelf);
		Assert.False(TapControl.Instance.TouchAnim.GetBool("show"));
		Assert.Equal(1, Time.timeScale);
		Assert.False(ship.GetComponentsInChildren<Turret>()[0].enabled);
		Assert.Equal(ShipControlType.Non, ShipContol.Instance.ControlType);
		Assert.True(gui.Win.activeSelf);
		Assert.False(gui.Lose.activeSelf);
		// After 2 more seconds HyperExit sits at the ship's z and the ship is inactive. After 2.5
		// more HyperExit is gone and ShipMove is past z 2, and after one more ShipMove is gone
		// too.
		Play(2);
		var hyper = GameObject.Find("HyperExit(Clone)");
		var move = GameObject.Find("ShipMove(Clone)");
		Assert.Equal(2, hyper.transform.position.z);
		Assert.False(ship.activeSelf);
		Play(2.5f);
		Assert.True(hyper == null);
		Assert.True(move.transform.position.z > 2);
		Play(1);
		Assert.True(move == null);
	}

	[Fact]
	public void FinishWaitsForDialogReviveAndWait() {
		var finish = Level();
		Play(0.1f);
		var boost = GameGUI.Instance.BoostButtons.gameObject;
		// Each blocking flag in turn keeps the boost buttons up for a second. Only when all three
		// are clear does the finish hide them.
		UI_ShowDialog.IsShow = true;
		Object.Instantiate(finish);
		Play(1);
		Assert.True(boost.activeSelf);
		UI_ShowDialog.IsShow = false;
		CameraSlider.isRevive = true;
		Play(1);
		Assert.True(boost.activeSelf);
		CameraSlider.isRevive = false;
		GameOver.Wait = true;
		Play(1);
		Assert.True(boost.activeSelf);
		GameOver.Wait = false;
		Play(0.1f);
		Assert.False(boost.activeSelf);
	}
}
