/*
 * Each frame, looks for the boss-death object by its clone name. Once found, sets the coin
 * fountain's Source to that object's descendant named FaceDown and removes this component.
 */
using UnityEngine;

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
	/// Depth-first search that checks the object's own name, then each child's subtree in order,
	/// returning the first match or null.
	/// </summary>
	private GameObject Get(GameObject go, string objName) {
		if(go.name == objName){
			return go;
		}else{
			for(int i = 0; i < go.transform.childCount; i++){
				GameObject found = Get(go.transform.GetChild(i).gameObject, objName);
				if(found) {
					return found;
				}
			}
		}
		return null;
	}
}
