/*
 * Turns raw touches into button and drag events, but only while no interstitial is showing. Each
 * frame, every touch is raycast from the attached camera. A press or release that hits the object
 * named "Landing Button" goes to that object's LandButtonScript. A moved touch sends OnMouseDrag
 * to whatever object it hits.
 */
using UnityEngine;
using SelterexGames.Framework.Common;

public class GUICameraScript : SGFBehaviour {

	private Camera myCamera;
	
	protected override void OnStart()
	{
		myCamera = GetComponent<Camera>();
	}
	
	protected override void OnUpdate()
	{

		if(!TTCommon.Instance.IsInterstitialShown)
		{
			foreach(Touch touch in Input.touches)
			{
				// Construct a ray from the current touch coordinates
				Ray ray = myCamera.ScreenPointToRay(touch.position);
				RaycastHit hit;
				
				if(touch.phase == TouchPhase.Began)
				{
					if (Physics.Raycast(ray, out hit))
					{
						if(hit.transform.gameObject.name == "Landing Button")
						{
							hit.transform.gameObject.GetComponent<LandButtonScript>().OnMouseDown(touch);
						}
					}
				}
				if(touch.phase == TouchPhase.Moved)
				{
					if (Physics.Raycast(ray, out hit))
					{
						hit.transform.gameObject.SendMessage("OnMouseDrag");
					}
				}
				
				if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
				{
					if (Physics.Raycast(ray, out hit))
					{
						if(hit.transform.gameObject.name == "Landing Button")
						{
							hit.transform.gameObject.GetComponent<LandButtonScript>().OnMouseUp(touch);
						}
					}
				}
			}
		}
	}
}
