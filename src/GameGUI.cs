/*
 * Holds the in-game HUD references and handles pause, ship button input and record indicator
 * callbacks. OnEnable publishes the static Instance and clears the pause flag, and OnDestroy
 * clears Instance. The button handlers write static flags on ShipContol and TapControl.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameGUI : MonoBehaviour {
	public static GameGUI Instance;
	public GameObject pause;
	public InputField AngZ;
	public InputField AngX;
	public InputField SpdX;
	public InputField SpdZ;
	public InputField Auto;
	public InputField Sens;
	public InputField MoveSpeed;
	public SimpleMove MoveScript;
	public Text ScoresGUI;
	public Canvas MainCanvas;
	public Toggle IDDQD;
	public Button Record;
	public UI_Pnl_Revive Revive;
	public Toggle Relativ;
	public InputField RelativX;
	public InputField RelativY;
	public InputField RelativSpd;
	public InputField SliderSpd;
	public InputField MaxOffZ;
	public InputField MaxOffX;
	public Text lng;
	[HideInInspector]
	public static bool isPaused;
	public Image UI_HP;
	public Image UI_HPShild;
	public Image UI_BossHP;
	public Text UI_Scores;
	public Text UI_Time;
	public Text UI_Coins;
	public RectTransform BoostButtons;
	public Button GreenB;
	public Button YellowB;
	public Button RedB;
	public RectTransform CollectSlots;
	public RectTransform TouchPointer;
	public RectTransform BoostPointer;
	float tekTimeScale;
	public GameObject RecIndicator;
	public GameObject FinalStatSurvival;
	public Camera UICamera;
	public float BoostButtonsAnimTime = 0.2f;
	public float BoostButtonXMin = 140;
	public float BoostButtonXMax = 300;
	public UI_Pnl_MissionComplete MissionComplete;
	public GameObject PauseArt;
	public GameObject StartScreen;
	public GameObject Lose;
	public GameObject Win;
	public GameObject OrbGreenPref;
	public GameObject OrbYelowPref;
	public GameObject OrbRedPref;
	public GameObject OrbFailurePrefab;
	public GameObject OrbGreenReady;
	public GameObject OrbYelowReady;
	public GameObject OrbRedReady;
	public Image[] SuperPic;
	public AudioListener ALisner;
	public PlaySound StageMusic;
	public void OnEnable(){
		Instance = this;
		GameGUI.isPaused = false;
		// Stage state is reset on every enable; Start resets it again only when
		// StageEnviroment.Current is still null.
		StageEnviroment.Reset();
	}
	void Start () {
		UI_HP.fillAmount = 1f;
		UI_HPShild.fillAmount = 1;
		UI_Scores.text = "00000";
		UI_Coins.text = "00000";
		if(StageEnviroment.Current==null)
		{
			StageEnviroment.Reset();
		}
		// The scene's AudioListener is enabled only when no MainGUI instance exists.
		ALisner.enabled = MainGUI.Instance==null;
	}
	/// <summary>
	/// On a failed stop the record indicator is switched back on; on a failed start it is switched
	/// off.
	/// </summary>
	void FailStop(string obj){
		UnityEngine.Debug.LogFormat("Record stop error = {0}", obj);
		OnRec();
	}
	void FailRec(string obj){
		UnityEngine.Debug.LogFormat("Record error = {0}", obj);
		OffRec();
	}
	public void OnDestroy() {
		Instance = null;
	}
	void OffRec(){
		UnityEngine.Debug.Log("OffRec action");
		RecIndicator.SetActive(false);
	}
	void OnRec(){
		UnityEngine.Debug.Log("OnRec action");
		RecIndicator.SetActive(true);
	}
	
	public void BtnDown() {
		ShipContol.ButtonDown = true;
	}
	public void BtnUp() {
		ShipContol.ButtonDown = false;
		TapControl.isStoped = false;
	}
	/// <summary>
	/// Unlike BtnUp, this clears TapControl.isStoped only while the game is paused.
	/// </summary>
	public void BtnStopUp() {
		ShipContol.ButtonDown = false;
		if (GameGUI.isPaused) {
			TapControl.isStoped = false;
		}
	}
	/// <summary>
	/// Does nothing without a ship, after game over or when already paused; otherwise it spawns the
	/// pause prefab under this object and draws its canvas with UICamera.
	/// </summary>
	public void Pause()
	{
		if(!ShipContol.Instance)
		{
			return;
		}
		if(CameraSlider.isGameOver)
		{
			return;
		}
		if(isPaused)
		{
			return;
		}
		var go = Instantiate(pause);
		go.transform.SetParent(transform);
		go.GetComponent<Canvas>().worldCamera = UICamera;
	}
	void SetRecordColor(){
	}
	public void ReplayRec() {
		SetRecordColor();
	}
	public void Menu() {
		CameraSlider.Instance.GameOver(0f);
	}
	/// <summary>
	/// When the application is paused, the pause menu opens through the same guards as the Pause
	/// button.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			Pause();
		}
	}
}
