/*
 * Shows the promo texture from LoadXML.promoImage full screen with a close button, or moves
 * straight to the menu scene when there is no image. With no image, Update loads the menu as soon
 * as gameConfigs.AdmobReady turns true; otherwise it schedules LoadMenu once, four seconds later,
 * as a fallback. A click released on the image opens LoadXML.imgLinkTo. A press on the close
 * button destroys the image, disables this script and loads the menu. Both actions send an
 * analytics event hit.
 */
using UnityEngine;

public class ImageLoaderDaldalor : MonoBehaviour {
	
	public string menuLevelName= "Menu2";
	public string gamePackageName="com.daldalor.donttapthewrongguy";
	private GameObject menuImg;
	
	/// <summary>
	/// Reference page size that GuiTextureSizer scales against.
	/// </summary>
	private float buildTexPageWidth = 800;
	private float buildTexPageHeight = 1280;
	
	public bool isPortraitGame = false;
	
	public GUITexture closeBtnGui;
	private int countLoad = 0;
	public static bool needChartBoost = true;
	
	void showPromoImage () {
			
			if(LoadXML.promoImage)
		    {
					
					          	   menuImg = new GameObject ();
				menuImg.AddComponent("GUITexture");
				// Zero scale leaves pixelInset alone to set the on-screen size.
				menuImg.transform.localScale=new Vector3(0,0,0);
				menuImg.guiTexture.pixelInset = new Rect( 0, 0, Screen.width, Screen.height);
				menuImg.transform.position = new Vector3(0.0f, 0.0f, 11f);
			
			menuImg.guiTexture.texture = LoadXML.promoImage;
				
		    }
			else
			{
				Debug.Log("show image is off-- connecting to mainmenu");
				if(gameConfigs.AdmobReady)
				{
					Application.LoadLevel (menuLevelName);
				}
				else
				{
					
				}
			}
	
	}
	
	
	//*************************************************************
	// START
	//*************************************************************
	void Start () {
		GuiTextureSizer (closeBtnGui ,  128,128);
		showPromoImage ();
		// Hidden at start. ButtonEvent turns it back on every frame while menuImg exists.
		closeBtnGui.guiTexture.enabled = false;
	}
	void OnGUI(){
		
	}
	
	//*************************************************************
	// Update
	//*************************************************************
	void Update () {
		if(gameConfigs.AdmobReady && LoadXML.promoImage==null)
		{
			print("balatm admob is ready now.. loading menu...");
			Application.LoadLevel (menuLevelName);
			// Cleared so that later frames do not call LoadLevel again before the scene switches.
			gameConfigs.AdmobReady = false;
		}
		else if(countLoad == 0 && LoadXML.promoImage==null)
		{
			Invoke ("LoadMenu", 4);
			// countLoad keeps the Invoke from being scheduled again on every frame.
			countLoad = 1;
		}
		
		if(Input.GetMouseButtonUp (0))
		{
					MovementControl (Input.mousePosition);
			
		}
		ButtonEvent ();
	}
	void ButtonEvent ()
	{
		
		
		if(menuImg != null ){
		closeBtnGui.guiTexture.enabled = true;
		if(closeBtnGui.GetScreenRect().Contains(Input.mousePosition))
			{
				if(Input.GetMouseButtonDown(0))
				{
						Destroy(menuImg);
						this.enabled=false;
					closeBtnGui.guiTexture.enabled = false;
					Application.LoadLevel (menuLevelName);
					Analytics.gua.sendEventHit("pages", "MenuAdClosed",null,-1);
				}
			}

		}
		
	}
	void LoadMenu ()
	{
		// Loads only if the ad flag is still false. Otherwise the first branch of Update has
		// already loaded the menu.
		if(!gameConfigs.AdmobReady && LoadXML.promoImage==null)
		{
			Application.LoadLevel (menuLevelName);
			gameConfigs.AdmobReady = false;
		}
		
	}
	
	void MovementControl (Vector2 position)
	{
		if(menuImg && menuImg.guiTexture) {
			if( menuImg.guiTexture.GetScreenRect().Contains(position))
			{
					Analytics.gua.sendEventHit("pages", "MenuAdClick",null,-1);
					Application.OpenURL(LoadXML.imgLinkTo);
			}
		}
	}
	//*************************************************************
	// GUI TEXTURE SIZER
	//*************************************************************
	void GuiTextureSizer(GUITexture guitexture, float textureWidth, float textureHeight)
	{
		
		// Width and height are scaled separately. For a 128x128 button on a 1080x1920 screen:
		// 1080*128/800 = 172.8 wide and 1920*128/1280 = 192 tall, anchored at the bottom-left
		// corner.
		guitexture.pixelInset = new Rect(0,0, Screen.width * (textureWidth / buildTexPageWidth), Screen.height * (textureHeight/ buildTexPageHeight));
		
	}

	
}
