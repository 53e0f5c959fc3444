using System.Collections;
using UnityEngine;

/// <summary>
/// The final statistics window: shows its stat lines one at a time on unscaled time, since it
/// runs while the game is stopped.
/// </summary>
public class UI_Wnd_FinalStat : MonoBehaviour {
	public GameObject[] Lines;
	public float LineTime = 0.3f;
	public int ShowCounter;
	void Start(){
		StartCoroutine(ShowLines());
	}
	IEnumerator ShowLines(){
		foreach(var line in Lines){
			yield return new WaitForUnscaledSeconds(LineTime);
			line.SetActive(true);
			ShowCounter++;
		}
	}
}
