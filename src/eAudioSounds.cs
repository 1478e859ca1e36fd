/// <summary>
/// Names five sound identifiers numbered 0 to 4.
/// </summary>
public enum eAudioSounds
{
	CLICK = 0,
	LEVEL_1 = 1,
	LEVEL_2 = 2,
	STOP_TIME = 3,
	GAME_OVER = 4,
}
