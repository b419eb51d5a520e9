// What a level hands the menu when it loads it again.
public class position {

	// The level after the one finished.
	public static int Next_Level;

	// The level was finished.
	public static bool LevelComplete;

	// The level was left before its end.
	public static bool LeftGamePlay;
}
