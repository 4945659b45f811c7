// Stand-in for the iTween tweening library, written from the game's calls, not from the library's
// source. A tween is an iTween component on the target that moves, turns or scales its transform
// on scaled time in Update (always linear; the ease type is accepted and ignored), then sends its
// oncomplete message and removes itself. Punch and shake add a fading offset and end where they
// started. A new tween of the same kind on the same object replaces the running one.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		linear,
		bounce
	}

	public static class Defaults
	{
		public static EaseType easeType = EaseType.linear;

		static Defaults()
		{
			Engine.OnReset += () => easeType = EaseType.linear;
		}
	}

	enum Kind
	{
		Move,
		Rotate,
		Scale,
		PunchScale,
		ShakePosition
	}

	Kind kind;
	Vector3 from;
	Vector3 to;
	Vector3 offset;
	float duration;
	float elapsed;
	string onComplete;
	GameObject onCompleteTarget;
	bool done;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		Launch(target, Kind.Move, target.transform.position, position, time, null);
	}

	// Keys read: position, time, easetype (ignored), oncomplete, oncompletetarget.
	public static void MoveTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Move, target.transform.position, (Vector3)args["position"], TimeOf(args), args);
	}

	// Keys read: rotation (euler angles), time, easetype (ignored), oncomplete, oncompletetarget.
	// Each angle turns the short way round to its target.
	public static void RotateTo(GameObject target, Hashtable args)
	{
		Vector3 start = target.transform.eulerAngles;
		Vector3 end = (Vector3)args["rotation"];
		end = new Vector3(start.x + DeltaAngle(start.x, end.x), start.y + DeltaAngle(start.y, end.y), start.z + DeltaAngle(start.z, end.z));
		Launch(target, Kind.Rotate, start, end, TimeOf(args), args);
	}

	public static void ScaleTo(GameObject target, Vector3 scale, float time)
	{
		Launch(target, Kind.Scale, target.transform.localScale, scale, time, null);
	}

	// Jumps to the given scale, then goes back to the scale it had.
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		Vector3 original = target.transform.localScale;
		target.transform.localScale = scale;
		Launch(target, Kind.Scale, scale, original, time, null);
	}

	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.PunchScale, Vector3.zero, amount, time, null);
	}

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.ShakePosition, Vector3.zero, amount, time, null);
	}

	// Removes the tweens on the object; a punch or shake takes its offset back.
	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>())
		{
			tween.Cancel();
		}
	}

	static void Launch(GameObject target, Kind kind, Vector3 from, Vector3 to, float time, Hashtable args)
	{
		foreach (iTween running in target.GetComponents<iTween>())
		{
			if (running.kind == kind)
			{
				running.Cancel();
			}
		}

		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.from = from;
		tween.to = to;
		tween.duration = time;
		if (args != null)
		{
			tween.onComplete = args["oncomplete"] as string;
			tween.onCompleteTarget = args["oncompletetarget"] as GameObject;
		}
	}

	static float TimeOf(Hashtable args)
	{
		return args.Contains("time") ? Convert.ToSingle(args["time"]) : 1f;
	}

	// Signed difference from one angle to another, in -180..180.
	static float DeltaAngle(float current, float target)
	{
		float delta = Mathf.Repeat(target - current, 360f);
		return delta > 180f ? delta - 360f : delta;
	}

	void Update()
	{
		if (done)
		{
			return;
		}
		elapsed += Time.deltaTime;
		float t = duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1f;
		Apply(t);
		if (t >= 1f)
		{
			Complete();
		}
	}

	void Apply(float t)
	{
		switch (kind)
		{
		case Kind.Move:
			transform.position = Vector3.Lerp(from, to, t);
			break;
		case Kind.Rotate:
			transform.eulerAngles = Vector3.Lerp(from, to, t);
			break;
		case Kind.Scale:
			transform.localScale = Vector3.Lerp(from, to, t);
			break;
		case Kind.PunchScale:
			// Three swings that fade out, back to nothing at the end.
			float swing = (float)Math.Sin(2 * Math.PI * 3 * t) * (1 - t);
			SetOffset(to * swing);
			break;
		case Kind.ShakePosition:
			// A fixed jitter pattern (no random numbers), fading out to nothing at the end.
			float fade = 1 - t;
			Vector3 jitter = new Vector3(
				(float)Math.Sin(2 * Math.PI * 9 * t),
				(float)Math.Sin(2 * Math.PI * 11 * t + 1),
				(float)Math.Sin(2 * Math.PI * 13 * t + 2));
			SetOffset(Vector3.Scale(to, jitter) * fade);
			break;
		}
	}

	// Moves the punch or shake offset by its change only, so other movers are not overridden.
	void SetOffset(Vector3 value)
	{
		if (kind == Kind.PunchScale)
		{
			transform.localScale = transform.localScale + (value - offset);
		}
		else
		{
			transform.position = transform.position + (value - offset);
		}
		offset = value;
	}

	void Complete()
	{
		SetOffsetToZero();
		done = true;
		Destroy(this);
		if (string.IsNullOrEmpty(onComplete))
		{
			return;
		}
		GameObject receiver = onCompleteTarget != null ? onCompleteTarget : gameObject;
		if (receiver != null)
		{
			receiver.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Cancel()
	{
		if (done)
		{
			return;
		}
		SetOffsetToZero();
		done = true;
		Destroy(this);
	}

	void SetOffsetToZero()
	{
		if (kind == Kind.PunchScale || kind == Kind.ShakePosition)
		{
			SetOffset(Vector3.zero);
		}
	}
}
