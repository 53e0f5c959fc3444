using UnityEngine;

/// <summary>
/// The game's data and its running time in seconds of unscaled time.
/// </summary>
public class GameEnvironment : MonoBehaviour {
	public static DataBase DataBase = new DataBase();
	public static float GameTime;
	void Update(){
		GameTime += Time.unscaledDeltaTime;
	}
	public static bool DefaultForceTouch(){
		return Input.touchPressureSupported;
	}
}
