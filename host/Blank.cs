using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Blank placeholders for the art, panels, texts and sounds that the scenes held. Only engine and
/// plug-in fields are filled here; the game's own scripts and what the logic reads are wired by hand.
/// </summary>
public static class Blank
{
	/// <summary>A new scene object under parent (null for the root), at a local position.</summary>
	public static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A new object carrying one component.</summary>
	public static T Add<T>(string name, GameObject parent = null) where T : Component
	{
		return Obj(name, parent).AddComponent<T>();
	}

	/// <summary>A template kept out of the scene, for Instantiate.</summary>
	public static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		Engine.MakePrefab(go);
		return go;
	}

	/// <summary>A trigger collider of radius r on go.</summary>
	public static GameObject Trigger(GameObject go, float r = 20f)
	{
		Collider c = go.AddComponent<Collider>();
		c.isTrigger = true;
		c.radius = r;
		return go;
	}

	/// <summary>Fills c's unset engine and plug-in fields (and null array entries) with blanks under its object.</summary>
	public static T Fill<T>(T c) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Array a = f.GetValue(c) as Array;
			if (a != null && a.Rank == 1 && Stub(f.FieldType.GetElementType()))
			{
				for (int i = 0; i < a.Length; i++)
					if (a.GetValue(i) == null || a.GetValue(i).Equals(null)) a.SetValue(Make(f.FieldType.GetElementType(), f.Name + i, c.gameObject), i);
			}
			else if (Stub(f.FieldType) && (f.GetValue(c) == null || f.GetValue(c).Equals(null)))
				f.SetValue(c, Make(f.FieldType, f.Name, c.gameObject));
		}
		return c;
	}

	static bool Stub(Type t)
	{
		return t != null && t.Assembly == typeof(GameObject).Assembly && typeof(UnityEngine.Object).IsAssignableFrom(t);
	}

	static object Make(Type t, string name, GameObject owner)
	{
		if (t == typeof(Material)) return new Material((Shader)null) { name = name };
		if (t == typeof(Texture2D)) return new Texture2D(64, 64) { name = name };
		if (t == typeof(Shader)) return Shader.Find(name);
		if (t == typeof(AudioClip)) return new AudioClip { name = name };
		GameObject go = Obj(name, owner);
		if (t == typeof(GameObject)) return go;
		if (t == typeof(Transform)) return go.transform;
		return go.AddComponent(t);
	}
}
