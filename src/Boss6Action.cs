/// <summary>
/// Action kinds for Boss6Event; Scenes.Boss6 uses BolderDash, Laser2, Center3 and Idle.
/// </summary>
public enum Boss6Action {
	BolderDash,
	Laser1,
	Laser2,
	Laser3,
	Center1,
	Center2,
	Center3,
	Idle
}
