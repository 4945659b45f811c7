// Stand-in for the EZ GUI control library (buttons, toggles, slider, panels, scroll list, packed
// sprites), written from the game's calls, not from the library's source. Nothing is drawn: the
// controls keep the state the game sets, the host taps them with Tap(), and packed sprites play
// named animations on scaled time (Time.deltaTime in Update).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIManager : MonoBehaviour
{
	public enum POINTER_TYPE
	{
		MOUSE,
		TOUCHPAD
	}

	public bool blockInput;
	public POINTER_TYPE pointerType;

	// True while any UI manager in the scene blocks input.
	internal static bool InputBlocked()
	{
		foreach (UIManager manager in UnityEngine.Object.FindObjectsOfType(typeof(UIManager)))
		{
			if (manager != null && manager.blockInput)
			{
				return true;
			}
		}
		return false;
	}
}

public static class UIPanelManager
{
	public enum SHOW_MODE
	{
		SHOW,
		HIDE,
		FADE_IN,
		FADE_OUT,
		FADE_IN_FORWARD,
		SEMI
	}
}

public class UIPanel : MonoBehaviour
{
	// Shown or hidden after the last transition; the scene builder may set the starting state.
	public bool IsShown = true;

	public void StartTransition(UIPanelManager.SHOW_MODE mode)
	{
		IsShown = mode != UIPanelManager.SHOW_MODE.HIDE && mode != UIPanelManager.SHOW_MODE.FADE_OUT;
	}
}

// A named animation: its frames, frame rate and loop count, and where it is while playing.
public class SpriteAnim
{
	public string name;
	public int frameCount;
	public float framerate;
	// 0 plays once, n plays n more times, -1 loops until stopped.
	public int loopCycles;

	internal float position;
	internal bool reverse;

	public SpriteAnim(string name, int frameCount, float framerate)
	{
		this.name = name;
		this.frameCount = frameCount;
		this.framerate = framerate;
	}

	internal SpriteAnim Copy()
	{
		SpriteAnim copy = new SpriteAnim(name, frameCount, framerate);
		copy.loopCycles = loopCycles;
		return copy;
	}

	// Seconds for all its cycles at the current frame rate (one cycle when looping forever).
	public float GetDuration()
	{
		if (framerate <= 0 || frameCount <= 0)
		{
			return 0;
		}
		int cycles = loopCycles < 0 ? 1 : loopCycles + 1;
		return frameCount * cycles / framerate;
	}

	public int GetCurPosition()
	{
		if (frameCount <= 0)
		{
			return 0;
		}
		int frame = Math.Min((int)position, TotalFrames() - 1);
		frame %= frameCount;
		return reverse ? frameCount - 1 - frame : frame;
	}

	internal int TotalFrames()
	{
		return loopCycles < 0 ? int.MaxValue : frameCount * (loopCycles + 1);
	}
}

// What buttons, toggles and list items share: the enable flag, the method a tap invokes and the
// host's Tap().
public abstract class TappableControl : MonoBehaviour
{
	public bool controlIsEnabled = true;
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";

	// The host's tap. Returns false when the tap does not reach the control: it is inactive or not
	// enabled, its state refuses it, input is blocked, or its collider is off or of zero size.
	public bool Tap()
	{
		if (!gameObject.activeInHierarchy || !enabled || !controlIsEnabled || !AcceptsTap())
		{
			return false;
		}
		if (UIManager.InputBlocked())
		{
			return false;
		}
		BoxCollider box = GetComponent<BoxCollider>();
		if (box != null && (!box.enabled || box.size == Vector3.zero))
		{
			return false;
		}

		OnTapped();
		InvokeMethod();
		return true;
	}

	protected virtual bool AcceptsTap()
	{
		return true;
	}

	protected virtual void OnTapped()
	{
	}

	// Calls the parameterless method by name on the script, at any access level.
	void InvokeMethod()
	{
		if (scriptWithMethodToInvoke == null || string.IsNullOrEmpty(methodToInvoke))
		{
			return;
		}
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		for (Type type = scriptWithMethodToInvoke.GetType(); type != null; type = type.BaseType)
		{
			MethodInfo method = type.GetMethod(methodToInvoke, flags, null, Type.EmptyTypes, null);
			if (method != null)
			{
				method.Invoke(scriptWithMethodToInvoke, null);
				return;
			}
		}
	}
}

public class UIButton : TappableControl
{
	public enum CONTROL_STATE
	{
		NORMAL,
		OVER,
		ACTIVE,
		DISABLED
	}

	// One animation per control state.
	public SpriteAnim[] animations =
	{
		new SpriteAnim("Normal", 1, 0),
		new SpriteAnim("Over", 1, 0),
		new SpriteAnim("Active", 1, 0),
		new SpriteAnim("Disabled", 1, 0)
	};

	CONTROL_STATE state = CONTROL_STATE.NORMAL;

	void Awake()
	{
		animations = CopyAnims(animations);
	}

	public void SetControlState(CONTROL_STATE s)
	{
		state = s;
	}

	protected override bool AcceptsTap()
	{
		return state != CONTROL_STATE.DISABLED;
	}

	internal static SpriteAnim[] CopyAnims(SpriteAnim[] anims)
	{
		SpriteAnim[] copy = new SpriteAnim[anims.Length];
		for (int i = 0; i < anims.Length; i++)
		{
			copy[i] = anims[i].Copy();
		}
		return copy;
	}
}

