/*
 * Tests the tutorial hints in the lab, final stats and main menu scenes. Each test builds a scene,
 * lets it play and finds hint clones by name. It checks their targets and placement and the Done
 * counter of each Tutorial entry. Mod1 and Core1 fetch lab items by name, and HintOn finds the
 * click hint attached to a given object. Some tests set Done values or tutor fields before the
 * first frame so that hints are suppressed.
 */
using UnityEngine;
using Xunit;
using static Scenes;

public class TutorTests : SceneTest {
	static UI_Mod Mod1() { return GameObject.Find("Mod1").GetComponent<UI_Mod>(); }
	static UI_Core Core1() { return GameObject.Find("Core1").GetComponent<UI_Core>(); }
	/// <summary>
	/// Scans every UI_ClickTutorial under MainGUI and returns the first whose Parent is the target,
	/// or null so tests can assert absence.
	/// </summary>
	static UI_ClickTutorial HintOn(GameObject target) {
		foreach(var h in MainGUI.Instance.GetComponentsInChildren<UI_ClickTutorial>()) if(h.Parent == target) return h;
		return null;
	}

	[Fact]
	public void DragModTutorDragsTheFirstEnabledModUntilOneIsDropped() {
		var forge = Lab();
		Play(0.2f);
		// The hint drags from the first mod to the forge. After half a second its x must lie
		// strictly between 0 and 100.
		var drag = GameObject.Find("DragHint(Clone)").GetComponent<UI_DragDropTutorial>();
		Assert.Equal("Mod1", drag.GetPos.name);
		Assert.Same(forge.transform, drag.DropPos);
		Play(0.5f);
		Assert.True(drag.transform.position.x > 0 && drag.transform.position.x < 100);
		// Dropping the mod must destroy the drag hint and mark LabDragMod done once.
		forge.DropMod(Mod1());
		Play(0.2f);
		Assert.True(drag == null);
		Assert.Equal(1, Tutorial("LabDragMod").Done);
	}

	[Fact]
	public void DragModTutorShowsNothingOnceAModIsActive() {
		var forge = Lab();
		// With LabDragCore done and a mod dropped before any frame, no drag hint appears and
		// LabDragMod stays at 0.
		Tutorial("LabDragCore").Done = 1;
		forge.DropMod(Mod1());
		Play(0.5f);
		Assert.Null(GameObject.Find("DragHint(Clone)"));
		Assert.Equal(0, Tutorial("LabDragMod").Done);
	}

	[Fact]
	public void DragCoreTutorDragsTheFirstFilledSlotUntilThePointsChange() {
		var forge = Lab();
		Play(0.1f);
		forge.DropMod(Mod1());
		Play(0.2f);
		var drag = GameObject.Find("DragHint(Clone)").GetComponent<UI_DragDropTutorial>();
		Assert.Equal("Core1", drag.GetPos.name);
		// Without a drop the core hint survives a full second. Dropping Core1 then removes it.
		Play(1);
		Assert.False(drag == null);
		forge.DropCore(Core1());
		Play(0.2f);
		Assert.True(drag == null);
		Assert.Equal(1, Tutorial("LabDragCore").Done);
	}

	[Fact]
	public void LabClickHintsFollowPointsProcessingAndItsEnd() {
		var forge = Lab();
		var lab = forge.transform.parent.gameObject;
		var button = GameObject.Find("ForgeButton");
		Play(0.1f);
		forge.DropMod(Mod1());
		Play(1);
		forge.DropCore(Core1());
		// No click hint shows 0.3 s after the core drop, but one appears on ForgeButton 0.3 s
		// later.
		Play(0.3f);
		Assert.Equal(0, Count(lab, "ClickHint(Clone)"));
		Play(0.3f);
		var hint = lab.GetComponentsInChildren<UI_ClickTutorial>()[0];
		Assert.Same(button, hint.Parent);
		Assert.True(hint.TutOnLab);
		Assert.Equal(1, Tutorial("LabPoints").Done);
		forge.BtnForge();
		// Each later phase adds one hint. Forging gives 2 and marks LabProcess, and 2 more seconds
		// give 3 and mark LabEndProcess. LabPoints stays at 1 to the end.
		Play(0.6f);
		Assert.Equal(2, Count(lab, "ClickHint(Clone)"));
		Assert.Equal(1, Tutorial("LabProcess").Done);
		Assert.Equal(0, Tutorial("LabEndProcess").Done);
		Play(2);
		Assert.Equal(3, Count(lab, "ClickHint(Clone)"));
		Assert.Equal(1, Tutorial("LabEndProcess").Done);
		Play(1);
		Assert.Equal(1, Tutorial("LabPoints").Done);
	}

