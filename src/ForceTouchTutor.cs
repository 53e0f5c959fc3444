/*
 * Shows a click hint attached to this object once the MainMenuSlideStage tutorial is finished,
 * total game time reaches 1800 and none of the listed windows is open. It runs only where
 * DefaultForceTouch is true or in the Windows editor. It hands Tut to the spawned UI_ClickTutorial
 * instead of incrementing Done itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class ForceTouchTutor : MonoBehaviour {
	 public string Id;
	 public float StartTime;
	 public GameObject Pref;
	 TutorInfo Tut;
	void Start(){
		if(!GameEnvironment.DefaultForceTouch() && Application.platform != RuntimePlatform.WindowsEditor ){
			Destroy(gameObject);
			return;
		}
		foreach(var it in GameEnvironment.DataBase.Tutorials){
			if(it.Id==Id){
				Tut = it;
				break;
			}
		}
		if(Tut.Done >= Tut.Count){
			Destroy(gameObject);
			return;
		}
		StartCoroutine(Scenario());
	}
	/// <summary>
	/// OnEnable runs before Start, so Tut is still null on the first enable and only Start launches
	/// the scenario; later re-enables start it again.
	/// </summary>
	public void OnEnable(){
		 if(Tut != null)
			StartCoroutine(Scenario());
	 }
	 IEnumerator Scenario(){
		TutorInfo slide = null;
		foreach(var it in GameEnvironment.DataBase.Tutorials){
			if(it.Id == "MainMenuSlideStage"){
				slide = it;
				break;
			}
		}
		while(slide.Count > slide.Done){
			yield return null;
		}
		yield return new WaitForSeconds(StartTime);
		while(GameEnvironment.GameTime < 1800f){
			yield return null;
		}
		while(UI_Wnd_Lab.Instance ||  (UI_Wnd_IAP.Instance.IsShow) || UI_Wnd_PlayerInfo.Instance || UI_Pnl_Settings.Instance || UI_Wnd_StageInfo.Instance){
			yield return null;
		}
		var go = Instantiate(Pref);
		go.transform.SetParent(MainGUI.Instance.transform,false);
		var ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = gameObject;
		ct.Tut = Tut;
		Destroy(this);
	 }
	 void Update(){
	 }
}
