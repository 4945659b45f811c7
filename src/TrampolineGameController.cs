/*
 * Runs the trampoline round: each floor contact relaunches the player, lets the bounce die out, or
 * ends in a landing or a fault. A jump pressed while rising in the green region launches at once;
 * one pressed while falling is held in playerShouldJump and spent at the next floor contact. The
 * force builds on the previous jump, shrinks away from the centre and is capped. Each counted jump
 * advances toward targetJumpCount. The static counters outlive the scene and are reset in Start.
 */
using UnityEngine;
 
public class TrampolineGameController : MonoBehaviour
{
	public enum PlayerState { Start, Jumping, FinishedJumping, Foul };

	public static int numberOfTricksInARow;
	public static int numberOfJumpDone;
	public static int numberOfFaults;

	public bool isPlayerInJumpingRegion = true;
	
	public float lastJumpingForce;


	public int targetJumpCount = 15;
	public float jumpingDelta = 1f;
	public float maxJumpingForce = 9f;
	private int numberOfFaultsAllowed = 2;

	public TextMesh jumpTextCount;
	public GameObject jumpGreenObject;
	public GameObject gridStretched;

	public Transform startPos;
	public Transform endPos;

	public TrampolineGUI trampolineGUI;
	public PlayerState playerState;

	public UIButton jumpButton;

	public PackedSprite[] lifes;

	private bool playerShouldJump = false;

	private bool justRebounded = false;

	private bool justJumped = false;

	private float hasBeenJumpingForce;
	private Vector3 playerInitialPos;
	private Rigidbody playerRigidBody;
	private GameObject grid;
	private PlayerScript playerScript;
	private StuntScript stuntScript;
	private JumpScript jumpScript;
	private PackedSprite playerImage;

	public static bool canDoTricks = false;

	void Start() {
		numberOfTricksInARow = 0;
		// Per-player strength, raised 40% by the boost upgrade; for example, 9 becomes 12.6.
		maxJumpingForce = Constants.kPlayerJumpStrength[Game.currentPlayerIndex];
		if(Game.trampolineBoostJump == 1) { maxJumpingForce *= 1.4f; }

		if(Game.isTutorialOn == 1) {
			maxJumpingForce = 7f;
			targetJumpCount = 3;
		}

		if(Game.trampolineEndLessMode == 1 && Game.isTrampolineEndlessModeOn) {
			// Counts this large keep the jump target and the fault limit out of reach in endless
			// mode.
			targetJumpCount = 50000;
			numberOfFaultsAllowed = 50000;
			for(int i = 0; i < lifes.Length; i++) {
				lifes[i].gameObject.SetActive(false);
			}
		}
		
		canDoTricks = false;
		numberOfJumpDone = 0;
		numberOfFaults = 0;
		playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
		jumpScript = GameObject.Find("Player").GetComponent<JumpScript>();

		playerRigidBody = playerScript.GetComponent<Rigidbody>();
		playerImage = LevelManager.playerImage;

		playerInitialPos = playerScript.transform.position;
		stuntScript = playerScript.GetComponent<StuntScript>();
		jumpTextCount.text = "Jump : " + numberOfJumpDone.ToString() +
				"/" + targetJumpCount.ToString();

		if(Game.trampolineEndLessMode == 1 && Game.isTrampolineEndlessModeOn) {
			jumpTextCount.text = "Stunts : " + numberOfTricksInARow.ToString();
		}

		InvokeRepeating("UpdateStuntInARow", 0f, 0.1f);
	}

	void UpdateStuntInARow() {
		if(Game.trampolineEndLessMode == 1 && Game.isTrampolineEndlessModeOn) {
			jumpTextCount.text = "Stunts : " + numberOfTricksInARow.ToString();
		}
	}
	
	public void PlayerEnterJumpingRegion(bool enter) {
		if(enter) {
			isPlayerInJumpingRegion = true;
			jumpGreenObject.SetActive(true);
		} else {
			isPlayerInJumpingRegion = false;
			jumpGreenObject.SetActive(false);
		}
	}

	public void JumpButtonClicked() {
		
		// justJumped stays set for 0.25 seconds after a counted jump, so repeated taps in that
		// window are ignored.
		if(justJumped) {
			return;
		}
		
		
		Invoke("EnableToptracking", 0.2f);
		
		if(isPlayerInJumpingRegion) {
			// When pressed while falling outside the tutorial, the jump waits for the next floor
			// contact, which relaunches with the unhalved force.
			if(playerRigidBody.velocity.y < 0f) {
				if(Game.isTutorialOn == 1) {
					DoTrampolineJump();
				} else {
					playerShouldJump = true;
				}
			} else {
				DoTrampolineJump();
			}
		}
	}