	[Fact]
	public void UnknownUsedUpOrOutOfRangeTutorialsShowNothing() {
		var forge = Lab();
		var lab = forge.transform.parent.gameObject;
		var tutors = lab.GetComponentsInChildren<BtnClickTutor>();
		// An unknown Id and a used-up tutorial must get their first two tutors destroyed on the
		// first frame. Scena 8 keeps the third alive but shows no hint through the whole forge
		// run.
		tutors[0].Id = "NoSuchTutorial";
		Tutorial("LabProcess").Done = 1;
		tutors[2].Scena = 8;
		Play(0.1f);
		Assert.True(tutors[0] == null && tutors[1] == null);
		forge.DropMod(Mod1());
		forge.DropCore(Core1());
		forge.BtnForge();
		Play(3);
		Assert.False(tutors[2] == null);
		Assert.Equal(0, Count(lab, "ClickHint(Clone)"));
		Assert.Equal(0, Tutorial("LabEndProcess").Done);
	}

	[Fact]
	public void FinalStatHintComesAfterTheNinthLineOnUnscaledTime() {
		var stat = Stats();
		Play(0.1f);
		Assert.Equal(1, Tutorial("FinalStat").Done);
		// At 2.9 s the ninth line is shown with no hint yet, and the hint appears within the next
		// second.
		Play(2.8f);
		Assert.Equal(9, stat.ShowCounter);
		Assert.Null(GameObject.Find("ClickHint(Clone)"));
		Play(1);
		var hint = GameObject.Find("ClickHint(Clone)").GetComponent<UI_ClickTutorial>();
		Assert.Equal("StatsCanvas", hint.transform.parent.name);
		// The hint sits one unit above its target, and the scene has no GameCamera.
		Assert.Equal(hint.Parent.transform.position.y + 1, hint.Pos.position.y);
		Assert.Null(GameObject.Find("GameCamera"));
		Assert.Equal(1, Tutorial("FinalStat").Done);
	}

	[Fact]
	public void MenuHintsComeAfterTheirTimesAndWindows() {
		var gui = Menu();
		var shop = GameObject.Find("ShopWindow");
		Play(1.1f);
		Assert.NotNull(GameObject.Find("PlayHint(Clone)"));
		Assert.Equal(1, Tutorial("MainMenuPlay").Done);
		Play(1);
		Assert.NotNull(GameObject.Find("ShopHint(Clone)"));
		Assert.Equal(1, Tutorial("MainMenuShop").Done);
		Play(2);
		Assert.NotNull(GameObject.Find("PauseHint(Clone)"));
		// The pause hint stops time. Deactivating Ok removes it and restores a time scale of 1.
		Assert.Equal(0, Time.timeScale);
		GameObject.Find("Ok").SetActive(false);
		Play(0.1f);
		Assert.Null(GameObject.Find("PauseHint(Clone)"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, Tutorial("MainMenuPause").Done);
		Play(600, 1);
		var button = GameObject.Find("LabButton");
		// While the shop window is active the lab hint is withheld, and closing the shop lets it
		// appear within a second.
		Assert.Null(HintOn(button));
		shop.SetActive(false);
		Play(1);
		var hint = HintOn(button);
		Assert.Same(gui.transform, hint.transform.parent);
		// The button's position, mapped to the screen by MenuCamera and back through the hint's
		// Cam, must give the z of the hint's Pos.
		var seen = GameObject.Find("MenuCamera").GetComponent<Camera>().WorldToScreenPoint(button.transform.position);
		Assert.Equal(hint.Cam.ScreenToWorldPoint(seen).z, hint.Pos.position.z);
		Assert.Equal(1, Tutorial("MainMenuLab").Done);
	}

	[Fact]
	public void ForceTouchHintComesAtItsTimeWithNoWindowAndCountsItself() {
		Menu();
		var shop = GameObject.Find("ShopWindow");
		var button = GameObject.Find("ForceTouchButton");
		// ForceTouch is checked after MainMenuSlideStage is done. No hint comes in the first span
		// with no window or while the shop is open, and one appears within a second of closing it.
		// Done rises only after the button is deactivated.
		Tutorial("MainMenuSlideStage").Done = 1;
		shop.SetActive(false);
		Play(1700, 1);
		Assert.Null(HintOn(button));
		shop.SetActive(true);
		Play(200, 1);
		Assert.Null(HintOn(button));
		shop.SetActive(false);
		Play(1);
		Assert.Same(Tutorial("ForceTouch"), HintOn(button).Tut);
		Assert.Equal(0, Tutorial("ForceTouch").Done);
		button.SetActive(false);
		Play(0.1f);
		Assert.Equal(1, Tutorial("ForceTouch").Done);
	}

	[Fact]
	public void ForceTouchTutorNeedsTheDeviceAndTheSlideDone() {
		Menu();
		// With pressure unsupported on the default iPhone platform the button is removed. On
		// WindowsEditor it stays with its ForceTouchTutor, but no hint appears.
		Input.touchPressureSupported = false;
		Play(0.1f);
		Assert.Null(GameObject.Find("ForceTouchButton"));
		Menu();
		Input.touchPressureSupported = false;
		Application.platform = RuntimePlatform.WindowsEditor;
		var button = GameObject.Find("ForceTouchButton");
		GameObject.Find("ShopWindow").SetActive(false);
		Play(1900, 1);
		Assert.NotNull(button.GetComponent<ForceTouchTutor>());
		Assert.Null(HintOn(button));
	}
}
