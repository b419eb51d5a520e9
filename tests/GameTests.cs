using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Kogarasi.WebView;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test is a fresh run of the start: the static state of the engine, the plug-ins and the
// scripts set anew, the scenes built as the start builds them, the player's commands as typed.
public class GameTests {
	// The static state as the engine, the plug-ins and the scripts begin it.
	static readonly (FieldInfo, object)[] begun = new[] { typeof(GameObject), typeof(menu), typeof(Program) }
		.SelectMany (k => k.Assembly.GetTypes ()).Where (t => !t.IsGenericTypeDefinition)
		.SelectMany (t => {
			// Class constructors run before the snapshot so that the captured values are the field
			// initializers. Constants and readonly statics are left out because they cannot be set
			// back.
			RuntimeHelpers.RunClassConstructor (t.TypeHandle);
			return t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		})
		.Where (f => !f.IsLiteral && !f.IsInitOnly).Select (f => (f, f.GetValue (null))).ToArray ();

	public GameTests () { Fresh (); }

	static void Fresh ()
	{
		foreach (var (f, value) in begun) {
			f.SetValue (null, value);
			// Restoring a list field puts back the same object, which still holds what earlier
			// tests added, so the list is also emptied. For example, Engine.scene and Debug.logged
			// start each test empty.
			if (value is IList list) list.Clear ();
		}
		// Every test gets an empty prefs file, so GetInt reads 0 until something is saved.
		PlayerPrefs.file = Path.GetTempFileName ();
	}

	/// <summary>
	/// Each frame adds 1/32 s to Time.time.
	/// </summary>
	static void Frames (int n) { for (; n > 0; n--) Engine.Frame (Program.step); }

	static T Find<T> (string name) where T : Component { return Engine.scene.First (o => o.name == name).GetComponent<T> (); }

	static bool Logged (string line) { return Debug.logged.Contains (line); }

	static menu Menu ()
	{
		Program.FirstScene (null);
		// LoadLevel only records the level name. The next frame destroys the splash objects,
		// builds the menu scene and starts its scripts.
		Application.LoadLevel ("Menu2");
		Frames (1);
		return Find<menu> ("menu");
	}

	static string NoPromotion ()
	{
		string path = Path.GetTempFileName ();
		// These settings name no image and only one link, so promoImage stays null and the other
		// links read as empty.
		File.WriteAllText (path, "<promotion><imgLinkTo>market://details?id=com.example.game</imgLinkTo></promotion>");
		return path;
	}

	[Fact]
	public void LoadXMLFillsTheLinksAndTheImageOnlyWhereOneIsNamed ()
	{
		// A null path keeps the default settings file beside the base directory, and the expected
		// links come from that file.
		Program.FirstScene (null);
		Assert.Equal ("market://details?id=com.example.promotedgame", LoadXML.imgLinkTo);
		Assert.Equal ("http://localhost/moregames.html", LoadXML.moregameLinkNormal);
		Assert.Equal ("http://localhost/exit.html", LoadXML.moregamelinkExit);
		Assert.Equal ("market://details?id=com.example.exitgame", LoadXML.exitGame);
		Assert.Equal (1, LoadXML.promoImage.width);
		Program.FirstScene (NoPromotion ());
		Assert.Null (LoadXML.promoImage);
		Assert.Equal ("", LoadXML.exitGame);
	}

	[Fact]
	public void SplashPromotionOpensItsLinkAndItsCloseButtonLoadsTheMenu ()
	{
		Program.FirstScene (null);
		Frames (1);
		// The promotion image is the only texture in the scene, and it covers the whole 1280 by
		// 800 screen.
		Assert.Equal (new Rect (0, 0, 1280, 800), Engine.scene.Single (o => o.guiTexture && o.guiTexture.texture).guiTexture.GetScreenRect ());
		Assert.True (Find<GUITexture> ("closeBtnGui").enabled);
		Program.Command ("click 1000 700");
		Assert.True (Logged ("analytics: pages MenuAdClick") && Logged ("OpenURL market://details?id=com.example.promotedgame"));
		Assert.False (Logged ("LoadLevel Menu2"));
		Program.Command ("click closeBtnGui");
		Assert.True (Logged ("analytics: pages MenuAdClosed"));
		Assert.NotNull (Find<menu> ("menu"));
	}

	[Fact]
	public void SplashWithoutPromotionWaitsFourSecondsOrNoneWhenAnAdIsReady ()
	{
		Program.FirstScene (NoPromotion ());
		// 3.9 s is 124.8 steps, which rounds to 125 frames. The next 0.2 s adds 6 frames, reaching
		// 131 frames, about 4.09 s, so the menu loads just past 4 s.
		Program.Command ("wait 3.9");
		Assert.False (Logged ("LoadLevel Menu2"));
		Program.Command ("wait 0.2");
		Assert.True (Logged ("LoadLevel Menu2"));

		Fresh ();
		gameConfigs.AdmobReady = true;
		Program.FirstScene (NoPromotion ());
		// With an ad ready, one frame is enough for the menu load to be requested.
		Frames (1);
		Assert.True (Logged ("LoadLevel Menu2"));

		Fresh ();
		Program.FirstScene (null);
		// When a promotion shows, the splash waits for a tap, so 5 s pass without the menu
		// loading.
		Program.Command ("wait 5");
		Assert.False (Logged ("LoadLevel Menu2"));
	}

