/*
 * Each time this object's collider is clicked and released, sends MoreGames to the object tagged
 * GlobalObject, provided Start found one.
 */
using UnityEngine;

public class EasyButtonMoreGames : MonoBehaviour {
	
	private GameObject target;
	private string methodName;
	
	private string param;
	
	
	// Use this for initialization
	void Start () {
		target = GameObject.FindWithTag("GlobalObject");
		methodName = "MoreGames";
	}

	
	void OnMouseUpAsButton()
	{
		if(target != null && !string.IsNullOrEmpty(methodName))
		{
			target.SendMessage(methodName,SendMessageOptions.DontRequireReceiver);
		}
	}
}
