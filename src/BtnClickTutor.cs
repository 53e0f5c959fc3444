/*
 * Shows a one-off tutorial hint for a button once a game condition is met. Start finds the
 * TutorInfo whose Id matches, stops when it is missing or already shown Count times, and picks a
 * coroutine by Scena. Each coroutine waits for its trigger, instantiates Pref, points the spawned
 * UI_ClickTutorial at Btn when it uses one, increments Tut.Done, then destroys this component or
 * its whole GameObject.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
 public class BtnClickTutor : MonoBehaviour {
	public string Id;
	public float StartTime;
	public GameObject Pref;
	public GameObject Btn;
	TutorInfo Tut;
	public int Scena;
	public GameObject HideCam;
	public Vector3 DtPos;
	public void Start(){
		foreach(var it in GameEnvironment.DataBase.Tutorials){
			if(it.Id==Id){
				Tut = it;
				break;
			}
		}
		// Destroy(this) removes only this component, so the GameObject and Btn stay in the scene.
		if(Tut==null || Tut.Done >= Tut.Count){
			Destroy(this);
			return;
		}
		switch(Scena){
			case 0:
			StartCoroutine(Scenario());
			break;
			case 1:
			StartCoroutine(Scenario1());
			break;
			case 2:
			StartCoroutine(Scenario2());
			break;
			case 3:
			StartCoroutine(Scenario3());
			break;
			// Scena values 3 and 4 both run Scenario3.
			case 4:
			StartCoroutine(Scenario3());
			break;
			case 5:
			StartCoroutine(Scenario5());
			break;
			case 6:
			StartCoroutine(Scenario6());
			break;
			case 7:
			StartCoroutine(Scenario7());
			break;
		}
	}
	IEnumerator Scenario(){
		while(UI_Forge.ActiveMod == null){
			yield return null;
		}
		// Waits until the active mod's Points differ from its SetPoints.
		while(UI_Forge.ActiveMod.Mod.Points == UI_Forge.ActiveMod.Mod.SetPoints){
			yield return null;
		}
		yield return new WaitForSeconds(StartTime);
		var go = Instantiate(Pref);
		go.transform.SetParent(transform.parent,false);
		var ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = Btn;
		ct.Pos.position = Btn.transform.position;
		ct.TutOnLab = true;
		Tut.Done++;
		Destroy(this);
	}
	IEnumerator Scenario6(){
		while(UI_Forge.Processed == false){
			yield return null;
		}
		yield return new WaitForSeconds(StartTime);
		var go = Instantiate(Pref);
		go.transform.SetParent(transform.parent,false);
		var ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = Btn;
		ct.Pos.position = Btn.transform.position;
		ct.TutOnLab = true;
		Tut.Done++;
		Destroy(this);
	}
	IEnumerator Scenario7(){
		while(UI_Forge.EndProcessed == false){
			yield return null;
		}
		yield return new WaitForSeconds(StartTime);
		var go = Instantiate(Pref);
		go.transform.SetParent(transform.parent,false);
		var ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = Btn;
		ct.Pos.position = Btn.transform.position;
		ct.TutOnLab = true;
		Tut.Done++;
		Destroy(this);
	}
	IEnumerator Scenario1(){
		// Done is counted before any waiting, so the hint is used up even if this object goes away
		// before ShowCounter reaches 9.
		Tut.Done++;
		var fs = GetComponent<UI_Wnd_FinalStat>();
		while(fs.ShowCounter < 9){
			yield return null;
		}
		float t = 0;
		// Counts unscaled time instead of using WaitForSeconds, so the delay still elapses while
		// Time.timeScale is 0.
		while(t< StartTime){
			t+= Time.unscaledDeltaTime;
			yield return null;
		}
		var go = Instantiate(Pref);
		if(HideCam){
			HideCam.SetActive(false);
		} 
		go.transform.SetParent(transform.parent,false);
		var ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = Btn;
		ct.Pos.position = Btn.transform.position;
		ct.Pos.localPosition+=DtPos;
		Destroy(this);
	}
	IEnumerator Scenario2(){
		yield return new WaitForSeconds(StartTime);
		while(GameEnvironment.GameTime<600f){
			yield return null;
		}
		while(UI_Wnd_Lab.Instance || (UI_Wnd_IAP.Instance && UI_Wnd_IAP.Instance.IsShow) 
			|| UI_Wnd_PlayerInfo.Instance || UI_Pnl_Settings.Instance || UI_Wnd_StageInfo.Instance){
			yield return null;
		}
		if(HideCam){
			HideCam.SetActive(false);
		} 
		var go = Instantiate(Pref);
		go.transform.SetParent(MainGUI.Instance.transform,false);
		var ct = go.GetComponent<UI_ClickTutorial>();
		ct.Parent = Btn;
		Canvas cnv = null;
		if(Btn){
			cnv = Btn.GetComponentInParent<Canvas>();
		}
		Camera Cam = null;
		if(cnv){
			Cam = cnv.worldCamera;
		}
		// Maps Btn from its canvas camera to screen space and back into ct.Cam's world space, so
		// the pointer sits over the button even when different cameras draw them; without a camera
		// the prefab keeps its own position.
		if(Cam){
			Vector3 v = Cam.WorldToScreenPoint(Btn.transform.position);
			ct.Pos.position = ct.Cam.ScreenToWorldPoint(v);
			ct.Pos.localRotation = Quaternion.identity;
		}
		Tut.Done++;
		Destroy(gameObject);
	}
	IEnumerator Scenario3(){
		yield return new WaitForSeconds(StartTime);
		Instantiate(Pref);
		Tut.Done++;
		Destroy(gameObject);
	}
	IEnumerator Scenario5(){
		yield return new WaitForSeconds(StartTime);
		var ts = Time.timeScale;
		// Time stays frozen while the hint exists and goes back to the saved scale once it is
		// gone; the WaitForSeconds above runs before the freeze, so it still completes.
		Time.timeScale = 0;
		var go = Instantiate(Pref);
		// A destroyed Unity object compares as false, so this loop ends when the spawned prefab is
		// destroyed.
		while(go){
			yield return null;
		}
		Time.timeScale = ts;
		Tut.Done++;
		Destroy(gameObject);
	}
}