	[Fact]
	public void FullScreenImageFillsTheScreen ()
	{
		Program.FirstScene (null);
		Frames (1);
		Assert.Equal (new Rect (0, 0, 1280, 800), Find<GUITexture> ("Image").GetScreenRect ());
	}

	[Fact]
	public void GSConfigSignsInAndUnlocksTheAchievementsOfTheLevelsReached ()
	{
		Program.FirstScene (null);
		Frames (1);
		// The stub queues the sign-in answer for the start of the next frame, so the player is
		// signed in only after the second frame.
		Assert.False (GSConfig.isSignG);
		Frames (1);
		Assert.True (GSConfig.isSignG);
		PlayerPrefs.SetInt (GameEnums.gamelevels, 7);
		GSConfig.checkAchievments ();
		Assert.True (Logged ("Play Games: achievement unlocked ACHIEVEMENT_ID_3"));
		Assert.False (Logged ("Play Games: achievement unlocked ACHIEVEMENT_ID_4"));
	}

	[Fact]
	public void StorePurchasesAreUnpaidUnlessATestPaysAndCoinPacksCountOnce ()
	{
		Menu ();
		Program.Command ("click Btn_Buy_BoosterPack");
		Assert.True (Logged ("Btn_Buy_BoosterPack Is Pressed"));
		// The purchase fails as unpaid, so the saved coin total stays at 0.
		Assert.Equal (2, Debug.logged.Count (l => l.StartsWith ("queryInventorySucceededEvent")));
		Assert.Equal (0, PlayerPrefs.GetInt (GameEnums.TotalScore));

		// From here on, purchases succeed and the products stay owned until they are consumed.
		GoogleIAB.testPays = true;
		Program.Command ("click Btn_Buy_NoAds");
		Assert.Equal ("true", PlayerPrefs.GetString (GameEnums.NoAds));
		Assert.False (Find<GUITexture> ("Btn_Buy_NoAds").gameObject.activeInHierarchy);
		Program.Command ("click Btn_Buy_MegaCoinsPack");
		// A second inventory query must not add the pack's coins again: consuming the pack removes
		// it from what is owned.
		GoogleIAB.queryInventory (new[] { "com.daldalor.gokarts3d.noads", "com.daldalor.gokarts3d.megapack" });
		Assert.Equal (300000, PlayerPrefs.GetInt (GameEnums.TotalScore));
	}

	[Fact]
	public void MoreGamesShowsIgnoresTheMenuButtonsAndOpensAGamesStorePage ()
	{
		menu m = Menu ();
		Program.Command ("click moregamesbtn");
		Assert.True (Find<WebViewBehavior> ("WebViewTest").visible && WebViewTest.ismoreGamesShowing);
		// While the more-games view shows, the menu ignores the sound button.
		Program.Command ("click soundon");
		Assert.False (m.soundbool);
		Program.Command ("link http://localhost/?id=com.example.game");
		Assert.True (Logged ("OpenURL market://details?id=com.example.game"));
	}

	[Fact]
	public void WebViewLinksOpenAStorePageOnlyForIdsOfMoreThanEightCharacters ()
	{
		Menu ();
		Program.Command ("click moregamesbtn");
		// An id of eight characters opens nothing, and the two backs close the view. An id of nine
		// characters does open a store page.
		Program.Command ("link http://localhost/?id=12345678");
		Program.Command ("back");
		Program.Command ("back");
		Program.Command ("link http://localhost/?id=12345678");
		Assert.DoesNotContain (Debug.logged, l => l.StartsWith ("OpenURL"));
		Program.Command ("link http://localhost/?id=123456789");
		Assert.True (Logged ("OpenURL market://details?id=123456789"));
	}

	[Fact]
	public void BackKeyOpensTheExitPromptOrClosesTheViewThatShows ()
	{
		Menu ();
		WebViewBehavior2 exit = Find<WebViewBehavior2> ("WebViewTest");
		// The first back opens the exit view. The "no" link then closes it and leaves the
		// more-games view hidden.
		Program.Command ("back");
		Assert.True (exit.visible);
		Program.Command ("link http://localhost/?a=no");
		Assert.False (exit.visible || WebViewTest.ismoreGamesShowing);
		Program.Command ("back");
		Program.Command ("link http://localhost/?a=rateit");
		Assert.True (Logged ("OpenURL market://details?id=" + gameConfigs.APP_ID) && !exit.visible);
		// Back opens the exit view and a second back closes it again.
		Program.Command ("back");
		Program.Command ("back");
		Assert.False (exit.visible);
		Program.Command ("back");
		// The "yes" link opens the exit game's page and quits the application.
		Program.Command ("link http://localhost/?a=yes");
		Assert.True (Logged ("OpenURL market://details?id=com.example.exitgame") && Application.hasQuit);
	}

