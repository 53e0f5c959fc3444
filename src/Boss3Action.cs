/// <summary>
/// Action kinds for Boss3Event; Scenes.Boss3 builds TimeLine and HealthLine from them.
/// </summary>
public enum Boss3Action {
	Ears,
	Cheeks,
	Punch,
	PunchUp,
	MidPunch,
	MidPunchUp,
	KnockOut,
	KnockIn,
	AimPunch
}
