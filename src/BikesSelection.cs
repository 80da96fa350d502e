/*
 * Lets the player pick one of three bikes by clicking colour buttons in the scene, showing the
 * chosen model and saving its index under the "Bike" preference. Each frame Update casts a ray
 * from the pointer and passes any collider hit on mouse release to buttonFunctions, which compares
 * it against each button object.
 */
using UnityEngine;

public class BikesSelection : MonoBehaviour {
	public AudioClip adio;
	
	
	public GameObject WhiteColor;
	public GameObject BlackColor;
	public GameObject[] bikes;
	
	private RaycastHit hit;
	private Ray myRay;
	public GameObject Backbtn;
	public GameObject BlueColor;

	void Awake(){
	
	}
	void Start () {
		PlayerPrefs.SetInt("hillspath",1);
		PlayerPrefs.SetInt("hill",1);
		PlayerPrefs.SetInt("check",0);
		// An unset "Bike" key reads as 0, so the first bike shows by default; the stored index
		// must lie within the bikes array.
		bikes[PlayerPrefs.GetInt("Bike")].SetActive(true);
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
	}
	
	void buttonFunctions (RaycastHit mhit)
	{
		
		if (mhit.collider.gameObject == WhiteColor.gameObject)
		{
			Debug.Log("Play Button");
			audio.PlayOneShot(adio);
			// Only one model stays active at a time, and the index saved below is what this scene
			// and MainMenu read back on Start.
			bikes[0].SetActive(true);
			bikes[1].SetActive(false);
			bikes[2].SetActive(false);
			PlayerPrefs.SetInt("Bike",0);
		}
		if (mhit.collider.gameObject == BlueColor.gameObject)
		{
			Debug.Log("Play Button");
			audio.PlayOneShot(adio);
			bikes[0].SetActive(false);
			bikes[1].SetActive(true);
			bikes[2].SetActive(false);
			PlayerPrefs.SetInt("Bike",1);
		}
		if (mhit.collider.gameObject == BlackColor.gameObject)
		{
			Debug.Log("More apps Button");
			audio.PlayOneShot(adio);
			bikes[0].SetActive(false);
			bikes[1].SetActive(false);
			bikes[2].SetActive(true);
			PlayerPrefs.SetInt("Bike",2);
		}
		if (mhit.collider.gameObject == Backbtn.gameObject)
		{
			Debug.Log("More apps Button");
			audio.PlayOneShot(adio);
			Application.LoadLevel("Main Menu");
		}
	}
	public void SendFeedbackMail(){
		
	}
}
