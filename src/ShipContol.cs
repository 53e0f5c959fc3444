using UnityEngine;

/// <summary>
/// The player's ship: how it is controlled and its turrets.
/// </summary>
public class ShipContol : MonoBehaviour {
	public static ShipContol Instance;
	public static GameObject Player;
	public static bool ButtonDown;
	public ShipControlType ControlType;
	public void OnEnable(){
		Instance = this;
		Player = gameObject;
	}
	public void OnDestroy(){
		Instance = null;
	}
	public void DeActivateTurrets(){
		foreach(var t in GetComponentsInChildren<Turret>()){
			t.enabled = false;
		}
	}
}
