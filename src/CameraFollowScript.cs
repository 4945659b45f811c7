/*
 * Keeps a camera trailing the player during the springboard and beam-balance events. Update works
 * out a horizontal lead offset from the player's state and height. LateUpdate then eases the
 * camera toward the player's position minus that offset, so the camera sits ahead of the player in
 * the direction of travel toward negative x. Start needs a scene object named "Player" that
 * carries a PlayerScript. For any other game type, Update leaves the offset unchanged.
 */
using UnityEngine;

public class CameraFollowScript : MonoBehaviour {

    public Transform targetTransform;
    public float followSpeed;

    float xPos;
    float yPos;
    public float minY;
    public float maxy = 6f;

    float playerOffSet;

    Vector3 targetPos;
    Camera myCamera;
    Transform myTransform;
    PlayerScript playerScript;

    // Use this for initialization
    void Start () {

        myCamera = GetComponent<Camera>();
        myTransform = transform;

        targetTransform = GameObject.Find("Player").transform;

        playerScript = targetTransform.GetComponent<PlayerScript>();

    }

    // Update is called once per frame
    void Update () {

        switch (Game.gameType) {

            case Game.GameType.SpringBoard:

                // Once the player has left the saddle or fouled, the offset decays toward zero, so
                // the camera recentres on the player gradually rather than snapping.
                if (playerScript.playerState == PlayerScript.PlayerState.HasJumpedFromSaddle || playerScript.isFoul)
                    playerOffSet = Mathf.Lerp(playerOffSet, 0, 2 * Time.deltaTime);

                else if (targetTransform.position.y > 0) {
	                // While airborne, the lead shrinks with height. At y = 0.5 the offset is 1.5,
	                // and at y = 2 or above it clamps to 0.
	                playerOffSet = 2f - targetTransform.position.y; 
                    playerOffSet = Mathf.Clamp(playerOffSet, 0, 3);
                }

                else
                    playerOffSet = (2.5f + (myCamera.orthographicSize - 3f));


                break;

            case Game.GameType.BeamBalance:

                if (playerScript.isFoul || BeamBalanceGameController.hasJumpedOnBeam)
                    playerOffSet = Mathf.Lerp(playerOffSet, 0, 2 * Time.deltaTime);

                else if (targetTransform.position.y > 0) {
	                playerOffSet = 2f - targetTransform.position.y; 
                    playerOffSet = Mathf.Clamp(playerOffSet, 0, 3);
                }

                else 
                    playerOffSet = (2.5f + (myCamera.orthographicSize - 3f));

                
                break;

        }

    }

    void LateUpdate () {
        // Min with 0 stops the camera passing x = 0, and Max with 0 stops it following the player
        // below y = 0. For example, a player at x = -5 with offset 2 gives a target x of -7.
        xPos = Mathf.Min(0, targetTransform.position.x - playerOffSet);
        yPos = Mathf.Max(0, targetTransform.position.y);
        targetPos = new Vector3(xPos, yPos, myTransform.position.z);

        // The blend factor is followSpeed times frame time. With followSpeed 5 at 60 fps, the
        // camera covers about 8% of the remaining gap each frame.
        myTransform.position = Vector3.Lerp(myTransform.position, targetPos, followSpeed * Time.deltaTime);
    }
}
