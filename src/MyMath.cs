/*
 * Scrolls the material's texture vertically, by elapsed seconds times scrollSpeed.
 */
using UnityEngine;

public class MyMath : MonoBehaviour {
	
	PackedSprite sp;
	public float scrollSpeed = 0.1f;
	void Update() { 
		float offset = Time.time * scrollSpeed;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(0, offset); 
	}
}
