using UnityEngine;

/// <summary>
/// Moves the beam athlete left or right along the beam as the device is tilted, and turns the
/// sprite to face the way it moves: localEulerAngles.y of 0 faces left, 180 faces right.
/// BeamBalanceGameController reads that facing to push each jump on the beam the same way. The
/// athlete is found by name, so this can sit on any object of the beam scene.
/// </summary>
public class MovementOnBeam : MonoBehaviour
{
	/// <summary>
	/// The beam tutorial clears this while the game is held for its swipe prompt and sets it again
	/// on the first jump. Being static it would outlive a restart in that moment, so Start sets it
	/// back.
	/// </summary>
	public static bool shouldWork = true;

	/// <summary>
	/// Units per second at full tilt, an acceleration.x of 1.
	/// </summary>
	public float movementSpeed = 3.0f;

	/// <summary>
	/// Smaller tilts are ignored, so a device held nearly flat neither moves nor turns the athlete.
	/// </summary>
	public float tiltThreshold = 0.05f;

	private PlayerScript playerScript;
	private Transform playerImageTransform;

	void Start(){
		shouldWork = true;
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		playerImageTransform = LevelManager.playerImage.transform;
	}

	/// <summary>
	/// Works only on the beam: after the hop onto it and before the jump off it, while play is on.
	/// Moving on scaled time, it stops while the game is paused or frozen by the tutorial.
	/// </summary>
	void Update(){
		if(!shouldWork || Game.gameType != Game.GameType.BeamBalance || Game.gameState != Game.GameState.Playing){
			return;
		}
		if(!BeamBalanceGameController.hasJumpedOnBeam || playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle || playerScript.hasLandedSuccessfully){
			return;
		}

		float tilt = Input.acceleration.x;
		if(Mathf.Abs(tilt) < tiltThreshold){
			return;
		}

		playerScript.transform.position += new Vector3(tilt * movementSpeed * Time.deltaTime, 0, 0);

		Vector3 angles = playerImageTransform.localEulerAngles;
		playerImageTransform.localEulerAngles = new Vector3(angles.x, tilt < 0 ? 0 : 180, angles.z);
	}
}
