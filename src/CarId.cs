/// <summary>
/// Car ids; a value from 0 up indexes the car prefab lists, so the order must match them.
/// </summary>
public enum CarId
{
	INVALID_CAR_ID = -1,
	RED_CAR = 0,
	BLUE_CAR,
	GREEN_CAR
}
