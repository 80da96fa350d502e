/*
 * Builds the end-of-run screen from values that other scenes leave in PlayerPrefs: it shows why
 * the run ended, adds the run's earnings to the saved totals and fills the result text meshes.
 * Update applies the saved volume setting and raycasts from the pointer, so a mouse release over a
 * button runs buttonFunctions, which restarts the level, returns to the main menu or slides the
 * rating dialog away.
 */
using UnityEngine;

public class GameOver : MonoBehaviour {
	
	public AudioClip adio;
	
	public GameObject crash;
	public GameObject timeUp;
	public GameObject levelComplete;
	public GameObject buttons;
	public GameObject restartButton;
	public GameObject mainMenuButton;
	public GameObject nextButton;
	public GameObject loading;
	public GameObject earningTxt;
	public GameObject totalEarningTxt;
	public GameObject coinTxt;
	public GameObject levelTxt;
	public GameObject dialog;
	public GameObject dialogYesButton;
	public GameObject dialogNoButton;
	public AudioClip levelCompleteClip;
	public AudioClip gameOverClip;
	private AudioSource mAudioSource1;
	private AudioSource mAudioSource2;
	public AudioClip gameoverclip;
	public AudioClip levelclearclip;
	public int totalEarning;
	private RaycastHit hit;
	private Ray myRay;
	
	void Start () {
		AdmobAd.Instance().LoadInterstitialAd(false);
		
		PlayerPrefs.SetInt("batterypowerused1",1);
		PlayerPrefs.SetInt("batterypower1",0);
		PlayerPrefs.SetInt("batterypowerused2",1);
		PlayerPrefs.SetInt("batterypower2",0);
		PlayerPrefs.SetInt("batterypowerused3",1);
		PlayerPrefs.SetInt("batterypower3",0);
		PlayerPrefs.SetInt("RateUs",1);

		// Any other "GameOver" value plays no clip and leaves both banners hidden.
		if(PlayerPrefs.GetString("GameOver") == "TimeUp")
		{
			audio.PlayOneShot(gameoverclip);
			timeUp.SetActive(true);
		}
		if(PlayerPrefs.GetString("GameOver") == "Crash")
		{
			audio.PlayOneShot(gameoverclip);
			crash.SetActive(true);
		}


		PlayerPrefs.SetInt("totalmoney",PlayerPrefs.GetInt("totalmoney")+PlayerPrefs.GetInt("Earning"));
		// Run earnings are 20 per distance unit plus 20 per close call, truncated to int; for
		// example, distance 2.5 with 3 close calls gives 50 + 60 = 110, which is added to
		// TotalEarning.
		totalEarning = PlayerPrefs.GetInt("TotalEarning")+(int)(PlayerPrefs.GetFloat("distance") * 20 +PlayerPrefs.GetInt("closecalls")*20) ;
		PlayerPrefs.SetInt("TotalEarning",totalEarning);

		levelTxt.transform.GetComponent<TextMesh>().text =""+PlayerPrefs.GetFloat("distance") +" km";
		coinTxt.transform.GetComponent<TextMesh>().text =" "+PlayerPrefs.GetInt("closecalls");
		// The same formula is computed again here, so the shown run earning matches the amount
		// added to TotalEarning.
		earningTxt.transform.GetComponent<TextMesh>().text =( (int)(PlayerPrefs.GetFloat("distance")* 20 + PlayerPrefs.GetInt("closecalls")*20) ) .ToString();
		totalEarningTxt.transform.GetComponent<TextMesh>().text =" $ "+PlayerPrefs.GetInt("TotalEarning");
	}

	void Update () {
		// Only 0 and 1 are acted on; any other stored value leaves the volume as it is.
		if (PlayerPrefs.GetInt("volume")==0)
		{
			audio.volume=0;
		}
		else if (PlayerPrefs.GetInt("volume")==1)
		{
			audio.volume=1;
		}
		
		myRay = Camera.main.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast(myRay, out hit))
		{
			if (Input.GetMouseButtonUp(0))
			{
				buttonFunctions(hit);
			}
		}
	}

	void buttonFunctions (RaycastHit mhit)
	{
		if (mhit.collider.gameObject == restartButton.gameObject)
		{
			audio.PlayOneShot(adio);
			loading.SetActive(true);
			// Reloads whatever scene name the gameplay scene stored under "level".
			Application.LoadLevel(PlayerPrefs.GetString("level"));
		}
		
		if (mhit.collider.gameObject == mainMenuButton.gameObject)
		{
			audio.PlayOneShot(adio);
			Application.LoadLevel("Main Menu");
		}
		
		if (mhit.collider.gameObject == dialogYesButton.gameObject)
		{
			audio.PlayOneShot(adio);
			PlayerPrefs.SetInt("RateUs",1);
			iTween.MoveTo(dialog,iTween.Hash("y",-5f , "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
		}
		if (mhit.collider.gameObject == dialogNoButton.gameObject)
		{
			audio.PlayOneShot(adio);
			iTween.MoveTo(dialog,iTween.Hash("y",-5f , "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1.0f));
		}
		
	}

}
