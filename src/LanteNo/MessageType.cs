namespace LanteNo{
	/// <summary>
	/// Kinds of message a Telegram carries; NO_MESSAGE is the empty telegram's value.
	/// </summary>
	public enum MessageType
	{
		NO_MESSAGE
	}
}
