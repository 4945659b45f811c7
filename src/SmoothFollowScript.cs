/*
 * Moves an object rightward at the player's current speed and eases its height toward -1.5. It
 * does not copy the player's actual position.
 */
using UnityEngine;

public class SmoothFollowScript : MonoBehaviour {

	public Transform targetTransform;
	public float followSpeed = 10.0f;
	private float yPos;
	public float smoothTime = 0.3F;
	private Vector2 velocity;

	private Vector3 targetPos;
	private Transform thisTransform;

	private PlayerSpeedController playerSpeedController;

	// Use this for initialization
	void Start () {

		thisTransform = transform;

		// The player reference is fetched 0.01 seconds after Start instead of immediately.
		Invoke("SetTargetTransform",0.01f);

	}

	public void SetPosition () {

		thisTransform.position = new Vector3(1.5f,0,10);

	}

	void SetTargetTransform () {

		targetTransform = InGameScriptRefrences.playerScript.gameObject.transform;
		playerSpeedController = targetTransform.GetComponent<PlayerSpeedController>();

	}
	
	// Update is called once per frame
	void Update () {

		// Stays still until a player script is registered, and once the game has finished.
		if (!InGameScriptRefrences.playerScript || Game.gameState == Game.GameState.Finish ) {
			
			return;

		}

		if (InGameScriptRefrences.playerScript.playerState == PlayerScript.PlayerState.StartingPosition)
			return;


		// Advances along local x by speed × frame time, so it keeps pace with the player's run
		// speed.
		thisTransform.Translate(Vector3.right * playerSpeedController.currentSpeed * Time.deltaTime);

		// The velocity is kept between frames, and a smoothing time of 0.2 seconds settles y at
		// -1.5.
		yPos = Mathf.SmoothDamp(thisTransform.position.y, -1.5f, ref velocity.y, 0.2f);
		thisTransform.position = new Vector3(thisTransform.position.x,yPos,thisTransform.position.z);


	}
}
