/*
 * Runs a hill-only road. Start sets the "hill" flag and shows the three hill segments. Each time
 * the car enters this trigger, the trigger moves 250 units along z, and the first hill segment
 * more than 500 units behind the car moves 1500 units along z.
 */
using UnityEngine;

public class pathgenerator1 : MonoBehaviour {

	public GameObject hill_1;
	public GameObject hill_11;
	public GameObject hill_111;
	void Start () {
		
		PlayerPrefs.SetInt ("hill", 1);
		// The segments are turned off and then on again, so all three end up active.
		hill_1.SetActive (false);
		hill_11.SetActive (false);
		hill_111.SetActive (false);
		hill_1.SetActive (true);
		hill_11.SetActive (true);
		hill_111.SetActive (true);
	}

	// Update is called once per frame
	void Update () {

	}
	void OnTriggerEnter(Collider col) {

		if (col.collider.tag == "car") {

			transform.Translate (new Vector3 (0, 0, 250f));
			// Only the first segment that matches, in the order _1, _11, _111, is moved on each
			// entry.
			if (hill_1.transform.position.z < GameObject.FindGameObjectWithTag ("car").transform.position.z - 500f) {

				hill_1.transform.Translate (new Vector3 (0, 0, 1500f));

		
		} else if (hill_11.transform.position.z < GameObject.FindGameObjectWithTag ("car").transform.position.z - 500f) {

				hill_11.transform.Translate (new Vector3 (0, 0, 1500f));


			} else if (hill_111.transform.position.z < GameObject.FindGameObjectWithTag ("car").transform.position.z - 500f) {

				hill_111.transform.Translate (new Vector3 (0, 0, 1500f));


			}
	}

}
}