	[Fact]
	public void MenuFromAFinishedLevelScrollsToTheNextLevelAndLocksTheLevelsNotReached ()
	{
		PlayerPrefs.SetInt (GameEnums.gamelevels, 4);
		position.LevelComplete = true;
		position.Next_Level = 4;
		menu m = Menu ();
		Program.Command ("wait 1.1");
		// The list should have moved by the expected offset for next level 4 after 1.1 s, compared
		// to three decimal places.
		Assert.Equal (m.levelsandlockstweenpos.x - 3.215, m.levelsandlocks.position.x, 3);
		Assert.True (m.levelselectbtn4color.enabled && !m.levelselectbtn3color.enabled && m.Is_CamAtLevelComp);
		// With level 4 reached, the locks for levels 2 to 4 hide and those for levels 5 to 10
		// show, as levellock computes.
		Assert.Equal (new[] { false, false, false, true, true, true, true, true, true }, m.levellocks.Select (l => l.enabled));
	}

	[Fact]
	public void LevelListMovesOnlyForNextLevelsTwoToTen ()
	{
		// Next levels 1 and 11 fall outside 2 to 10, so the list stays put. With 10 levels
		// reached, every lock hides.
		foreach (int level in new[] { 1, 11 }) {
			Fresh ();
			PlayerPrefs.SetInt (GameEnums.gamelevels, 10);
			position.LevelComplete = true;
			position.Next_Level = level;
			menu m = Menu ();
			float before = m.levelsandlocks.position.x;
			Program.Command ("wait 1");
			Assert.Equal (before, m.levelsandlocks.position.x);
			Assert.True (m.levelselectbtn1color.enabled && m.levelselectbtn10color.enabled);
			Assert.DoesNotContain (m.levellocks, l => l.enabled);
		}
	}

	[Fact]
	public void MenuFromGameplayMovesTheUpgradePackAndHelmetPanelsIn ()
	{
		position.LeftGamePlay = true;
		menu m = Menu ();
		Program.Command ("wait 1.1");
		Assert.Equal (m.upgradetween.y, m.upgardescreen.position.y);
		Assert.Equal (m.packobjecttween.y, m.packobjects.position.y);
		Assert.Equal (m.helmetandjerseytween.y, m.helmetandjersey.position.y);
		Assert.True (m.Is_CamAtUpgrade);
	}

	[Fact]
	public void EachViewButtonMovesTheCameraToItsView ()
	{
		menu m = Menu ();
		// Each camera button is matched to its view by name: cambtn becomes cammove, and playbtn
		// maps to playcammove. Four seconds is 128 frames, long enough for the camera to arrive
		// within 0.5 on x.
		foreach (FieldInfo button in typeof(menu).GetFields ().Where (f => f.Name.Contains ("cambtn") || f.Name == "playbtn")) {
			Transform view = (Transform)typeof(menu).GetField (button.Name == "playbtn" ? "playcammove" : button.Name.Replace ("btn", "move")).GetValue (m);
			Program.Command ("click " + button.Name);
			Program.Command ("wait 4");
			Assert.True (Math.Abs (view.position.x - m.transform.position.x) < 0.5, button.Name);
		}
	}

	[Fact]
	public void CoinsShowTheSavedTotalSizedToTheScreenWidth ()
	{
		// The prefs file is written directly, as a device would hold it from an earlier run,
		// before the menu reads it.
		File.WriteAllText (PlayerPrefs.file, "TotalScore=1234");
		Screen.width = 800;
		menu m = Menu ();
		Assert.Equal ("1234", m.coinstext.text);
		Assert.Equal (20, m.coinstext.fontSize);
	}

	[Fact]
	public void SoundTurnsOffAndOnWithTheIconThatShows ()
	{
		menu m = Menu ();
		Program.Command ("click soundon");
		// One click mutes the sound and swaps the icons, and the next click restores both.
		Assert.True (AudioListener.volume == 0 && m.soundoff.enabled && !m.soundon.enabled);
		Program.Command ("click soundoff");
		Assert.True (AudioListener.volume == 1 && m.soundon.enabled && !m.soundoff.enabled);
	}

	[Fact]
	public void PressedButtonIsTintedUntilItIsReleased ()
	{
		menu m = Menu ();
		// The press lands one pixel inside the button's corner. The button is tinted during the
		// press frame and back to the default colour after the release frame.
		Input.mousePosition = new Vector3 (m.carscambtn.GetScreenRect ().x + 1, m.carscambtn.GetScreenRect ().y + 1, 0);
		Input.mouseDown = true;
		Frames (1);
		Assert.NotEqual (m.defaultColor, m.carscambtn.color);
		Input.mouseDown = false;
		Input.mouseUp = true;
		Frames (1);
		Assert.Equal (m.defaultColor, m.carscambtn.color);
	}
}
