/*
 * Shows a drag-and-drop hint from the first enabled UI_Mod to the Forge object after StartTime,
 * unless a mod is already active. It finishes the tutorial step once UI_Forge.ActiveMod is set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DragModTutor : MonoBehaviour {
	public string Id;
	public float StartTime;
	public GameObject Pref;
	public UI_Mod[] Mods;
	public GameObject Forge;
	TutorInfo Tut;
	public void Start(){
		foreach(var it in GameEnvironment.DataBase.Tutorials){
			if(it.Id==Id){
				Tut = it;
				break;
			}
		}
		if(Tut.Done >= Tut.Count){
			Destroy(this);
			return;
		}
		StartCoroutine(Scenario());
	}
	IEnumerator Scenario(){
		yield return new WaitForSeconds(StartTime);
		if(UI_Forge.ActiveMod != null){
			Destroy(this);
			yield return null;
		}
		UI_Mod GetMod = null;
		// Takes the first entry in Mods order whose Mod is enabled, so array order decides which
		// mod the hint starts from.
		foreach(var it in Mods){
			if(it.Mod.Enabled){
				GetMod = it;
				break;
			}
		}
		if(GetMod == null){
			Destroy(this);
			yield return null;
		}
		var go = Instantiate(Pref);
		go.transform.SetParent(transform.parent,false);
		var ddt = go.GetComponent<UI_DragDropTutorial>();
		ddt.DropPos = Forge.transform;
		ddt.GetPos = GetMod.transform;
		ddt.Parent = gameObject;
		while(UI_Forge.ActiveMod == null){
			yield return null;
		}
		yield return null;
		ddt.Done = true;
		Tut.Done++;
		Destroy(this);
	}
}
