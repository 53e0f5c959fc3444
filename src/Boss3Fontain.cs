using UnityEngine;

/// <summary>
/// Waits until the boss death object exists, points the coin fountain at its "FaceDown" child, then
/// removes itself.
/// </summary>
public class Boss3Fontain : MonoBehaviour {
	public FontainOfCoins f;
	private GameObject brain;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(!brain){
			brain = GameObject.Find("s3_BossDeath(Clone)");
		}
		if(brain){
			GameObject face = Get(brain, "FaceDown");
			f.Source = face.transform;
			Destroy(this);
		}
	}

	/// <summary>
	/// Depth-first search by name over the whole hierarchy; returns the first match or null.
	/// </summary>
	private GameObject Get(GameObject br, string v) {
		if(br.name == v){
			return br;
		}else{
			for(int i = 0; i < br.transform.childCount; i++){
				GameObject golf = Get(br.transform.GetChild(i).gameObject, v);
				if(golf) {
					return golf;
				}
			}
		}
		return null;
	}
}
