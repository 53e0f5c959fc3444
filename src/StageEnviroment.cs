/// <summary>
/// The state of the level being played.
/// </summary>
public class StageEnviroment {
	public static StageEnviroment Current;
	public static bool Win;
	public static bool Lose;
	public static int KillBoss;
	public static void Reset(){
		Current = new StageEnviroment();
		Win = false;
		Lose = false;
		KillBoss = 0;
	}
}
