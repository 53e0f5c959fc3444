using System.Collections.Generic;

/// <summary>
/// The game's data: a TutorInfo for each tutorial the game has.
/// </summary>
public class DataBase {
	public List<TutorInfo> Tutorials = new List<TutorInfo>();
	public DataBase(){
		string[] ids = {"MainMenuSlideStage", "LabDragMod", "LabDragCore", "LabPoints", "LabProcess", "LabEndProcess",
			"FinalStat", "MainMenuLab", "MainMenuPlay", "MainMenuShop", "MainMenuPause", "ForceTouch"};
		foreach(var id in ids){
			Tutorials.Add(new TutorInfo{Id = id});
		}
	}
}
