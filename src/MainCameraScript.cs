/*
 * Shakes this object vertically by up to 0.5 units for 0.2 seconds.
 */
using SelterexGames.Framework.Common;
using UnityEngine;

public class MainCameraScript : SGFBehaviour 
{
	public void ShakeCamera()
	{
		iTween.ShakePosition (gameObject, new Vector3 (0f, 0.5f, 0f), 0.2f);
	}
}
