// Stand-in for the web view plug-in, a renderer: no page is drawn or fetched. LoadURL tells the
// callback, if one is set, that the URL starts and finishes loading; the start's "link" command
// loads the link the user follows in the view that shows.
using UnityEngine;

namespace Kogarasi.WebView {
	public interface IWebViewCallback {
		void onLoadStart (string url);
		void onLoadFinish (string url);
		void onLoadFail (string url);
	}

	public class WebView : MonoBehaviour {
		public string url;
		public bool visible;
		IWebViewCallback callback;

		public void LoadURL (string url)
		{
			this.url = url;
			if (callback == null) return;
			callback.onLoadStart (url);
			callback.onLoadFinish (url);
		}

		public void SetVisibility (bool visibility)
		{
			visible = visibility;
			Debug.Log (GetType ().Name + (visible ? " shows " : " hidden ") + url);
		}

		public void setCallback (IWebViewCallback callback) { this.callback = callback; }
	}

	// Two classes, so one object can carry both views.
	public class WebViewBehavior : WebView {}

	public class WebViewBehavior2 : WebView {}
}
