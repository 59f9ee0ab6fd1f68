/*
 * Moves the player along a spline and halts at each trigger tagged SP, letting the level
 * controller act until StartMoving resumes travel.
 */
using SWS;
using UnityEngine;

public class PlayerAutoMovement : MonoBehaviour {

	public static PlayerAutoMovement instance;
	public static bool isPlayerMoving;

	void Start () {
		instance = this;
		isPlayerMoving = true;
	}

	void Update () {

	}

	void OnTriggerEnter (Collider C){
		if (isPlayerMoving && C.gameObject.tag == "SP") {
			LevelController.instance.gettingPositions ();		
			isPlayerMoving = false;
			GetComponent<SWS.splineMove> ().Pause (0f);
			// Destroying the stop point keeps it from halting the player again.
			Destroy (C.gameObject);
		}
	}

	public void StartMoving(){
		isPlayerMoving = true;
		GetComponent<SWS.splineMove> ().Resume ();
	}

}
