using UnityEngine;

public class GameFinishBackGround : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Reparents under an object found by name, so Game Finish Screen must exist when this
		// starts.
		transform.parent = GameObject.Find("Game Finish Screen").transform;
	}
}
