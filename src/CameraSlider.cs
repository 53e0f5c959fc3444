using System.Collections;
using UnityEngine;

/// <summary>
/// The level's camera; it ends the level with the Win or the Lose panel.
/// </summary>
public class CameraSlider : MonoBehaviour {
	public static CameraSlider Instance;
	public static bool isGameOver;
	public static bool isRevive;
	public void OnEnable(){
		Instance = this;
		isGameOver = false;
		isRevive = false;
	}
	public void OnDestroy(){
		Instance = null;
	}
	/// <summary>
	/// Ends the level once: while isGameOver is already set it does nothing.
	/// </summary>
	public void GameOver(float time){
		if(isGameOver){
			return;
		}
		isGameOver = true;
		StartCoroutine(ShowEnd(time));
	}
	IEnumerator ShowEnd(float time){
		yield return new WaitForSeconds(time);
		if(StageEnviroment.Win){
			GameGUI.Instance.Win.SetActive(true);
		}else{
			GameGUI.Instance.Lose.SetActive(true);
		}
	}
}
