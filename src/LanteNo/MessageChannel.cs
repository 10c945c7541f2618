namespace LanteNo{
	/// <summary>
	/// Channels group entities for messaging; every entity is in BROADCAST_CHANNEL.
	/// </summary>
	public enum MessageChannel
	{
		BROADCAST_CHANNEL
	}
}
