/*
 * Sets up the main menu's scene references and view flags, and handles the menu's button presses.
 * Start picks the arrival view from the static flags that position keeps. ButtonEvent hit-tests
 * the buttons through pressed, which records and tints whichever button is hit. Each view button
 * first clears every flag through clearviews and then sets its own, so if several buttons are hit
 * at once, the last one checked decides the view. levellock shows or hides the level locks from
 * the saved level count.
 */
using UnityEngine;

// The rest of the main menu: the objects the scene sets, the way in, and the buttons.
public partial class menu : MonoBehaviour {

	// The panels that move in, and the places they move to.
	public Transform mainmenugui, levelselectiong, levelselectdots, firstplaybtn, gameplayobject, cardetailsobject, levelsandlocks;
	public Transform upgardescreen, packobjects, helmetandjersey;
	public Vector3 mainmenubackpos, levelguipos, levelselectdotstween, firstplaydetween, gameplayobjecttween, cardetailsobjecttween, levelsandlockstweenpos;
	public Vector3 upgradetween, packobjecttween, helmetandjerseytween, levelselectdotsdetween;

	// The level list: the highlight of each level, the arrows, and the lock of each level from 2 to 10.
	public GUITexture levelselectbtn1color, levelselectbtn2color, levelselectbtn3color, levelselectbtn4color, levelselectbtn5color;
	public GUITexture levelselectbtn6color, levelselectbtn7color, levelselectbtn8color, levelselectbtn9color, levelselectbtn10color;
	public GUITexture LevelSelPrev, LevelSelNext;
	public GUITexture[] levellocks;
	public int LevelIndex;

	// The camera's views: where each one is, the flag that moves the camera to it, and its button.
	public Transform upgradecam, CamPosAtMenu, levelcammove, playcammove, firstcammove, carscammove, leveltomaincammove;
	public Transform jerseycammove, jerseycammove2, jerseycammove3, jerseycammove4, jerseycammove5;
	public Transform helmetcammove, helmetcammove2, helmetcammove3, helmetcammove4, helmetcammove5;
	public Transform car1cammove, car2cammove, car3cammove, car4cammove, car5cammove;
	public bool Is_GameAtMenu, Is_CamAtUpgrade, Is_CamAtLevelComp, firstcambool, clickedonplaybtn, levelcambool, carscambool, leveltomaincambool;
	public bool jerseycambool, jerseycambool2, jerseycambool3, jerseycambool4, jerseycambool5;
	public bool helmetcambool, helmetcambool2, helmetcambool3, helmetcambool4, helmetcambool5;
	public bool car1cambool, car2cambool, car3cambool, car4cambool, car5cambool;
	public GUITexture firstcambtn, playbtn, levelcambtn, carscambtn, leveltomaincambtn;
	public GUITexture jerseycambtn, jerseycambtn2, jerseycambtn3, jerseycambtn4, jerseycambtn5;
	public GUITexture helmetcambtn, helmetcambtn2, helmetcambtn3, helmetcambtn4, helmetcambtn5;
	public GUITexture car1cambtn, car2cambtn, car3cambtn, car4cambtn, car5cambtn;

	public GameObject menucar, menucar1, charmov;
	public int presentcarvalue, carcount;
	public GUIText coinstext;
	public GUITexture soundon, soundoff, moregamesbtn;
	public bool soundbool;
	public GUITexture currentClickBtn;
	/// <summary>
	/// This is the untinted button colour. pressed darkens a hit button to (0.3, 0.3, 0.3, 0.5),
	/// and the tests expect the button to be back at this value after release.
	/// </summary>
	public Color defaultColor = new Color (0.5f, 0.5f, 0.5f, 0.5f);

	void Start ()
	{
		// The flags are checked in this order, so if both are set, the finished-level arrival
		// wins. If neither is set, the plain menu view is used.
		if (position.LevelComplete) {
			Is_CamAtLevelComp = true;
			CameFromLevelComp ();
		} else if (position.LeftGamePlay) {
			Is_CamAtUpgrade = true;
			CameFromGamePlay ();
		} else {
			Is_GameAtMenu = true;
		}
	}

