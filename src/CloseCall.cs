using UnityEngine;

public class CloseCall : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other) {
		
		if (other.collider.tag=="car") {
			Debug.Log("CloseCall");
			// Each trigger contact with a car-tagged collider adds 5 to the stored top speed.
			PlayerPrefs.SetFloat("TopSpeed",PlayerPrefs.GetFloat("TopSpeed")+5);

			
		}
	}
}
