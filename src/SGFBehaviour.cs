using UnityEngine;

namespace SelterexGames.Framework.Common
{
	/// <summary>
	/// Base for the game's framework behaviours. The engine's Awake, Start and Update are declared
	/// here and hand on to OnAwake, OnStart and OnUpdate, so a subclass overrides those instead of
	/// declaring the engine methods itself. The base versions do nothing, so calling base is
	/// optional.
	/// </summary>
	public class SGFBehaviour : MonoBehaviour
	{
		protected void Awake()
		{
			OnAwake();
		}

		protected void Start()
		{
			OnStart();
		}

		protected void Update()
		{
			OnUpdate();
		}

		protected virtual void OnAwake()
		{
		}

		protected virtual void OnStart()
		{
		}

		protected virtual void OnUpdate()
		{
		}
	}
}
