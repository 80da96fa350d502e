/*
 * Keeps a three-slot road running ahead of the car, where each slot (_1, _11, _111) holds one
 * segment per theme: sea, hill, snow and desert. Start hides all twelve segments, then shows the
 * three segments of the single theme chosen through PlayerPrefs flags. Each time an object tagged
 * "car" enters this trigger, the trigger moves 250 units along its z axis. The first slot found
 * more than 500 units behind the car then has all four of its segments moved 1500 units along z.
 * In random mode, random_path_activate may first switch which theme is shown in that same slot,
 * because it runs before the move and uses the same slot test.
 */
using UnityEngine;
public class pathgenerator : MonoBehaviour {

	public GameObject desert_1;
	public GameObject desert_11;
	public GameObject desert_111;
	public GameObject snow_1;
	public GameObject snow_11;
	public GameObject snow_111;
	public GameObject hill_1;
	public GameObject hill_11;
	public GameObject hill_111;
	public GameObject sea_1;
	public GameObject sea_11;
	public GameObject sea_111;
	/// <summary>
	/// Flags are checked in the order sea, hill, snow, desert, random, so the first flag equal to 1
	/// wins; if none is 1, every segment stays hidden.
	/// </summary>
	void Start () {

		sea_1.SetActive (false);
		sea_11.SetActive (false);
		sea_111.SetActive (false);
		hill_1.SetActive (false);
		hill_11.SetActive (false);
		hill_111.SetActive (false);
		snow_1.SetActive (false);
		snow_11.SetActive (false);
		snow_111.SetActive (false);
		desert_1.SetActive (false);
		desert_11.SetActive (false);
		desert_111.SetActive (false);
		if (PlayerPrefs.GetInt ("sea") == 1) {

			sea_1.SetActive (true);
			sea_11.SetActive (true);
			sea_111.SetActive (true);
		
		} else if (PlayerPrefs.GetInt ("hill") == 1) {
		
			hill_1.SetActive (true);
			hill_11.SetActive (true);
			hill_111.SetActive (true);
		
		} else if (PlayerPrefs.GetInt ("snow") == 1) {
		
			snow_1.SetActive (true);
			snow_11.SetActive (true);
			snow_111.SetActive (true);
		
		} else if (PlayerPrefs.GetInt ("desert") == 1) {
		
			desert_1.SetActive (true);
			desert_11.SetActive (true);
			desert_111.SetActive (true);
		
		} else if (PlayerPrefs.GetInt ("random") == 1) {

			// The integer overload excludes the upper bound, so the roll is 1 to 4 and each of the
			// four branches below can be taken.
			int random = Random.Range (1, 5);
			if (random == 1) {

				// The roll is recorded so random_path_activate can tell which theme Start chose.
				PlayerPrefs.SetInt ("currentActivePath", 1);
				sea_1.SetActive (true);
				sea_11.SetActive (true);
				sea_111.SetActive (true);

			} else if (random == 2) {

				PlayerPrefs.SetInt ("currentActivePath", 2);
				hill_1.SetActive (true);
				hill_11.SetActive (true);
				hill_111.SetActive (true);

			} else if (random == 3) {

				PlayerPrefs.SetInt ("currentActivePath", 3);
				snow_1.SetActive (true);
				snow_11.SetActive (true);
				snow_111.SetActive (true);

			} else if (random == 4) {

				PlayerPrefs.SetInt ("currentActivePath", 4);
				desert_1.SetActive (true);
				desert_11.SetActive (true);
				desert_111.SetActive (true);

			}
		
		}
	}
	
	void Update () {
	
	}
	/// <summary>
	/// Only one slot is moved per entry, checked in the order _1, _11, _111. The sea segment's z
	/// stands for its whole slot, since all four segments of a slot are always moved together.
	/// </summary>
	void OnTriggerEnter(Collider col) {

		if (col.collider.tag == "car") {
			transform.Translate (new Vector3 (0, 0, 250f));

			if (PlayerPrefs.GetInt ("random") == 1) {

				random_path_activate ();

			}
			if (sea_1.transform.position.z < GameObject.FindGameObjectWithTag("car").transform.position.z - 500f) {

				sea_1.transform.Translate (new Vector3 (0, 0, 1500f));
				hill_1.transform.Translate (new Vector3 (0, 0, 1500f));
				snow_1.transform.Translate (new Vector3 (0, 0, 1500f));
				desert_1.transform.Translate (new Vector3 (0, 0, 1500f));

			} else if (sea_11.transform.position.z < GameObject.FindGameObjectWithTag("car").transform.position.z - 500f) {

				sea_11.transform.Translate (new Vector3 (0, 0, 1500f));
				hill_11.transform.Translate (new Vector3 (0, 0, 1500f));
				snow_11.transform.Translate (new Vector3 (0, 0, 1500f));
				desert_11.transform.Translate (new Vector3 (0, 0, 1500f));


			} else if (sea_111.transform.position.z < GameObject.FindGameObjectWithTag("car").transform.position.z - 500f) {

				sea_111.transform.Translate (new Vector3 (0, 0, 1500f));
				hill_111.transform.Translate (new Vector3 (0, 0, 1500f));
				snow_111.transform.Translate (new Vector3 (0, 0, 1500f));
				desert_111.transform.Translate (new Vector3 (0, 0, 1500f));


			}
		}

	}

	/// <summary>
	/// Rolls 1 to 4 and does nothing when the roll equals "currentActivePath", which is only
	/// written in Start. For example, if Start chose 2 (hill), a roll of 2 leaves every slot as it
	/// is, while a roll of 3 makes the first slot behind the car show snow.
	/// </summary>
	void random_path_activate(){
		
		int random = Random.Range (1, 5);

		if (random != PlayerPrefs.GetInt ("currentActivePath")) {
		
			if (sea_1.transform.position.z < GameObject.FindGameObjectWithTag("car").transform.position.z - 500f) {

				// All four segments of the slot are hidden before one is shown, so the slot ends
				// with exactly one active theme.
				sea_1.SetActive (false);
				hill_1.SetActive (false);
				snow_1.SetActive (false);
				desert_1.SetActive (false);

				if (random == 1) {

					sea_1.SetActive (true);
					

				} else if (random == 2) {

					hill_1.SetActive (true);

				} else if (random == 3) {

					snow_1.SetActive (true);

				} else if (random == 4) {

					desert_1.SetActive (true);

				}


			} else if (sea_11.transform.position.z < GameObject.FindGameObjectWithTag("car").transform.position.z - 500f) {

				sea_11.SetActive (false);
				hill_11.SetActive (false);
				snow_11.SetActive (false);
				desert_11.SetActive (false);

				if (random == 1) {

					sea_11.SetActive (true);


				} else if (random == 2) {

					hill_11.SetActive (true);

				} else if (random == 3) {

					snow_11.SetActive (true);

				} else if (random == 4) {

					desert_11.SetActive (true);

				}

			} else if (sea_111.transform.position.z < GameObject.FindGameObjectWithTag("car").transform.position.z - 500f) {

				sea_111.SetActive (false);
				hill_111.SetActive (false);
				snow_111.SetActive (false);
				desert_111.SetActive (false);

				if (random == 1) {

					sea_111.SetActive (true);


				} else if (random == 2) {

					hill_111.SetActive (true);

				} else if (random == 3) {

					snow_111.SetActive (true);

				} else if (random == 4) {

					desert_111.SetActive (true);

				}
			}
		}

	}
}
