using System.Collections;

using UnityEngine;

/// <summary>
/// Wraps a routine so it can be started on any MonoBehaviour (TTCommon.StartSGFCoroutine starts it
/// on the persistent global object) and kept as a handle. Run steps the wrapped routine and hands
/// every yielded value on unchanged, so waits and nested routines behave as they would if the
/// routine were started directly.
/// </summary>
public class SGFCoroutine
{
	private IEnumerator routine;

	/// <summary>
	/// The engine's handle, set by whoever starts Run; it can be yielded to wait for the end.
	/// </summary>
	public Coroutine Coroutine { get; set; }

	public SGFCoroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	public IEnumerator Run()
	{
		while(routine.MoveNext())
		{
			yield return routine.Current;
		}
	}
}

/// <summary>
/// A routine with a result: the first value of type T it yields becomes Value and ends it. Every
/// other yielded value is handed on to the engine as in SGFCoroutine.
/// </summary>
public class SGFCoroutine<T>
{
	private IEnumerator routine;

	public Coroutine Coroutine { get; set; }

	/// <summary>
	/// Stays at its default until the routine yields a T.
	/// </summary>
	public T Value { get; private set; }

	public SGFCoroutine(IEnumerator routine)
	{
		this.routine = routine;
	}

	public IEnumerator Run()
	{
		while(routine.MoveNext())
		{
			object current = routine.Current;
			if(current is T)
			{
				Value = (T)current;
				yield break;
			}
			yield return current;
		}
	}
}
