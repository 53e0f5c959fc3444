/// <summary>
/// A ship mod: Points as the player set them in the forge, SetPoints as last processed.
/// </summary>
public class ModInfo {
	public bool Enabled;
	public int Points;
	public int SetPoints;
}
