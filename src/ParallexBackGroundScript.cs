using UnityEngine;

public class ParallexBackGroundScript : MonoBehaviour {

	public UIScrollList scrollList;
	public float maxX = 0.0f;
	public float minX = 0.0f;

	private Transform myTransform;

	// Use this for initialization
	void Start () {
		myTransform = transform;
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Without a scroll list the background keeps its position.
		if(null == scrollList) {
			return;
		}

		// Places the background at maxX for ScrollPosition 0 and at minX for 1; e.g. max 2, min
		// -2, position 0.5 gives 0.
		float x = (maxX - minX) * scrollList.ScrollPosition - maxX;
		myTransform.localPosition = new Vector3(-x, myTransform.localPosition.y, myTransform.localPosition.z);
	}
}
