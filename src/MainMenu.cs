/*
 * Runs the main menu: on Start it resets some path preferences and shows the bike last saved by
 * the selection scene. Each frame it raycasts from the pointer, so a mouse release over a button
 * starts the game, opens bike selection or a store page, or answers the exit dialog. Holding
 * Escape slides the exit dialog into view.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public AudioClip adio;

	public GameObject playButton;
	public GameObject moreappsButton;

	public GameObject exitDialog;
	public GameObject exitDialogYesButton;
	public GameObject exitDialogNoButton;

	private RaycastHit hit;
	private Ray myRay;
	public GameObject bikeBtn;
	public GameObject[] bikes;


	void Start () {
		PlayerPrefs.SetInt("hillspath",1);
		PlayerPrefs.SetInt("hill",1);
		PlayerPrefs.SetInt("check",0);
		BikesFunction();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	void Update () {
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay, out hit))
		{
			if (Input.GetMouseButtonUp(0))
			{
				buttonFunctions(hit);
			}
		}
		//for dialog
		if(Input.GetKey(KeyCode.Escape))
		{
			// GetKey is true on every frame the key is held, so this tween is restarted on each of
			// those frames.
			iTween.MoveTo(exitDialog,iTween.Hash("y",89f , "easeType", iTween.EaseType.easeOutBack, "loopType", iTween.LoopType.none, "time", 1.0f));
		}
	}

	void buttonFunctions (RaycastHit mhit)
	{
		if (mhit.collider.gameObject == playButton.gameObject)
		{
			AdmobAd.Instance().LoadInterstitialAd(false);
			Debug.Log("Play Button");
			audio.PlayOneShot(adio);
			Application.LoadLevel("Level1");
		}
		if (mhit.collider.gameObject == bikeBtn.gameObject)
		{
			Debug.Log("Play Button");
			audio.PlayOneShot(adio);
			Application.LoadLevel("BikeSelection");
		}
		if (mhit.collider.gameObject == moreappsButton.gameObject)
		{
			Debug.Log("More apps Button");
			audio.PlayOneShot(adio);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Beltavia");
		}

		//for dialog
		if (mhit.collider.gameObject == exitDialogYesButton.gameObject)
		{
			audio.PlayOneShot(adio);
			if(Application.platform == RuntimePlatform.Android)
			{   
				Application.Quit();
			}
			else
			{   
				Application.Quit();
			}
		}
		if (mhit.collider.gameObject == exitDialogNoButton.gameObject)
		{
			audio.PlayOneShot(adio);
			iTween.MoveTo(exitDialog,iTween.Hash("y",84f , "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
		}
		
	}
	
	public void SendFeedbackMail(){
		Application.OpenURL("https://firebase.google.com/docs/admob/android/quick-start");
	}

	void BikesFunction(){
		// Only activates the stored bike and never deactivates the others, so the scene must start
		// with every bike inactive; an unset key selects index 0.
		bikes[PlayerPrefs.GetInt("Bike")].SetActive(true);
	}
	
}
