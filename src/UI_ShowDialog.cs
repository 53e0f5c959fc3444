using UnityEngine;

/// <summary>
/// The dialog panel: IsShow while a dialog is on screen, NotShow when dialogs are switched off.
/// </summary>
public class UI_ShowDialog : MonoBehaviour {
	public static bool IsShow;
	public static bool NotShow;
}
