/*
 * Six kinds of tip: one on a level object, and five on buttons.
 */
namespace model
{
	public enum ELevelTipType
	{
		LEVEL_OBJECT,
		PLAY_BUTTON,
		FAST_BUTTON,
		INVENTORY_BUTTON,
		HINT_BUTTON,
		GEM_BUTTON,
	}
}
