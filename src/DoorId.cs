/// <summary>
/// The three garage doors of the gift popup.
/// </summary>
public enum DoorId
{
	DOOR_1,
	DOOR_2,
	DOOR_3
}
