/*
 * Fetches a banner ad, shows it as a UITexture and opens the ad's link when clicked. loadbanner
 * splits the ad response on "-vg-". It keeps the second part as the click base and loads the third
 * part as an image into a 300×250 texture, which is shown through tempmat. OnClick runs makeclick,
 * which requests the click base with "&givelink=1" and opens the reply only if it is an absolute
 * http or https URI.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("NGUI/Interaction/Button")]
public class houseadnew : MonoBehaviour
{
	string bannerid = "YOUR_BANNER_ID";
	public int timer;
	public int bwidth = 200;
	public int bheight = 166;
	public float bxp = 0.75f;
	public float byp = 0.4f;
	public bool destroyads;
	Texture2D bannerimg;
	string bannerurl;
	bool loadedinfo;
	float ratioscale;
	float newObjectWidth;
	float newObjectHeight;
	void Start ()
	{
		// This renames the fourth ancestor and throws if the object sits fewer than four levels
		// deep.
		transform.parent.transform.parent.transform.parent.transform.parent.name="housead";
		StartCoroutine(loadbanner());
		
	}
	static public UIButton current;
	
	void OnClick ()
	{
		 print("click");
		
		StartCoroutine(makeclick());
	}
	
	IEnumerator loadbanner() {

		print(" loadhttp://ads.example/md.request.php?s="+bannerid+"&o=823152daa9ed71f2&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		WWW www = new WWW("http://ads.example/md.request.php?s="+bannerid+"&o=823152daa9ed71f2&rt=android_app&u=Mozilla&o2=null&t=0&connection_type=null&listads=&c.mraid=1&sdk=banner&u_wv=MozillaAndroid");
		yield return www;
		
		string[] arr = www.text.Split(new string[]{"-vg-"},System.StringSplitOptions.None);
		// With fewer than three parts, the coroutine ends without adding a texture and bannerurl
		// stays unset.
		if (arr.Length < 3) yield break;
		
		bannerurl = arr[1];

		
		www = new WWW(arr[2]);
		bannerimg = new Texture2D (300, 250, TextureFormat.RGB24, false);
		
		
		yield return www;
		
		www.LoadImageIntoTexture(bannerimg);
		
		print("start "+Screen.width);
	
		newObjectWidth = bwidth;
		newObjectHeight =bheight;
		
		
		
		
		loadedinfo = true;
		
		print("loadbanner");
		// The UITexture is added only after the image arrives. tempmat must already be assigned,
		// or the next line throws.
		gameObject.AddComponent(typeof(UITexture));
		
		tempmat.mainTexture = bannerimg;
		
	
		gameObject.GetComponent<UITexture>().material = tempmat;
   
		gameObject.GetComponent<UITexture>().shader = null;
		
	}
	public Material tempmat;
	
	IEnumerator makeclick() {
		WWW www = new WWW(bannerurl+"&givelink=1");
		yield return www;
		System.Uri link;
		// The text must parse as an absolute URI and use http or https before it is opened.
		if (System.Uri.TryCreate(www.text, System.UriKind.Absolute, out link)
			&& (link.Scheme == System.Uri.UriSchemeHttp || link.Scheme == System.Uri.UriSchemeHttps)) {
			Application.OpenURL(www.text);
		}
	}
	
	void OnDestroy() {
		print("bye ads");

	}
}
