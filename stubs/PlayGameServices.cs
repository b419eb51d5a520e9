// Stand-in for the Play Games plug-in: no sign-in service is reached; init signs a local player in
// a frame later, as the real service answers after init returns.
using System;
using UnityEngine;

public static class GPGManager {
	public static Action<string> authenticationSucceededEvent;
}

public static class PlayGameServices {
	public static void init (string appId, bool a, bool b, bool c)
	{
		Engine.nextFrame.Add (() => {
			Debug.Log ("Play Games: local player signed in");
			if (GPGManager.authenticationSucceededEvent != null) GPGManager.authenticationSucceededEvent ("local player");
		});
	}

	public static void unlockAchievement (string achievementId, bool showsToast) { Debug.Log ("Play Games: achievement unlocked " + achievementId); }
}
