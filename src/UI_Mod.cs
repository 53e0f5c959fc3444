/*
 * Carries a ModInfo; UI_Forge takes it as ActiveMod and changes its points.
 */
using UnityEngine;

public class UI_Mod : MonoBehaviour {
	public ModInfo Mod;
}
