/// <summary>
/// The levels: how many there are, how many the saved strings always cover, and where play stands.
/// unlock_level stays -1 until saved data or play says which level is open.
/// </summary>
public class LevelConfig
{
	public static int total_level;
	public static int min_level;
	public static int unlock_level = -1;
	public static int current_level = 1;
	public static int before_level = -1;

	public static void init()
	{
		total_level = 10;
		min_level = 10;
		unlock_level = -1;
		current_level = 1;
		before_level = -1;
	}
}
