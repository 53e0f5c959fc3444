using UnityEngine;
using Xunit;

// The scripts keep static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts as a fresh game would: new game data, no dialog, no wait, a plain device.
/// </summary>
public abstract class SceneTest {
	protected SceneTest() {
		GameEnvironment.DataBase = new DataBase();
		GameEnvironment.GameTime = 0;
		GameOver.Wait = false;
		UI_ShowDialog.IsShow = false;
		UI_ShowDialog.NotShow = false;
		Input.touchPressureSupported = false;
		Application.platform = RuntimePlatform.IPhonePlayer;
	}
}
