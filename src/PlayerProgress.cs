/// <summary>
/// Holds the PlayerPrefs key strings that the menus and PlayerMovement share, plus level display
/// names. Index 0 is a placeholder, so level numbers 1 to 3 index directly.
/// </summary>
public class PlayerProgress
{
	public int lastLevel;
	public int currentLevel;
	
	public static string PLAYERPREF_CURRENT_LEVEL = "currentLevel";

	
	public static string PLAYERPREF_PLAYER_1_SELECTED = "PLAYER_1_SELECTED";
	public static string PLAYERPREF_PLAYER_2_SELECTED = "PLAYER_2_SELECTED";
	public static string PLAYERPREF_PLAYER_3_SELECTED = "PLAYER_3_SELECTED";
	public static string PLAYERPREF_PLAYER_4_SELECTED = "PLAYER_4_SELECTED";

	public static string[] PLAYERPREF_LEVELNAMES = { "NONE_LEVEL_START_AT_ONE_NOT_ZERO", "Stand by me", "Die Hard", "Over the top"};
}
