using UnityEngine;

/// <summary>
/// Thrown coins: they are pulled out with Force along Velosity and fly off, slowed by Drag.
/// </summary>
public class CoinBonus : MonoBehaviour {
	public Vector3 Velosity;
	public float Drag;
	public float Force;
	void Start(){
		Velosity += Velosity.normalized * Force;
	}
	void Update(){
		transform.position += Velosity * Time.deltaTime;
		Velosity *= Mathf.Max(0, 1 - Drag * Time.deltaTime);
	}
}
