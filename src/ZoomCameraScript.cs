/*
 * Adjusts the camera's orthographic size each frame from the game type and the player's speed or
 * height, always easing toward the target. On the springboard and beam, the target follows run
 * speed before the jump and speed times zoomFactor once airborne. On the trampoline, it follows
 * height. CameraFollowScript reads this size when it sets its offset.
 */
using UnityEngine;

public class ZoomCameraScript : MonoBehaviour {

	Camera myCamera;
	public float zoomSpeed;
	public float zoomFactor;

	private PlayerSpeedController playerSpeedController;
	PlayerScript playerScript;
	Transform playerTransform;

	// Use this for initialization
	void Start () {

		myCamera = GetComponent<Camera>();

		playerSpeedController = GameObject.Find("Player").GetComponent<PlayerSpeedController>();

		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();

		playerTransform = playerScript.transform;

	}

	// Update is called once per frame
	void Update () {

		if (Game.gameType == Game.GameType.SpringBoard) {

			if (playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle) {

				float targetSize = 0;

				if (playerTransform.position.y > 0) {

					// For example, at speed 10 with zoomFactor 2, the target is 3 + 2 = 5. Back at
					// or below y = 0, it returns to 3.
					targetSize = 3 + playerSpeedController.currentSpeed * zoomFactor * 0.1f;

				}

				else {

					targetSize = 3; 

				}

				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, targetSize, zoomSpeed * Time.deltaTime);

			}

			else {

				// Speed is capped at 10, so before the jump the size stays between 3 and 4.
				float speed = Mathf.Min(10f,playerSpeedController.currentSpeed);
				float targetSize = 3f + speed / 10f;
				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize,targetSize,zoomSpeed * Time.deltaTime);

			}


		}

		else if (Game.gameType == Game.GameType.BeamBalance) {

			if (playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle) {

				float targetSize = 0;

				if (playerTransform.position.y > 0) {

					targetSize = 3 + playerSpeedController.currentSpeed * zoomFactor * 0.1f;

				}

				else {

					targetSize = 3; 

				}

				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, targetSize, zoomSpeed * Time.deltaTime);

			}

			else {

				float speed = Mathf.Min(10f,playerSpeedController.currentSpeed);
				float targetSize = 3f + speed / 10f;
				myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize,targetSize,zoomSpeed * Time.deltaTime);

			}
			
			
		}

		else if (Game.gameType == Game.GameType.Trampoline) {

			float targetSize = 0;

			if (playerTransform.position.y > -1.5f) {

				// Size grows by half the height above -1.5. At y = 3 it is 5.25, and it reaches
				// the cap of 8 at y = 8.5.
				targetSize = 3 + (playerTransform.position.y + 1.5f) * 0.5f;

				targetSize = Mathf.Min(8, targetSize);

			}

			else {

				targetSize = 3; 

			}

			// Values of zoomSpeed × frame time above 1 jump straight to the target.
			myCamera.orthographicSize = Mathf.Lerp(myCamera.orthographicSize, targetSize, zoomSpeed * Time.deltaTime);		

		}


	}
}
