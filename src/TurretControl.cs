using UnityEngine;

/// <summary>
/// Keeps one of its turrets on at a time.
/// </summary>
public class TurretControl : MonoBehaviour {
	public Turret[] Turrets;
	public void StartControl(int idx){
		for(int i = 0; i < Turrets.Length; i++){
			Turrets[i].enabled = i == idx;
		}
		Turrets[idx].Start();
	}
}
