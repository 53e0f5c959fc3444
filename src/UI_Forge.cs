using System.Collections;
using UnityEngine;

/// <summary>
/// The lab's forge: a mod dropped on it becomes ActiveMod, a core dropped on it adds to the mod's
/// Points, and its button processes the mod.
/// </summary>
public class UI_Forge : MonoBehaviour {
	public static UI_Mod ActiveMod;
	public static bool Processed;
	public static bool EndProcessed;
	public float ProcessTime = 2;
	public void OnEnable(){
		ActiveMod = null;
		Processed = false;
		EndProcessed = false;
	}
	public void DropMod(UI_Mod mod){
		ActiveMod = mod;
	}
	public void DropCore(UI_Core slot){
		if(ActiveMod == null || slot.core.Count == 0){
			return;
		}
		ActiveMod.Mod.Points += slot.core[0];
		slot.core.RemoveAt(0);
	}
	public void BtnForge(){
		if(ActiveMod == null || Processed){
			return;
		}
		StartCoroutine(Process(ActiveMod.Mod));
	}
	IEnumerator Process(ModInfo mod){
		Processed = true;
		yield return new WaitForSeconds(ProcessTime);
		mod.SetPoints = mod.Points;
		EndProcessed = true;
	}
}
