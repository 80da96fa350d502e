/*
 * Finds the object tagged "car" and spawns one traffic prefab in the right-hand lane, 500 units
 * ahead of it.
 */
using UnityEngine;

public class TrafficController : MonoBehaviour {

	public GameObject traffic;
	GameObject car;

	// Use this for initialization
	void Start () {
		car = GameObject.FindGameObjectWithTag("car");
		trafficeGenerat();

	}

	void Update()  {


	}
	void trafficeGenerat() {
		
		// The car is looked up again by tag here rather than read from the car field.
		Vector3 instancPosition = new Vector3(113.8849f,0,GameObject.FindGameObjectWithTag("car").transform.position.z+500);
		Quaternion instancRotation = Quaternion.identity;
		Instantiate(traffic,instancPosition,instancRotation);    
	}
}
