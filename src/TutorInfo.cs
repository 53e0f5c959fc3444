/// <summary>
/// A tutorial hint: shown at most Count times; Done counts how many times it has been.
/// </summary>
public class TutorInfo {
	public string Id;
	public int Count = 1;
	public int Done;
}
