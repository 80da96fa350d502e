/*
 * Moves a traffic car forward and repeats a cycle: wait 2 s, pick left or right at random, then
 * spend 5 s in that move before starting again. While a move applies, Update slides the car at 5
 * units per second within x bounds. It also plays the matching indicator's "Blink" animation and
 * writes the direction to PlayerPrefs "Move" on every frame. If the pick matches the current lane,
 * for example MoveRight while lane is "right", Update does nothing, yet the 5 s still pass.
 */
using UnityEngine;
using System.Collections;

public class TrafficAI : MonoBehaviour
{

	public float speed;

    private bool moveLeft;
    private bool moveRight;

	public GameObject leftIndicator;
	public GameObject rightIndicator;

    private bool moveLeftRight = true;

	public string lane = "right";


	void Start()  {


		StartCoroutine("MoveLeftRight");
	
	}
	
	// Update is called once per frame

	void Update()  {

		transform.Translate(0, 0 , speed * Time.deltaTime);

		if (moveLeft && lane == "right") {
			if (transform.position.x>90) {
				PlayerPrefs.SetInt("Move",1);
				leftIndicator.transform.animation.Play("Blink");
		    	transform.Translate(-5 * Time.deltaTime, 0, 0);
			}
		}

		if(moveRight && lane=="left"){
			if(transform.position.x<113){
				PlayerPrefs.SetInt("Move",2);
				rightIndicator.transform.animation.Play("Blink");
				transform.Translate(5 * Time.deltaTime, 0, 0);
			}
		}

	}
		
    IEnumerator MoveLeftRight() {

		yield return new WaitForSeconds(2);

		if (Random.Range(0f,1f)<0.5f) {
			StartCoroutine("MoveLeft");
		} else {
			StartCoroutine("MoveRight");
		}
		
	}

	IEnumerator MoveLeft() {

		moveLeft = true;

		yield return new WaitForSeconds(5);

		moveLeft = false;
		leftIndicator.transform.animation.Stop();
		lane = "left";
		StartCoroutine("MoveLeftRight");
	}

	IEnumerator MoveRight() {

		moveRight = true;

		yield return new WaitForSeconds(5);

		moveRight = false;
		rightIndicator.transform.animation.Stop();
		lane = "right";
		StartCoroutine("MoveLeftRight");
	}

}
