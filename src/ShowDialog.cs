using UnityEngine;

/// <summary>
/// Shows the replica's dialog while it lives, and removes itself after ReadTime, or at once when
/// dialogs are switched off.
/// </summary>
public class ShowDialog : MonoBehaviour {
	public string ReplicaId;
	public float ReadTime = 3;
	private float _time;
	// ReplicaId is set after AddComponent, so it is read here.
	void Start(){
		if(!UI_ShowDialog.NotShow){
			UI_ShowDialog.IsShow = true;
			Debug.Log("Dialog " + ReplicaId);
		}
	}
	void Update(){
		_time += Time.deltaTime;
		if(UI_ShowDialog.NotShow || _time >= ReadTime){
			Destroy(this);
		}
	}
}
