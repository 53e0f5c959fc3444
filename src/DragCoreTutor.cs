/*
 * Shows a drag-and-drop hint from the first UI_Core holding anything to the Forge object once a
 * mod is active. It then marks the matching tutorial as shown after the mod's Points move away
 * from SetPoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class DragCoreTutor : MonoBehaviour {
	public string Id;
	public float StartTime;
	public GameObject Pref;
	public UI_Core[] Cores;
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
		while(UI_Forge.ActiveMod == null){
			yield return null;
		}
		yield return new WaitForSeconds(StartTime);
		UI_Core GetCore = null;
		foreach(var it in Cores){
			if(it.core.Count>0){
				GetCore = it;
				break;
			}
		}
		if(GetCore == null){
			Destroy(this);
			yield return null;
		}
		var go = Instantiate(Pref);
		go.transform.SetParent(transform.parent,false);
		var ddt = go.GetComponent<UI_DragDropTutorial>();
		ddt.DropPos = Forge.transform;
		ddt.GetPos = GetCore.transform;
		ddt.Parent = gameObject;
		// Loops until a mod is active and its Points differ from SetPoints, then waits one more
		// frame before telling the hint it is done.
		while(UI_Forge.ActiveMod == null || UI_Forge.ActiveMod.Mod.SetPoints == UI_Forge.ActiveMod.Mod.Points){
			yield return null;
		}
		yield return null;
		ddt.Done = true;
		Tut.Done++;
		Destroy(this);
	}
}
