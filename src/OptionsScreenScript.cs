using UnityEngine;

/// <summary>
/// Start is empty, so this component adds no startup behaviour.
/// </summary>
public class OptionsScreenScript : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
}
