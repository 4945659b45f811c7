using UnityEngine;

/// <summary>
/// Small helpers the scene builders share: an object under a parent, and the controls, texts,
/// sprites, panels and sounds the scripts look up. Art is a blank placeholder.
/// </summary>
public static class Build
{
	/// <summary>The layer of the in-game GUI, which only the GUI camera shows.</summary>
	public const int GuiLayer = 8;

	/// <summary>An object at the local point, on its parent's layer.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent.transform; go.layer = parent.layer; }
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static BoxCollider Box(GameObject go, float width = 1, float height = 1)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1);
		return box;
	}

	/// <summary>A button whose tap calls the method on the target script.</summary>
	public static T Control<T>(string name, GameObject parent, float x, float y, MonoBehaviour target, string method) where T : TappableControl
	{
		GameObject go = Obj(name, parent, x, y);
		Box(go);
		go.AddComponent<MeshRenderer>();
		T control = go.AddComponent<T>();
		control.scriptWithMethodToInvoke = target;
		control.methodToInvoke = method;
		return control;
	}

	public static UIButton Button(string name, GameObject parent, float x, float y, MonoBehaviour target, string method)
	{
		return Control<UIButton>(name, parent, x, y, target, method);
	}

	public static TextMesh Text(string name, GameObject parent, float x = 0, float y = 0, string text = "")
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		TextMesh mesh = go.AddComponent<TextMesh>();
		mesh.text = text;
		return mesh;
	}

	/// <summary>A sprite with the named animations, each a few frames at ten frames a second.</summary>
	public static PackedSprite Sprite(string name, GameObject parent, float x, float y, params string[] animations)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		PackedSprite sprite = go.AddComponent<PackedSprite>();
		foreach (string animation in animations) { sprite.AddAnim(animation, 5, 10); }
		return sprite;
	}

	public static UIPanel Panel(string name, GameObject parent, float x, float y, bool shown)
	{
		GameObject go = Obj(name, parent, x, y);
		go.AddComponent<MeshRenderer>();
		UIPanel panel = go.AddComponent<UIPanel>();
		panel.IsShown = shown;
		return panel;
	}

	public static AudioSource Sound(string name, GameObject parent)
	{
		AudioSource source = Obj(name, parent).AddComponent<AudioSource>();
		source.clip = new AudioClip { name = name };
		return source;
	}
}
