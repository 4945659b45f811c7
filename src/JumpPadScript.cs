/*
 * Plays the "PressEffect" animation when an object named Player enters the trigger.
 * CheckPlayerState then runs once a second until that object leaves, and on exit both the
 * animation and the repeat stop.
 */
using UnityEngine;

public class JumpPadScript : MonoBehaviour {

    private PackedSprite mySprite;

	void Start () {
        mySprite = GetComponent<PackedSprite>();
	}
	
	void ResetJumpPad () {
        mySprite.StopAnim();
	}

    void OnTriggerEnter(Collider other){
        if (other.gameObject.name == "Player"){

            mySprite.PlayAnim("PressEffect");
            InvokeRepeating("CheckPlayerState", 0, 1.0f);
        }
    }

    void CheckPlayerState(){
        
    }

    void OnTriggerExit(Collider other) {
        if (other.gameObject.name == "Player"){
            ResetJumpPad();
            CancelInvoke("CheckPlayerState");
        }
    }
}
