/*
 * Declares no members, so attaching it adds no behaviour.
 */
using UnityEngine;

public class UI_Pnl_MissionComplete : MonoBehaviour {
}
