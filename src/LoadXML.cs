using System.Xml;
using UnityEngine;

// Reads the promotion settings at start: the splash's promotion image and the link it opens, and
// the links of the two web views. Where the settings name no image, promoImage stays null.
public class LoadXML : MonoBehaviour {

	// The build switch for the phone plug-ins: this is the phone build.
	public static bool ForMobile = true;

	public static Texture2D promoImage;
	public static string imgLinkTo = "";
	public static string moregameLinkNormal = "";
	public static string moregamelinkExit = "";
	public static string exitGame = "";

	// A path or a URL; the image it names is found beside it.
	public string xmlUrl = System.AppDomain.CurrentDomain.BaseDirectory + "promo.xml";

	void Awake ()
	{
		promoImage = null;
		try {
			XmlDocument xml = new XmlDocument ();
			xml.Load (xmlUrl);
			imgLinkTo = read (xml, "imgLinkTo");
			moregameLinkNormal = read (xml, "moregameLinkNormal");
			moregamelinkExit = read (xml, "moregamelinkExit");
			exitGame = read (xml, "exitGame");
			string image = read (xml, "promoImage");
			if (image.Length > 0) {
				Texture2D texture = new Texture2D (0, 0);
				texture.LoadImage (new System.Net.WebClient ().DownloadData (new System.Uri (new System.Uri (xml.BaseURI), image)));
				promoImage = texture;
			}
		} catch (System.Exception e) {
			Debug.Log ("promotion settings not read: " + e.Message);
		}
	}

	string read (XmlDocument xml, string name)
	{
		XmlNode node = xml.DocumentElement [name];
		return node != null ? node.InnerText.Trim () : "";
	}
}
