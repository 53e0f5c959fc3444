/// <summary>
/// The values ShipContol.ControlType can take; Program prints it after the finish.
/// </summary>
public enum ShipControlType {
	Tap,
	Non
}
