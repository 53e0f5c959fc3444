using UnityEngine;

/// <summary>
/// A hint pointing at Parent with Pos. It closes when Parent is gone or hidden, and counts
/// Tut.Done when it was handed a Tut.
/// </summary>
public class UI_ClickTutorial : MonoBehaviour {
	public GameObject Parent;
	public Transform Pos;
	public bool TutOnLab;
	public Camera Cam;
	public TutorInfo Tut;
	void Update(){
		if(Parent && Parent.activeInHierarchy){
			return;
		}
		if(Tut != null){
			Tut.Done++;
		}
		Destroy(gameObject);
	}
}
