/*
 * Plays the end-of-stage exit once no dialog or revive is active and the static Wait flag is
 * clear. It hides boost controls, stops ship control and calls CameraSlider.GameOver. After
 * TimeToHyper it swaps the hidden player for the hyper-exit and mover prefabs, then moves the
 * mover forward for TimeMove seconds.
 */
using System.Collections;
using UnityEngine;
public class GameOver : MonoBehaviour {
	public static bool Wait;
	public GameObject HyperExitPrefab;
	public GameObject MovePrefab;
	public float TimeToHyper =2;
	public float TimeToMove=2;
	public float TimeMove=1;
	 public float speed =15;
	void Start(){
		StartCoroutine(End());
	}
	#region Coroutines
	IEnumerator End()
	{
		while(UI_ShowDialog.IsShow || CameraSlider.isRevive)
		{
			yield return null;
		}
		while(Wait){
			yield return null;
		}
		GameGUI.Instance.BoostButtons.gameObject.SetActive(false);
		TapControl.Instance.TouchAnim.SetBool("show", false);
		TapControl.Instance.StopAllCoroutines();
		// Time scale goes back to 1 so the WaitForSeconds delays below advance.
		Time.timeScale = 1;
		ShipContol.Instance.DeActivateTurrets();
		ShipContol.Instance.ControlType = ShipControlType.Non;
		ShipContol.Instance.transform.localRotation = Quaternion.identity;
		CameraSlider.isGameOver = false;
		CameraSlider.Instance.GameOver(0f);
		yield return new WaitForSeconds(TimeToHyper);
		var hyperExit = Instantiate(HyperExitPrefab,ShipContol.Player.transform.position,ShipContol.Player.transform.rotation);
		var mover = Instantiate(MovePrefab,ShipContol.Player.transform.position,ShipContol.Player.transform.rotation);
		ShipContol.Player.SetActive(false);
		yield return new WaitForSeconds(TimeToMove);
		Destroy(hyperExit);
		float t = 0;
		while(t<TimeMove){
			t+=Time.deltaTime;
			// Each frame moves a fraction deltaTime*speed of the way to a point speed units ahead:
			// at 60 fps and speed 15 that is 0.25, about 3.75 units per frame.
			if(mover)
				mover.transform.position = Vector3.Lerp(mover.transform.position,mover.transform.position + ShipContol.Player.transform.forward* speed,Time.deltaTime *speed);
			yield return null;
		}
		if(mover)
			Destroy(mover);
	}
	#endregion
}
