/// <summary>
/// Popup ids; from MESSAGE_POPUP on, each value indexes PopupManager's prefab list, so the order
/// must match it. Only MESSAGE_POPUP may be stacked on itself.
/// </summary>
public enum PopupId
{
	NO_POPUP = -1,
	MESSAGE_POPUP = 0,
	PAUSE_POPUP,
	COUNTING_POPUP,
	GIFT_POPUP,
	RATE_ME_POPUP,
	OPTIONS_POPUP,
	PRIZE_POPUP,
	LANGUAGES_POPUP,
	WATCH_REPLAY_POPUP,
	LOADING_POPUP
}
