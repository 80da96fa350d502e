/*
 * Drives a target car that is recycled 1500 units ahead once it falls more than 30 units behind
 * car. On each recycle it plays the completion animation, adds 10 to speed while speed is at most
 * 270, and re-rolls the colour and challenge text through ColorChange. It then moves the car to
 * its lane's x and starts Delay, which plays the next-challenge animations 3 s later. Touching a
 * trigger tagged "lexis" starts MoveLeft or MoveRight. These set a flag for 1 s, during which
 * Update slides the car across at half its speed, and then record the new lane.
 */
using UnityEngine;
using System.Collections;

public class EnemyAI : MonoBehaviour
{

	public float speed;
	public GameObject car;

    private bool moveLeft;
    private bool moveRight;
    private bool moveLeftRight = true;

    private RaycastHit hit;

    public string lane = "right";
	public GameObject completeChallege;
	
	public GameObject NextChallege;
	public GameObject Challenge;
	
	

	void Start()  {

		ColorChange();

	}
	
	// Update is called once per frame

	void Update()  {

		transform.Translate(0, 0 , speed * Time.deltaTime);

		if (moveLeft && lane == "right") {
			// The car slides only while x is above 90. Lane still becomes "left" after 1 s,
			// however far it moved.
			if (transform.position.x>90) {
		    	transform.Translate(-speed/2 * Time.deltaTime, 0, 0);
			}
		}

		if(moveRight && lane=="left"){
			if(transform.position.x<113){
				transform.Translate(speed/2 * Time.deltaTime, 0, 0);
			}
		}


		if (transform.position.z<car.transform.position.z-30) {

			completeChallege.transform.animation.Play("challangesAnimation");

			// For example, 270 becomes 280, and after that the check fails, so 280 is the ceiling.
			if(speed<=270)
			   speed = speed+10;

			ColorChange();

			if (lane == "left") {
			    // A left-lane car goes to x 91 and a right-lane car to x 112. Resetting rotation
			    // clears any tilt picked up on the way.
			    transform.position = new Vector3(91, 3.353985f, car.transform.position.z+1500);
			    transform.rotation = Quaternion.identity;
			} else if (lane == "right") {
				transform.position = new Vector3(112, 3.353985f, car.transform.position.z+1500);
				transform.rotation = Quaternion.identity;
			}

			// Each start runs its own Delay coroutine, so both animations are triggered twice, 3 s
			// after the recycle.
			StartCoroutine("Delay");

			StartCoroutine("Delay");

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

		yield return new WaitForSeconds(1);

		moveLeft = false;
		lane = "left";
	}

	IEnumerator MoveRight() {

		moveRight = true;

		yield return new WaitForSeconds(1);

		moveRight = false;
		lane = "right";
	}
	
	IEnumerator Delay()
	{
		yield return new WaitForSeconds(3);
		NextChallege.transform.animation.Play("challangesAnimation");
		Challenge.transform.animation.Play("challangesAnimation 1");
	}	
	

	void OnTriggerEnter(Collider other) {

		if (other.collider.tag=="lexis") {
			Debug.Log("LEXIS");
			if (lane=="right") {
				StartCoroutine("MoveLeft");
			} else if(lane=="left") {
				StartCoroutine("MoveRight");
			}
		}

	}

	/// <summary>
	/// Setting this material's colour recolours every renderer that shares the material.
	/// </summary>
	public Material carColorMaterial;

	public TextMesh challange;


	void ColorChange() {
		// With int arguments the range is 0 to 4, one value for each numbered case.
		int i = Random.Range(0,5);

		switch (i) {

		case 0:
			challange.text = ("Chase Yellow Car");
			carColorMaterial.color = Color.yellow;
			break;
		case 1:
			challange.text = ("Chase Blue Car");
			carColorMaterial.color = Color.blue;
			break;
		case 2:
			challange.text = ("Chase Cyan Car");
			carColorMaterial.color = Color.cyan;
			break;
		case 3:
			challange.text = ("Chase Gray Car");
			carColorMaterial.color = Color.gray;
			break;

		case 4: 
			challange.text = ("Chase Green Car");
			carColorMaterial.color = Color.green;
			break;

		default:
			challange.text = ("Chase White Car");
			carColorMaterial.color = Color.white;
			break;
		
		}

	}
}
