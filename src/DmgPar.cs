using UnityEngine;

/// <summary>
/// A hit: its damage and its force.
/// </summary>
public class DmgPar {
	public float Damage;
	public Vector3 Force;
	public DmgPar(float damage, Vector3 force){
		Damage = damage;
		Force = force;
	}
}