// A two-state toggle (0 and 1); a tap moves to the other state before invoking.
public class UIStateToggleBtn : TappableControl
{
	const int StateCount = 2;

	int stateNum;

	public void SetState(int s)
	{
		stateNum = s;
	}

	protected override void OnTapped()
	{
		stateNum = (stateNum + 1) % StateCount;
	}
}

public class UISlider : MonoBehaviour
{
	float value;

	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01(value); }
	}
}

public interface IUIListObject
{
	GameObject gameObject { get; }
}

// A list entry; a tap plays its click sound, then invokes like a button.
public class UIListItem : TappableControl, IUIListObject
{
	public AudioSource soundOnClick;

	protected override void OnTapped()
	{
		if (soundOnClick != null)
		{
			soundOnClick.Play();
		}
	}
}

public class UIListButton : UIListItem
{
}

public class UIScrollList : MonoBehaviour
{
	readonly List<IUIListObject> items = new List<IUIListObject>();
	float scrollPosition;

	// 0 at the start of the list, 1 at its end.
	public float ScrollPosition
	{
		get { return scrollPosition; }
		set { scrollPosition = Mathf.Clamp01(value); }
	}

	// Copies the prefab into the list (as a child of the list, a unit below the one before) and
	// returns its list object.
	public IUIListObject CreateItem(GameObject prefab, string text)
	{
		GameObject copy = (GameObject)UnityEngine.Object.Instantiate(prefab);
		copy.transform.parent = transform;
		copy.transform.localPosition = new Vector3(0, -items.Count, 0);
		IUIListObject item = null;
		foreach (MonoBehaviour behaviour in copy.GetComponents<MonoBehaviour>())
		{
			if (behaviour is IUIListObject)
			{
				item = (IUIListObject)behaviour;
				break;
			}
		}
		if (item != null)
		{
			items.Add(item);
		}
		return item;
	}

	public void RemoveItem(int index, bool doDestroy)
	{
		if (index < 0 || index >= items.Count)
		{
			return;
		}
		IUIListObject item = items[index];
		items.RemoveAt(index);
		if (doDestroy && (MonoBehaviour)item != null)
		{
			UnityEngine.Object.Destroy(item.gameObject);
		}
	}
}

public class PackedSprite : MonoBehaviour
{
	public SpriteAnim[] animations = new SpriteAnim[0];

	int curAnimIndex = -1;
	bool playing;
	bool paused;

	public int CurAnimIndex
	{
		get { return curAnimIndex; }
	}

	void Awake()
	{
		// Each sprite gets its own copies, so sprites copied from one prefab play independently.
		animations = UIButton.CopyAnims(animations);
	}

	// For the host or scene builder: declares the next animation (its index is the count so far).
	public SpriteAnim AddAnim(string name, int frames, float framerate)
	{
		SpriteAnim anim = new SpriteAnim(name, frames, framerate);
		SpriteAnim[] grown = new SpriteAnim[animations.Length + 1];
		Array.Copy(animations, grown, animations.Length);
		grown[animations.Length] = anim;
		animations = grown;
		return anim;
	}

	public void PlayAnim(int index)
	{
		Play(index, 0, false);
	}

	public void PlayAnim(string name)
	{
		Play(IndexOf(name), 0, false);
	}

	public void PlayAnim(int index, int frame)
	{
		Play(index, frame, false);
	}

	public void PlayAnimInReverse(string name)
	{
		Play(IndexOf(name), 0, true);
	}

	// Stops and goes back to the first frame of the current animation.
	public void StopAnim()
	{
		playing = false;
		paused = false;
		SpriteAnim anim = GetCurAnim();
		if (anim != null)
		{
			anim.position = 0;
		}
	}

	public void PauseAnim()
	{
		paused = true;
	}

	public void UnpauseAnim()
	{
		paused = false;
	}

	// True from PlayAnim until the animation's duration has passed (also while paused), or until
	// it is stopped.
	public bool IsAnimating()
	{
		return playing;
	}

	public SpriteAnim GetAnim(string name)
	{
		int index = IndexOf(name);
		return index < 0 ? null : animations[index];
	}

	public SpriteAnim GetCurAnim()
	{
		return curAnimIndex >= 0 && curAnimIndex < animations.Length ? animations[curAnimIndex] : null;
	}

	// Back to the still image: no current animation.
	public void RevertToStatic()
	{
		StopAnim();
		curAnimIndex = -1;
	}

	void Update()
	{
		SpriteAnim anim = GetCurAnim();
		if (!playing || paused || anim == null || anim.framerate <= 0)
		{
			return;
		}
		anim.position += Time.deltaTime * anim.framerate;
		if (anim.position >= anim.TotalFrames())
		{
			anim.position = anim.TotalFrames();
			playing = false;
		}
	}

	// An unknown name or index leaves the sprite as it is.
	void Play(int index, int frame, bool reverse)
	{
		if (index < 0 || index >= animations.Length)
		{
			return;
		}
		curAnimIndex = index;
		SpriteAnim anim = animations[index];
		anim.reverse = reverse;
		anim.position = Math.Max(0, frame);
		paused = false;
		playing = anim.position < anim.TotalFrames();
	}

	int IndexOf(string name)
	{
		for (int i = 0; i < animations.Length; i++)
		{
			if (animations[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}
}
