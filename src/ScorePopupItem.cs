using UnityEngine;

/// <summary>
/// The points popup GameUIController.ShowScorePopup puts above the athlete after a stunt. It is
/// parented to the athlete, so it rises in local space and follows the run; it removes itself once
/// it has risen for lifeTime seconds.
/// </summary>
public class ScorePopupItem : MonoBehaviour
{
	public float riseSpeed = 1.5f;
	public float lifeTime = 1.0f;

	private bool isRising;

	/// <summary>
	/// Called right after the popup is created. Rising runs on scaled time, so a tutorial freeze
	/// holds the popup in place until play resumes.
	/// </summary>
	public void BringItForward(int points){
		gameObject.GetComponentInChildren<TextMesh>().text = "+" + points;
		iTween.PunchScale(gameObject, new Vector3(0.2f, 0.2f, 0.2f), 0.5f);
		isRising = true;
		Invoke("RemoveItem", lifeTime);
	}

	void Update(){
		if(!isRising){
			return;
		}
		transform.localPosition += new Vector3(0, riseSpeed * Time.deltaTime, 0);
	}

	void RemoveItem(){
		Destroy(gameObject);
	}
}
