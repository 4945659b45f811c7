using System.Collections;

using UnityEngine;

/// <summary>
/// Counts a TextMesh up (or down) from one number to another, ticking a sound as the shown number
/// changes. The count runs as a coroutine on a copy of this component kept on the text's own
/// object, so it stops with that object.
/// </summary>
public class ScrollTextScript : MonoBehaviour
{
	/// <summary>
	/// Shows from after delay seconds and reaches to after a further duration, always ending on
	/// exactly to. A new scroll on the same text replaces one still running. tick may be null.
	/// </summary>
	public static void Scroll(TextMesh text, int from, int to, float duration, float delay, AudioSource tick){
		ScrollTextScript scroller = text.gameObject.GetComponent<ScrollTextScript>();
		if(scroller == null){
			scroller = text.gameObject.AddComponent<ScrollTextScript>();
		}
		scroller.StopAllCoroutines();
		scroller.StartCoroutine(scroller.ScrollText(text, from, to, duration, delay, tick));
	}

	/// <summary>
	/// Waits and counts on scaled time, so a paused game holds the count.
	/// </summary>
	private IEnumerator ScrollText(TextMesh text, int from, int to, float duration, float delay, AudioSource tick){
		if(delay > 0){
			yield return new WaitForSeconds(delay);
		}

		int shown = from;
		text.text = shown.ToString();

		float timePassed = 0;
		while(timePassed < duration){
			yield return null;
			timePassed += Time.deltaTime;

			int next = from + (int)((to - from) * Mathf.Min(1.0f, timePassed / duration));
			if(next != shown){
				shown = next;
				text.text = shown.ToString();
				if(tick != null){
					tick.Play();
				}
			}
		}

		// A zero duration, or rounding on the last step, still ends on the exact target.
		if(shown != to){
			text.text = to.ToString();
			if(tick != null){
				tick.Play();
			}
		}
	}
}
