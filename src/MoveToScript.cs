/*
 * Loops a tween on a hidden object: each cycle snaps it back to its start and moves it by
 * movementVector over movementDuration.
 */
using UnityEngine;
using System.Collections;

public class MoveToScript : MonoBehaviour 
{
		
	public iTween.EaseType easeType;
	public Vector3 movementVector;
	public float movementDuration;
	
	private Vector3 initialPos;
	private Vector3 finalPos;
	void Start () 
	{
		initialPos = transform.position;
		finalPos = transform.position + movementVector;
		
		// The 0.05 s pad lets each tween end before the next cycle resets the position.
		InvokeRepeating ("Move", 0.0f, movementDuration + 0.05f);
		GetComponent<Renderer>().enabled = false;
	}
	
	void Move()
	{
		transform.position = initialPos;
		
		Hashtable moveTo = new Hashtable();
		moveTo.Add ("position", finalPos);
		moveTo.Add ("time",movementDuration);
		moveTo.Add ("easetype", easeType.ToString());
		
		
		iTween.MoveTo(gameObject,moveTo);
		
	}	
	
}
