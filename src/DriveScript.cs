/*
 * Moves an object forward every frame and, on a self-repeating timer, alternates between starting
 * and finishing a lane change. Update always advances it along local z at speed, and while
 * moveLeft or moveRight is set it also slides sideways at 5 units per second. MoveLeftRight runs
 * in two phases. In the first it starts a change, alternating left and right and blinking the
 * matching indicator for 4.5 s. In the second it stops the indicators, writes the direction to
 * PlayerPrefs "Move", snaps x to the lane and waits 5–11 s before the next change.
 */
using UnityEngine;
using System.Collections;

public class DriveScript : MonoBehaviour {


	public float speed;
	public GameObject bike;
	public GameObject leftIndicator;
	public GameObject rightIndicator;

    private bool moveLeft;
    private bool moveRight;
    private bool moveLeftRight = true;
	private bool nextMoveLeft = true;
	private int direction;

		
		
	/// <summary>
	/// The first lane change comes 6 s after Start. MoveLeftRight then replaces this value with 4.5
	/// or a random wait.
	/// </summary>
	private float timer = 6;

	// Use this for initialization
	void Start () {

		StartCoroutine("MoveLeftRight");
	}
	
	// Update is called once per frame

	void Update()  {

		transform.Translate(0, 0 , speed * Time.deltaTime);

		if (moveLeft) {
			direction = 1;
			// While the bike is ahead in z, the translation is zero, so the sideways slide pauses
			// rather than ends.
			if (bike.transform.position.z>transform.position.z) {
				transform.Translate(0,0,0);
			} else {
				transform.Translate(-5*Time.deltaTime,0,0);
			}
		} else if (moveRight) {
			direction = 2;
			if (bike.transform.position.z>transform.position.z) {
				transform.Translate(0,0,0);
			} else {
				transform.Translate(5*Time.deltaTime,0,0);
			}

		} else if (moveLeftRight) {



		}

	}
		

    IEnumerator MoveLeftRight() {

		yield return new WaitForSeconds(timer);

		if (moveLeftRight) {
			timer =4.5f;
			moveLeftRight = false;
			if (nextMoveLeft) {


			   leftIndicator.transform.animation.Play();
			   rightIndicator.transform.animation.Stop();

			   nextMoveLeft = false;
			   moveLeft = true;
			   moveRight = false;


			} else {


               rightIndicator.transform.animation.Play();
			   leftIndicator.transform.animation.Stop();

			   nextMoveLeft =true;
			   moveLeft = false;
			   moveRight = true; 
			}
		} else {

			leftIndicator.transform.animation.Stop();
			rightIndicator.transform.animation.Stop();

			// With int arguments, Random.Range excludes the maximum, so the next wait is a whole
			// number from 5 to 11 seconds.
			timer = Random.Range(5,12);
			if (direction==1) {
				PlayerPrefs.SetInt("Move",1);


				// The object only snaps when it is outside the band from 91 to 92. For example, x
				// 89.7 becomes 91.31393, while 91.5 stays as it is.
				if ((transform.position.x<91) || (transform.position.x>92)) {
						transform.position = new Vector3(91.31393f,transform.position.y,transform.position.z);
				}
	
			} else if (direction==2) {
				PlayerPrefs.SetInt("Move",2);



					if ((transform.position.x<113) || (transform.position.x>114)) {
						transform.position = new Vector3(113.8849f,transform.position.y,transform.position.z);
					}

			}

			moveLeftRight = true;
			moveRight = false;
		    moveLeft = false;
		}
		
		// Restarting itself by name keeps this two-phase cycle running for as long as the object
		// lives.
		StartCoroutine("MoveLeftRight");
		
	}
}
