namespace LanteNo{
	/// <summary>
	/// Entity types, so a message can be sent to every entity of one type.
	/// </summary>
	public enum EntityType
	{
		DEFAULT_ENTITY_TYPE
	}
}
