/*
 * Plays the player's stunt poses on the shared sprite taken from LevelManager.playerImage, then
 * returns it to the free-fall pose when each pose ends. Plain stunts only swap animations. Flip
 * stunts also spin the sprite a full turn about z with iTween, in two 180-degree legs. The first
 * leg's oncomplete callback on this object starts the second. PlayerScript calls these Play
 * methods only after its own checks and scoring.
 */
using UnityEngine;
using System.Collections;

public class StuntScript : MonoBehaviour
{
	public iTween.EaseType tuckRotationEaseType;
	public float tuckRotationTime = 0.5f;
	
	private PackedSprite playerImage;
	
	void Start()
	{
		// Read in Start, so LevelManager.playerImage must already be set by then.
		playerImage = LevelManager.playerImage;
	}
	
	/// <summary>
	/// The named animation's length, used as the delay before the free-fall pose.
	/// </summary>
	private float GetAnimationDuration(string animName)
	{
		return playerImage.GetAnim(animName).GetDuration();
	}
	
	public void PlayTrampolineJumpAnimation()
	{
		playerImage.PlayAnim("Jump Trampoline");
	}
	
	public void PlayFreeFallAnimation()
	{
		// Skipped once play stops, so a delayed call leaves any later animation in place.
		if(Game.gameState == Game.GameState.Playing)
		{
			playerImage.PlayAnim("Free Fall");
		}
	}
	
	public void PlayRotateAnimation()
	{
		playerImage.PlayAnim("Rotate");
		// Cancelling first restarts the free-fall timer, so a pose started earlier cannot cut the
		// new one short.
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Rotate"));
	}
	
	public void PlayTuckAnimation()
	{	
		playerImage.PlayAnim("Tuck");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Tuck"));
	}
	
	public void PlayTuckFlipAnimation()
	{
		// Resetting to zero means the two legs end at 180 and then 360 degrees from a known start.
		playerImage.transform.localEulerAngles = new Vector3(0,0,0);
		
		playerImage.PlayAnim("Tuck");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Tuck"));
		
		Hashtable hash= new Hashtable();
		hash.Add("rotation", new Vector3(0,0,180));
		hash.Add("z", 1f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		// When the first leg ends, iTween calls HalfRotatedTuck on this object, not on the sprite.
		hash.Add("oncomplete","HalfRotatedTuck");
		hash.Add("oncompletetarget",gameObject);
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	private void HalfRotatedTuck()
	{
		Hashtable hash= new Hashtable();
		// The second leg finishes the turn; each flip splits its full turn into two 180-degree
		// legs.
		hash.Add("rotation", new Vector3(0,0,360));
		hash.Add("z", 1f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	public void PlayTwistAnimation()
	{	
		playerImage.PlayAnim("Twist");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Twist"));
	}
	
	public void PlayTwistFlipAnimation()
	{
		playerImage.transform.localEulerAngles = new Vector3(0,0,0);
		
		playerImage.PlayAnim("Twist");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Twist"));
		
		Hashtable hash= new Hashtable();
		hash.Add("rotation", new Vector3(0,0,180));
		// The twist flip passes 0.7 for z in both legs, where the other flips pass 1.
		hash.Add("z", 0.7f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		hash.Add("oncomplete","HalfRotatedTwist");
		hash.Add("oncompletetarget",gameObject);
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	private void HalfRotatedTwist()
	{
		Hashtable hash= new Hashtable();
		// Same second leg as the tuck flip, keeping the twist flip's 0.7 z value.
		hash.Add("rotation", new Vector3(0,0,360));
		hash.Add("z", 0.7f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	public void PlayStretchAnimation()
	{	
		playerImage.PlayAnim("Stretch");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Stretch"));
	}
	
	public void PlayStretchFlipAnimation()
	{
		playerImage.transform.localEulerAngles = new Vector3(0,0,0);
		
		playerImage.PlayAnim("Stretch");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Stretch"));
		
		Hashtable hash= new Hashtable();
		hash.Add("rotation", new Vector3(0,0,180));
		hash.Add("z", 1f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		// Chains to HalfRotatedStretch, following the same two-leg pattern as the tuck flip.
		hash.Add("oncomplete","HalfRotatedStretch");
		hash.Add("oncompletetarget",gameObject);
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	private void HalfRotatedStretch()
	{
		Hashtable hash= new Hashtable();
		hash.Add("rotation", new Vector3(0,0,360));
		hash.Add("z", 1f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	public void PlayWideLegAnimation()
	{	
		playerImage.PlayAnim("Wide Leg");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Wide Leg"));
	}
	
	public void PlayWideLegFlipAnimation()
	{	
		playerImage.transform.localEulerAngles = new Vector3(0,0,0);
		
		playerImage.PlayAnim("Wide Leg");
		CancelInvoke("PlayFreeFallAnimation");
		Invoke("PlayFreeFallAnimation", GetAnimationDuration("Wide Leg"));
		
		Hashtable hash= new Hashtable();
		hash.Add("rotation", new Vector3(0,0,180));
		hash.Add("z", 1f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		// Chains to HalfRotatedWideLeg, which finishes the turn at 360 like the other flips.
		hash.Add("oncomplete","HalfRotatedWideLeg");
		hash.Add("oncompletetarget",gameObject);
		iTween.RotateTo(playerImage.gameObject, hash);
	}
	
	private void HalfRotatedWideLeg()
	{
		Hashtable hash= new Hashtable();
		hash.Add("rotation", new Vector3(0,0,360));
		hash.Add("z", 1f);
		hash.Add("time", tuckRotationTime);
		hash.Add("easetype",tuckRotationEaseType.ToString());
		iTween.RotateTo(playerImage.gameObject, hash);
	}
}
