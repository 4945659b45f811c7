/*
 * Moves the object each frame around its start position by SmoothRandom's vector, scaled per axis
 * by range.
 */
using UnityEngine;

public class SmoothRandomPosition : MonoBehaviour
{
	public float speed = 1;
	public Vector3 range = new Vector3(0.2f, 0.5f, 0);
	private Vector3 position;

	void Start()
	{
		position = transform.position;
	}

	void Update()
	{
		transform.position = position +
			Vector3.Scale(SmoothRandom.GetVector3(speed), range);
	}
}
