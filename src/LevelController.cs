using UnityEngine;

public class LevelController : MonoBehaviour {

	public static LevelController instance;
	// The stop positions in the order the player reaches them; each is brought up in turn.
	public GameObject[] positions;
	int nextPosition;

	void Awake () {
		instance = this;
	}

	public void gettingPositions(){
		positions [nextPosition].SetActive (true);
		nextPosition++;
	}
}
