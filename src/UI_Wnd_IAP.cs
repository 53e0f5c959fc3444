using UnityEngine;

/// <summary>
/// The shop window; it sells nothing here. IsShow is set while it is shown.
/// </summary>
public class UI_Wnd_IAP : MonoBehaviour {
	public static UI_Wnd_IAP Instance;
	public bool IsShow;
	public void OnEnable(){
		Instance = this;
		IsShow = true;
	}
	public void OnDisable(){
		IsShow = false;
	}
	public void OnDestroy(){
		Instance = null;
	}
}
