/*
 * Empty component with an explicit parameterless constructor and no behaviour.
 */
using UnityEngine;

public class InGameIPadSettings : MonoBehaviour {

    public InGameIPadSettings() { }
	
}