	void ButtonEvent ()
	{
		// Only the frame in which the button goes down counts, so holding the button triggers
		// nothing more.
		if (!Input.GetMouseButtonDown (0))
			return;
		if (pressed (soundon) || pressed (soundoff))
			togglersound ();
		// This goes through WebViewTest's static instance, so a WebViewTest must already exist in
		// the scene.
		if (pressed (moregamesbtn))
			WebViewTest.mee.myStart ();
		// These checks are separate ifs rather than an else-if chain, so every button is tested on
		// each press.
		if (pressed (firstcambtn)) { clearviews (); firstcambool = true; }
		if (pressed (playbtn)) { clearviews (); clickedonplaybtn = true; }
		if (pressed (levelcambtn)) { clearviews (); levelcambool = true; }
		if (pressed (carscambtn)) { clearviews (); carscambool = true; }
		if (pressed (leveltomaincambtn)) { clearviews (); leveltomaincambool = true; }
		if (pressed (jerseycambtn)) { clearviews (); jerseycambool = true; }
		if (pressed (jerseycambtn2)) { clearviews (); jerseycambool2 = true; }
		if (pressed (jerseycambtn3)) { clearviews (); jerseycambool3 = true; }
		if (pressed (jerseycambtn4)) { clearviews (); jerseycambool4 = true; }
		if (pressed (jerseycambtn5)) { clearviews (); jerseycambool5 = true; }
		if (pressed (helmetcambtn)) { clearviews (); helmetcambool = true; }
		if (pressed (helmetcambtn2)) { clearviews (); helmetcambool2 = true; }
		if (pressed (helmetcambtn3)) { clearviews (); helmetcambool3 = true; }
		if (pressed (helmetcambtn4)) { clearviews (); helmetcambool4 = true; }
		if (pressed (helmetcambtn5)) { clearviews (); helmetcambool5 = true; }
		if (pressed (car1cambtn)) { clearviews (); car1cambool = true; }
		if (pressed (car2cambtn)) { clearviews (); car2cambool = true; }
		if (pressed (car3cambtn)) { clearviews (); car3cambool = true; }
		if (pressed (car4cambtn)) { clearviews (); car4cambool = true; }
		if (pressed (car5cambtn)) { clearviews (); car5cambool = true; }
	}

	// A press on a button that shows makes it the current one and tints it.
	bool pressed (GUITexture btn)
	{
		// A disabled button never registers a hit. The rect is in pixels: a button at (0.125, 0)
		// with a 150 by 90 inset on a 1280 by 800 screen covers x 160 to 310 and y 0 to 90.
		if (!btn.enabled || !btn.GetScreenRect ().Contains (Input.mousePosition))
			return false;
		currentClickBtn = btn;
		btn.color = new Vector4 (0.3f, 0.3f, 0.3f, 0.5f);
		return true;
	}

	void clearviews ()
	{
		// This also clears the three arrival flags that Start sets, so after any view button, the
		// arrival flags no longer describe the view.
		Is_GameAtMenu = Is_CamAtUpgrade = Is_CamAtLevelComp = firstcambool = clickedonplaybtn = levelcambool = carscambool = leveltomaincambool = false;
		jerseycambool = jerseycambool2 = jerseycambool3 = jerseycambool4 = jerseycambool5 = false;
		helmetcambool = helmetcambool2 = helmetcambool3 = helmetcambool4 = helmetcambool5 = false;
		car1cambool = car2cambool = car3cambool = car4cambool = car5cambool = false;
	}

	// Shows the lock of each level above the one the player has reached.
	void levellock ()
	{
		// Lock i belongs to level i + 2. With gamelevels at 4, the locks for levels 2 to 4 hide
		// and those for levels 5 to 10 show. When no value is saved, GetInt gives 0, so every lock
		// shows.
		for (int i = 0; i < levellocks.Length; i++)
			levellocks [i].enabled = i + 2 > PlayerPrefs.GetInt (GameEnums.gamelevels);
	}
}
