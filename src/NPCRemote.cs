using UnityEngine;

/// <summary>
/// A marker that stands for an NPC.
/// </summary>
public class NPCRemote : MonoBehaviour {
	public NPCControl NPC;
}
