// Settings of the game that the scripts share.
public class gameConfigs {

	// Set when an ad network says an ad is ready; no ad network is in this build.
	public static bool AdmobReady = false;

	// The game's own store id, the one its product ids begin with.
	public static string APP_ID = "com.daldalor.gokarts3d";
}
