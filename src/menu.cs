/*
 * Handles the main menu's transitions. Two entry routines use iTween to slide GUI groups back into
 * place after a finished level or after gameplay. Update eases the menu camera toward the target
 * transform chosen by a set of boolean flags, and refreshes the coin label and menu animations
 * every frame. togglersound mutes or unmutes all audio. CameFromLevelComp reads the next level
 * from position.Next_Level, scrolls the level strip to it, highlights its button and then calls
 * levellock. Update only reads the camera flags; if several are set at once, each matching lerp
 * runs in the same frame, one after another.
 */
using UnityEngine;

public partial class menu : MonoBehaviour {

	void CameFromLevelComp(){
	// The main menu GUI leaves quickly (0.4 s, easeInQuint) while the level-select pieces spring
	// in over 1 s. Each tween names a single axis, so iTween leaves the object's other coordinates
	// where they are.
	iTween.MoveTo (mainmenugui.gameObject, iTween.Hash ("y", mainmenubackpos.y, "time",0.4,"delay",0.01,"easetype","easeInQuint"));
		// islocal makes this y a local position, while the neighbouring tweens without it target
		// world position.
		iTween.MoveTo (levelselectiong.gameObject, iTween.Hash ("y", levelguipos.y, "time",1,"islocal",true,"delay",0.01,"easetype","spring"));
		iTween.MoveTo (levelselectdots.gameObject, iTween.Hash ("y", levelselectdotstween.y, "time",1,"delay",0.01,"easetype","spring"));
		// firstplaybtn and gameplayobject go to the same targets that CameFromGamePlay uses.
		iTween.MoveTo (firstplaybtn.gameObject, iTween.Hash ("y", firstplaydetween.y, "time",1,"delay",0.01,"easetype","spring"));
		iTween.MoveTo (gameplayobject.gameObject, iTween.Hash ("x", gameplayobjecttween.x, "time",1,"delay",0.01,"easetype","spring"));
		iTween.MoveTo (cardetailsobject.gameObject, iTween.Hash ("x", cardetailsobjecttween.x, "time",1,"delay",0.01,"easetype","spring"));
            // Only values 2 to 10 have a branch below. Level 1, or any value outside that range,
            // leaves the strip position and button highlights unchanged and goes straight to
            // levellock.
            LevelIndex = position.Next_Level;

            // Each branch shifts levelsandlocks left of its stored base x by (LevelIndex - 2) +
            // 1.215 local units. LevelIndex 2 gives base - 1.215 and 5 gives base - 4.215, so
            // consecutive levels sit exactly one unit apart.
            if (LevelIndex == 2)
            {
                 // The 0.1 s duration makes the strip jump almost at once, compared with the 1 s
                 // springs on the surrounding GUI.
                 iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 1.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                // Exactly one of the ten highlight components, the one matching LevelIndex, ends
                // up enabled. The other nine are switched off explicitly, so a highlight left from
                // an earlier visit does not linger.
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = true;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                // Vector4 converts implicitly to Color with components read as r, g, b, a, so both
                // arrows become mid grey at half alpha.
                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                print("Level Tweeing");
            }

            if (LevelIndex == 3)
            {

                Debug.Log("clicked on level3buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 2.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = true;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
           
            }

            if (LevelIndex == 4)
            {

                Debug.Log("clicked on level4buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 3.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = true;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            }

            if (LevelIndex == 5)
            {

                Debug.Log("clicked on level5buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 4.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = true;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            }

            if (LevelIndex == 6)
            {

                Debug.Log("clicked on level6buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 5.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = true;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            }

            if (LevelIndex == 7)
            {

                Debug.Log("clicked on level7buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 6.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = true;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            }

            if (LevelIndex == 8)
            {

                Debug.Log("clicked on level8buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 7.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = true;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            }

            if (LevelIndex == 9)
            {

                Debug.Log("clicked on level9buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 8.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = true;
                levelselectbtn10color.enabled = false;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
            }

            if (LevelIndex == 10)
            {

                Debug.Log("clicked on level10buttton");
                iTween.MoveTo(levelsandlocks.gameObject, iTween.Hash("x", levelsandlockstweenpos.x - 9.215f, "time", 0.1f, "islocal", true, "delay", 0.01, "easetype", "spring"));
                levelselectbtn1color.enabled = false;
                levelselectbtn2color.enabled = false;
                levelselectbtn3color.enabled = false;
                levelselectbtn4color.enabled = false;
                levelselectbtn5color.enabled = false;
                levelselectbtn6color.enabled = false;
                levelselectbtn7color.enabled = false;
                levelselectbtn8color.enabled = false;
                levelselectbtn9color.enabled = false;
                levelselectbtn10color.enabled = true;

                LevelSelPrev.color = new Vector4(0.5f, 0.5f, 0.5f, 0.5f);
                // At level 10 the next arrow drops to alpha 0.2, fainter than the 0.5 used in
                // every other branch, while the previous arrow stays at 0.5.
                LevelSelNext.color = new Vector4(0.5f, 0.5f, 0.5f, 0.2f);
            }
            
            // levellock runs after every path through the method, including when no branch
            // matched.
            levellock();
		}

	/// <summary>
	/// Slides the upgrade screen, packs, helmet/jersey, level dots, gameplay object and first-play
	/// button to stored positions with 1 s spring tweens. It neither reads the next level nor calls
	/// levellock. The dots go to levelselectdotsdetween here, a different target from the
	/// levelselectdotstween used by CameFromLevelComp.
	/// </summary>
	void CameFromGamePlay(){
        iTween.MoveTo(upgardescreen.gameObject, iTween.Hash("y", upgradetween.y, "time", 1, "delay", 0.01, "easetype", "spring"));
        iTween.MoveTo(packobjects.gameObject, iTween.Hash("y", packobjecttween.y, "time", 1, "delay", 0.01, "easetype", "spring"));        
		iTween.MoveTo (helmetandjersey.gameObject, iTween.Hash ("y",helmetandjerseytween.y, "time",1,"delay",0.01,"easetype","spring"));
		iTween.MoveTo (levelselectdots.gameObject, iTween.Hash ("y",levelselectdotsdetween.y, "time",1,"delay",0.01,"easetype","spring"));
		iTween.MoveTo (gameplayobject.gameObject, iTween.Hash ("x", gameplayobjecttween.x, "time",1,"delay",0.01,"easetype","spring"));
		iTween.MoveTo (firstplaybtn.gameObject, iTween.Hash ("y",firstplaydetween.y, "time",1,"delay",0.01,"easetype","spring"));
			}
	/// <summary>
	/// Runs every frame. It moves the camera toward the flagged targets, rewrites the coin label
	/// and animation speeds, and dispatches button input unless the web view is open. It also
	/// restores a pressed button's colour on release.
	/// </summary>
	void Update () {
        Debug.Log("present car value"+presentcarvalue);

        // Lerp with t = Time.deltaTime * k closes a fraction of the remaining gap each frame, so
        // the camera slows as it nears the target and does not land exactly on it. At 60 fps with
        // k = 1.5, t is about 0.025, which covers 2.5% of the remaining distance per frame. The
        // menu rest position uses k = 0.2, drifts far more slowly and moves position only.
        if (Is_GameAtMenu)
        {
            transform.position = Vector3.Lerp(transform.position, CamPosAtMenu.transform.position, Time.deltaTime * 0.2f);
        }
        if (Is_CamAtUpgrade)
        {
            // Position and rotation are applied to two different objects: position to this
            // component's transform, rotation to upgradecam. The rotation rate of 0.75 * deltaTime
            // makes it turn more slowly than the 2.0 rate at which it travels here.
            transform.position = Vector3.Lerp(transform.position, levelcammove.transform.position, Time.deltaTime * 2.0f);
            upgradecam.transform.rotation = Quaternion.Lerp(upgradecam.transform.rotation, levelcammove.transform.rotation, 0.75f * Time.deltaTime);
        }

        // Uses the same target and rates as the clickedonplaybtn block further down.
        if (Is_CamAtLevelComp)
        {
            transform.position = Vector3.Lerp(transform.position, playcammove.transform.position, Time.deltaTime * 1.5f);
            upgradecam.transform.rotation = Quaternion.Lerp(upgradecam.transform.rotation, playcammove.transform.rotation, 0.75f * Time.deltaTime);
        }

        // PlayerPrefs.GetInt returns 0 for a key that has never been saved, so the label shows 0
        // until a total score is stored.
        coinstext.text = PlayerPrefs.GetInt(GameEnums.TotalScore ).ToString();
		// Integer division ties the font size to screen width: 1280 px gives 32, and any width
		// under 40 gives 0.
		coinstext.fontSize =Screen.width / 40;
		// These legacy Animation clip speeds are reassigned every frame, so a speed change made
		// elsewhere lasts only until the next Update.
		menucar.animation["accelerate"].speed = 0.2f;
		menucar1.animation["idle"].speed = 0.7f;
		charmov.animation["accelerate"].speed = 0.05f;
		Debug.Log (carcount);


		
		// Skipping ButtonEvent while the more-games web view is showing keeps taps on that view
		// from also triggering menu buttons behind it.
		if(!WebViewTest.ismoreGamesShowing)
		{	
			ButtonEvent();
		}
		// currentClickBtn is not cleared after the reset, so the same button's colour is set back
		// to defaultColor again on every later release.
		if(Input.GetMouseButtonUp(0) && currentClickBtn != null)
		{	Debug.Log("Executed");
			currentClickBtn.color = defaultColor;	
		}		

		// Each remaining flag pulls toward its own target transform at the same rates, 1.5 for
		// position and 0.75 for rotation. When two flags are true together, both lerps run, and
		// the later one starts from the position the earlier one already moved to.
		if (firstcambool) {
			
			transform.position = Vector3.Lerp (transform.position, firstcammove.transform.position, Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, firstcammove.transform.rotation, 0.75f*Time.deltaTime);
		}
		if (clickedonplaybtn) {
			transform.position = Vector3.Lerp (transform.position, playcammove.transform.position,Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, playcammove.transform.rotation, 0.75f*Time.deltaTime);	
		}
		if(jerseycambool)
		{
			transform.position = Vector3.Lerp (transform.position, jerseycammove.transform.position, Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, jerseycammove.transform.rotation, 0.75f*Time.deltaTime);
		}
		if(jerseycambool2)
		{
			transform.position = Vector3.Lerp (transform.position, jerseycammove2.transform.position, Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, jerseycammove2.transform.rotation, 0.75f*Time.deltaTime);
		}
		if(jerseycambool3)
		{
			transform.position = Vector3.Lerp (transform.position, jerseycammove3.transform.position, Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, jerseycammove3.transform.rotation, 0.75f*Time.deltaTime);
		}
		if(jerseycambool4)
		{
			transform.position = Vector3.Lerp (transform.position, jerseycammove4.transform.position, Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, jerseycammove4.transform.rotation, 0.75f*Time.deltaTime);
		}
		if(jerseycambool5)
		{
			transform.position = Vector3.Lerp (transform.position, jerseycammove5.transform.position, Time.deltaTime * 1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, jerseycammove5.transform.rotation, 0.75f*Time.deltaTime);
		}
		if (helmetcambool) {
			transform.position= Vector3.Lerp (transform.position, helmetcammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, helmetcammove.transform.rotation, 0.75f*Time.deltaTime );
		}
		if(helmetcambool2)
		{
			transform.position= Vector3.Lerp (transform.position, helmetcammove2.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, helmetcammove2.transform.rotation, 0.75f*Time.deltaTime );
		}
		if(helmetcambool3)
		{
			transform.position= Vector3.Lerp (transform.position, helmetcammove3.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, helmetcammove3.transform.rotation, 0.75f*Time.deltaTime );
		}
		if(helmetcambool4)
		{
			transform.position= Vector3.Lerp (transform.position, helmetcammove4.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, helmetcammove4.transform.rotation, 0.75f*Time.deltaTime );
		}
		if(helmetcambool5)
		{
			transform.position= Vector3.Lerp (transform.position, helmetcammove5.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, helmetcammove5.transform.rotation, 0.75f*Time.deltaTime );
		}
		if (helmetcambool) {
			transform.position= Vector3.Lerp (transform.position, helmetcammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, helmetcammove.transform.rotation, 0.75f*Time.deltaTime );
		}
		// levelcammove is also the Is_CamAtUpgrade target, but this flag approaches it at 1.5
		// instead of 2.0.
		if (levelcambool) {
			transform.position= Vector3.Lerp (transform.position, levelcammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, levelcammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		if (carscambool) {
			transform.position= Vector3.Lerp (transform.position, carscammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, carscammove.transform.rotation, 0.75f*Time.deltaTime);
			}
     	if (car1cambool) {
			transform.position= Vector3.Lerp (transform.position, car1cammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, car1cammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		if (car2cambool) {
			transform.position= Vector3.Lerp (transform.position, car2cammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, car2cammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		if (car3cambool) {
			transform.position= Vector3.Lerp (transform.position, car3cammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, car3cammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		if (car4cambool) {
			transform.position= Vector3.Lerp (transform.position, car4cammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, car4cammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		if (car5cambool) {
			transform.position= Vector3.Lerp (transform.position, car5cammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, car5cammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		// leveltomaincambool is the last flag checked, so it gets the final step of the frame when
		// it is set together with another flag.
		if (leveltomaincambool) {
			transform.position= Vector3.Lerp (transform.position, leveltomaincammove.transform.position, Time.deltaTime*1.5f);
			upgradecam.transform.rotation = Quaternion.Lerp (upgradecam.transform.rotation, leveltomaincammove.transform.rotation, 0.75f*Time.deltaTime);
			}
		}
	/// <summary>
	/// soundbool true means muted. The flag is flipped before it is read, so a call starting from
	/// false sets volume 0 and shows the soundoff image.
	/// </summary>
	void togglersound()
	{
		soundbool = !soundbool;


		if(soundbool)
		{
			// AudioListener.volume is a global setting, so this silences every audio source in the
			// scene, not just the menu's.
			AudioListener.volume = 0;
		soundoff.enabled=true;
		soundon.enabled=false;
	}

		// The first block leaves soundbool unchanged, so exactly one of the two blocks runs on
		// each call.
		if(!soundbool)
		{
			AudioListener.volume = 1;
			soundon.enabled=true;
		soundoff.enabled=false;
	}


	}
}
