// The PlayerPrefs keys of the game.
public class GameEnums {
	public static string gamelevels = "gamelevels";
	public static string TotalScore = "TotalScore";
	public static string NoAds = "NoAds";
}
