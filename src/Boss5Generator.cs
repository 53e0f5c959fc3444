/*
 * On destroy, adds the parent Boss5's AddRotationSpeedOnDie to its rotation speed.
 */
using UnityEngine;

public class Boss5Generator : MonoBehaviour
{
	
	void OnDestroy() {
		Boss5 b = transform.parent.gameObject.GetComponent<Boss5>();
		b._RSpeed += b.AddRotationSpeedOnDie;
	}
}
