/*
 * Two embedded web views, a more-games page and an exit page, are loaded hidden in Start on
 * mobile, each with a callback that acts on URLs as they start loading. The static
 * ismoreGamesShowing flag records whether either view is shown; the back key hides it or opens the
 * exit view. The callbacks reach the component through the static mee, which Start sets. Each
 * callback reads the text after the first '=' in the URL.
 */
using UnityEngine;
using System;
using Kogarasi.WebView;

class WebViewCallbackTest : IWebViewCallback {
	public void onLoadStart(string url) {
				// For "page?id=com.example.game", parts[1] is "com.example.game" (16 characters),
				// so its store page opens. Any text after a second '=' is dropped.
				string[] parts=  url.Split('=');
				// Values of 8 characters or fewer are ignored.
				if(parts.Length>1 && parts[1].Length>8)
				{
					Application.OpenURL("market://details?id="+parts[1]);
				}
				else{}
			
	}
	public void onLoadFinish(string url) {
	}

	public void onLoadFail(string url) {
	}
}
class WebViewCallbackTest2 : IWebViewCallback {
	
	public void onLoadStart(string url) {
				string pname=string.Empty;
				string[] parts=  url.Split('=');
				if(parts.Length>1){
					pname =  parts[1];
					}
				// "yes" opens LoadXML.exitGame when it is longer than one character, then quits
				// the app through mee.
				if(pname == "yes")
				{
					if(LoadXML.exitGame.Length >1)
					{
						Application.OpenURL(LoadXML.exitGame);
					}
					WebViewTest.mee.quietme();
				}
				else if(pname == "no")
				{
					WebViewTest.mee.webview2.SetVisibility(false);
					WebViewTest.ismoreGamesShowing = false;
					
					
				}
				else if(pname =="rateit")
				{
					WebViewTest.mee.webview2.SetVisibility(false);
					WebViewTest.ismoreGamesShowing = false;
					Application.OpenURL("market://details?id="+gameConfigs.APP_ID);
				}
				else if(pname.Length>8)
				{
					Application.OpenURL("market://details?id="+pname);
				}
				else
				{
					
				}
	}
	public void onLoadFinish(string url) {
		}

	public void onLoadFail(string url) {
		}
}
public class WebViewTest : MonoBehaviour {private WebViewCallbackTest m_callback;
	private WebViewCallbackTest2 m_callback2;
	
	
	public WebViewBehavior webview;
	
	public WebViewBehavior2 webview2;
	
	public static bool ismoreGamesShowing = false;
	
	/// <summary>
	/// Set in Start; the callbacks dereference it, so they rely on Start having run.
	/// </summary>
	public static WebViewTest mee = null;
	public void Start() {
		mee = this;
		if(LoadXML.ForMobile)
		{
		m_callback = new WebViewCallbackTest();
		m_callback2 = new WebViewCallbackTest2();
		webview = GetComponent<WebViewBehavior>();
		
		if(webview != null) {
			webview.LoadURL (LoadXML.moregameLinkNormal);
			webview.SetVisibility(false);
			webview.setCallback(m_callback);
		}
		webview2 = GetComponent<WebViewBehavior2>();
		
		if(webview2 != null) {
			webview2.LoadURL (LoadXML.moregamelinkExit);
			webview2.SetVisibility(false);
			webview2.setCallback(m_callback2);
		}
		}
	}
	
	// The phone's back key closes the web view that shows, or opens the exit prompt.
	void Update ()
	{
		// On Android the back key arrives as KeyCode.Escape.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(ismoreGamesShowing)
				hidWebView();
			else
				myStart2();
		}
	}

	public void myStart ()
	{

			if(webview != null) {
			webview.SetVisibility(true);
			webview.setCallback(m_callback);
			
			ismoreGamesShowing = true;
			
			
		}
	}
	
	/// <summary>
	/// Hides both views whichever one is open.
	/// </summary>
	public void hidWebView()
	{
		ismoreGamesShowing = false;
		webview.SetVisibility(false);
		webview2.SetVisibility(false);
		ismoreGamesShowing = false;
	}
	
	public void myStart2 ()
	{
		
		if(webview2 != null) {
			webview2.SetVisibility(true);
			webview2.setCallback(m_callback2);
			// The flag is shared by both views, so the next back press hides this one.
			ismoreGamesShowing = true;
		}
		else{
		}
	}


	public void quietme()
	{
		Application.Quit();
		
	}
}
