/*
 * When LoadXML.ForMobile is set, Start initialises Play Games services and subscribes a handler
 * that sets the static isSignG flag once sign-in succeeds, and OnDisable removes that handler
 * under the same check. checkAchievments is static and can be called from anywhere: it reads the
 * saved level count from PlayerPrefs and unlocks every achievement whose threshold has been
 * reached.
 */
using UnityEngine;

public class GSConfig : MonoBehaviour {

	/// <summary>
	/// Set only by the sign-in handler below and never cleared in this class.
	/// </summary>
	public static bool isSignG; 
	

	public static string LB_1 = "LEADERBOARD_ID_1";

	public static string ACH_1 = "ACHIEVEMENT_ID_1";
	public static string ACH_2 = "ACHIEVEMENT_ID_2";
	public static string ACH_3 = "ACHIEVEMENT_ID_3";
	public static string ACH_4 = "ACHIEVEMENT_ID_4";
	public static string ACH_5 = "ACHIEVEMENT_ID_5";
	void Start ()
	{
		if (LoadXML.ForMobile) {
						PlayGameServices.init ("PLAY_GAMES_APP_ID", true, true, true);
            
						GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
				}
	}
	void Update ()
	{
	}

	void OnDisable ()
	{
	if (LoadXML.ForMobile) {
			GPGManager.authenticationSucceededEvent -= authenticationSucceededEvent;
				}
	}

	//For Google Gamming Services
	void authenticationSucceededEvent (string param)
	{
		isSignG = true;
	}
	
	/// <summary>
	/// The thresholds are cumulative, so a saved count of 7 unlocks ACH_1, ACH_2 and ACH_3 in one
	/// call, and repeated calls request the same unlocks again.
	/// </summary>
	public static void checkAchievments ()
	{
		if (LoadXML.ForMobile) {
						// PlayerPrefs.GetInt returns 0 for a missing key, so nothing unlocks
						// before a level count has been saved.
						if (PlayerPrefs.GetInt (GameEnums.gamelevels) >= 3) {
								print ("Achievment 1 UnLocked");
								PlayGameServices.unlockAchievement (ACH_1, true);
						}
			
						if (PlayerPrefs.GetInt (GameEnums.gamelevels) >= 5) {
								print ("Achievment 2 UnLocked");
								PlayGameServices.unlockAchievement (ACH_2, true);
						}
			
						if (PlayerPrefs.GetInt (GameEnums.gamelevels) >= 7) {
								print ("Achievment 3 UnLocked");
								PlayGameServices.unlockAchievement (ACH_3, true);
						}
			
						if (PlayerPrefs.GetInt (GameEnums.gamelevels) >= 9) {
								print ("Achievment 4 UnLocked");
								PlayGameServices.unlockAchievement (ACH_4, true);
						}
			
						if (PlayerPrefs.GetInt (GameEnums.gamelevels) >= 10) {
								print ("Achievment 5 UnLocked");
								PlayGameServices.unlockAchievement (ACH_5, true);
						}
				}
	}
}