	void EnableToptracking() {
		jumpScript.EnableToptracking();
	}

	public void DoTrampolineJump() {
		// Example: strength 9 and last force 10 give 12; at x = 1 with startPos.x = 2 the factor
		// is 1 - 0.25 = 0.75, so 9 is passed on before JumpNow's caps.
		float jf = maxJumpingForce + lastJumpingForce * 0.3f;
		float factor = 1f - Mathf.Abs(playerScript.transform.position.x) / startPos.position.x * 0.5f;
		jf *= factor;
		JumpNow(jf, true);
	}
	
	void JumpNow(float force, bool actualJump) {


		if(Game.gameState != Game.GameState.Playing || justJumped) { return; }
		playerRigidBody.velocity = Vector3.zero;
		// A jump within 0.2 seconds of a passive rebound uses the stored stronger force and is not
		// counted, because the rebound itself was already counted.
		if(justRebounded) {
			force = hasBeenJumpingForce;
			justRebounded = false;
		} else {
			numberOfJumpDone += 1;
			
			if(!Game.isTrampolineEndlessModeOn) {
				jumpTextCount.text = "Jump : " + numberOfJumpDone.ToString() +
						"/" + targetJumpCount.ToString();
			}
			
			stuntScript.PlayTrampolineJumpAnimation();
			if(numberOfJumpDone >= targetJumpCount) {
				jumpGreenObject.GetComponent<Renderer>().enabled = false;
				trampolineGUI.HideJumpButton();
				trampolineGUI.EnableLandButton();
			}
		}
		canDoTricks = true;

		// Sideways velocity is opposite in sign to x, scaled by startPos.x, so with a positive
		// startPos.x the player drifts back toward the centre.
		float relativePos = -playerScript.transform.position.x / startPos.position.x;
		force = Mathf.Min(force, 14f);
		
		if(Game.isTutorialOn == 1) {
			// Tutorial jumps ignore the computed force: with strength 7, jumps 1, 2 and 3 get 7, 8
			// and 9, and only the two caps below still apply.
			force = maxJumpingForce + numberOfJumpDone - 1f;
		}

		force = Mathf.Min(maxJumpingForce * 2, force);
		force = Mathf.Min(15f, force);
		playerRigidBody.AddForce(new Vector3(relativePos, force, 0), ForceMode.VelocityChange);
		lastJumpingForce = force;
		ShowGridAnimation();
		if(actualJump) {
			justJumped = true;
			Invoke("FalsenJustJumped", 0.25f);
		}
		
		if(Game.isTutorialOn == 1) {
			jumpButton.SetControlState(UIButton.CONTROL_STATE.DISABLED);
		}
	}

	void GetUp() {
		Game.gameState = Game.GameState.Playing;
		playerScript.transform.position = playerInitialPos;
		playerImage.RevertToStatic();
		numberOfTricksInARow = 0;
	}

	void BadLanding() {
		playerImage.PlayAnim("Crash Landing");

		if(!Game.isTrampolineEndlessModeOn) {
			// Lives are marked from the last one down: faults 0, 1 and 2 mark indexes 2, 1 and 0,
			// and the third fault ends the game.
			lifes[2 - numberOfFaults].PlayAnim(1);
		}

		numberOfFaults++;
		if(numberOfFaults <= numberOfFaultsAllowed) {
			canDoTricks = false;
			InGameScriptRefrences.gameUIController.DisableTouchCollider();
			lastJumpingForce = 0f;
			// Leaving the Playing state blocks JumpNow until GetUp restores it two seconds later.
			Game.gameState = Game.GameState.Start;
			InGameScriptRefrences.soundFxManager.PlayLevelFailSound();
			Invoke("GetUp", 2f);
		} else {
			canDoTricks = false;
			InGameScriptRefrences.levelManager.GameIsOver();
		}
	}
	
	public void ShowGridAnimation() {
		grid.SetActive(false);
		gridStretched.SetActive(true);
		
		Invoke("ShowNormalGrid", 0.2f);
		iTween.PunchScale(gridStretched, new Vector3(0.02f, 0.02f, 0.02f), 0.4f);
	}

