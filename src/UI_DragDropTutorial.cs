using UnityEngine;

/// <summary>
/// Shows a drag: its pointer moves from GetPos to DropPos over and over until Done is set or
/// Parent is gone, then it removes itself.
/// </summary>
public class UI_DragDropTutorial : MonoBehaviour {
	public Transform GetPos;
	public Transform DropPos;
	public GameObject Parent;
	public bool Done;
	public float MoveTime = 1;
	private float _time;
	void Update(){
		if(Done || !Parent){
			Destroy(gameObject);
			return;
		}
		_time += Time.deltaTime;
		if(_time > MoveTime){
			_time = 0;
		}
		transform.position = Vector3.Lerp(GetPos.position, DropPos.position, _time / MoveTime);
	}
}
