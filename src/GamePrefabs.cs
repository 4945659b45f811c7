/*
 * Exposes three GameObject references as public fields, which Unity serializes and shows in the
 * inspector.
 */
using UnityEngine;

public class GamePrefabs : MonoBehaviour { 
	
	public GameObject oneShotSparkParticle;
	public GameObject oneShotSparkParticleGUI;
	public GameObject GUISparkParticle;
}
