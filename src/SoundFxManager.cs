/*
 * Holds scene-assigned AudioSource references for game events and exposes one play method per
 * event, so gameplay code can trigger a clip without holding the sources itself.
 */
using UnityEngine;
 
public class SoundFxManager : MonoBehaviour {

	public AudioSource springBoardSound;
	public AudioSource saddleSound;
	public AudioSource landingSound;
	public AudioSource starSound;
	public AudioSource pointClickSound;
	public AudioSource collisionSound;

	public AudioSource levelClearSound;
	public AudioSource levelFailSound;
	public AudioSource finalScoreSound;
	public AudioSource levelAdvanceSound;
	public AudioSource bounceSound;
	public AudioSource clockTickSound;
	public AudioSource warningBellSound;
	public AudioSource landButtonActiveSound;
	public AudioSource[] normalStuntSounds;
	public AudioSource[] flipStuntSounds;

	public void PlaySpringBoardSound() {
		// Play restarts a source that is already playing, so quick repeated calls cut off the
		// previous playback.
		springBoardSound.Play();
	}

	public void PlaySaddleSound() {
		saddleSound.Play();
	}

	public void PlayNormalStuntSound() {
		// Only the first source in each stunt array is played; these methods use no other entries.
		normalStuntSounds[0].Play();
	}

	public void PlayFlipStuntSound() {
		flipStuntSounds[0].Play();
	}

	public void PlayLandingSound() {
		landingSound.Play();
	}

	public void PlayLevelAdvanceSound() {
		levelAdvanceSound.Play();
	}

	public void PlayFinalScoreSound() {
		finalScoreSound.Play();
	}

	public void PlayStarSound() {
		starSound.Play();
	}

	public void PlayBounceSound() {
		bounceSound.Play();
	}

	public void PlayCollisionSound() {
		collisionSound.Play();
	}

	public void PlayLevelClearSound() {
		levelClearSound.Play();
	}

	public void PlayLevelFailSound() {
		levelFailSound.Play();
	}

	public void PlayHighScoreSound() {
	}
}
