/// <summary>
/// Crosser ids. ALL and ALL_EXCEPT_SPECIALS are selectors, not crossers; BROWN_COW,
/// DINOSSAUR_GREEN and GHOST_WHITE are the specials that ALL_EXCEPT_SPECIALS leaves out.
/// </summary>
public enum CrosserId
{
	ALL,
	ALL_EXCEPT_SPECIALS,
	BROWN_COW,
	DINOSSAUR_GREEN,
	GHOST_WHITE,
	WHITE_SHEEP,
	PINK_PIG
}
