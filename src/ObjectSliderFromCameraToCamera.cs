using UnityEngine;

/// <summary>
/// GO is the object that carries the NPC's collider.
/// </summary>
public class ObjectSliderFromCameraToCamera : MonoBehaviour {
	public GameObject GO;
}