	void ShowNormalGrid() {
		grid.SetActive(true);
		gridStretched.SetActive(false);
	}
	
	public void OnFloorCollision() {
		
		// The first contact only caches the grid and is not judged.
		if(grid == null) {
			grid = GameObject.Find("Grid");
			return;
		}
		
		LevelManager.tricksPerformedInARow = 0;
			
			// Landing outside the band between startPos and endPos, or while any animation other
			// than index 10 or 11 is playing, is a fault.
			if(playerScript.transform.position.x > startPos.position.x ||
							playerScript.transform.position.x < endPos.position.x) {

				BadLanding();
				return;
			} else if(playerImage.IsAnimating() && playerImage.CurAnimIndex != 10
												&& playerImage.CurAnimIndex != 11) {
				BadLanding();
				return;
			}
		
		// There is no return here, so an endless-mode landing also runs the checks below.
		if(Game.isTrampolineEndlessModeOn && playerScript.landPressed) {
			playerScript.hasLandedSuccessfully = true;
			LevelManager.hasLandedSuccessfully = true;
			playerImage.PlayAnim("Landing");
			float dist = Mathf.Abs(playerScript.transform.position.x);
			// Distance score: 14 at the centre, 7 at |x| = 1 and 0 at |x| = 2.
			LevelManager.landingDistance = 14f - dist * 7f;
			
			canDoTricks = false;

				InGameScriptRefrences.levelManager.GameIsFinished();
		}

		if(numberOfJumpDone >= targetJumpCount) {

			// With the perfect-landing upgrade the land press is assumed; without it, touching the
			// floor after the target without pressing land ends the game.
			if(Game.trampolinePerfectLanding == 1) {
				playerScript.landPressed = true;
				playerScript.hasLandedSuccessfully = true;
				LevelManager.hasLandedSuccessfully = true;
				playerImage.PlayAnim("Landing");
				float dist = Mathf.Abs(playerScript.transform.position.x);
				LevelManager.landingDistance = 14f - dist * 7f;
				
				canDoTricks = false;

					InGameScriptRefrences.levelManager.GameIsFinished();
				return;
			
			} else {
				if(playerScript.landPressed) {
					playerScript.hasLandedSuccessfully = true;
					LevelManager.hasLandedSuccessfully = true;
					playerImage.PlayAnim("Landing");
					float dist = Mathf.Abs(playerScript.transform.position.x);
					LevelManager.landingDistance = 14f - dist * 7f;
					
					canDoTricks = false;

						InGameScriptRefrences.levelManager.GameIsFinished();
				} else {
					canDoTricks = false;
					playerImage.PlayAnim("Crash Landing");
					
					InGameScriptRefrences.levelManager.GameIsOver();
				}
				return;
			}
		}
		
		if(!playerShouldJump) {
			// A bounce without a queued jump loses half its force; for example, 10 becomes 5.
			lastJumpingForce = lastJumpingForce * 0.5f;
		}
		
		if(lastJumpingForce > 2f) {
			if(Game.isTutorialOn == 1) {
				GameObject.Find("Trampoline Tutorial").GetComponent<TrampolineTutorial>().HasTouchedFloor(
								numberOfJumpDone);
				
			} else {
				ShowGridAnimation();
				if(playerShouldJump) {
					playerShouldJump = false;
					float jf = lastJumpingForce + lastJumpingForce * 0.2f;
					JumpNow(jf, true);
				} else {
					// The player rebounds passively at the halved force, while 2.4 times that
					// force is stored for a quick button jump; for example, the player rebounds at
					// 5 with 12 stored.
					hasBeenJumpingForce = lastJumpingForce * 2 + lastJumpingForce * 2 * 0.2f;
					JumpNow(lastJumpingForce, false);
					justRebounded = true;
					Invoke("FalsenJustRebounded", 0.2f);
				}
			}
			
		} else {
			// A force of 2 or less ends the bouncing: the trick streak resets and tricks stop
			// until the next jump.
			numberOfTricksInARow = 0;
			if(Game.gameState == Game.GameState.Playing) {
				playerImage.RevertToStatic();
			}

			canDoTricks = false;
		}
	}
	
	void FalsenJustJumped() {
		justJumped = false;
	}
	
	void FalsenJustRebounded() {
		justRebounded = false;
	}
}
