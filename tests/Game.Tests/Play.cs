using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test from a clean engine, with the host's own scene builders and data.</summary>
public static class Play
{
	static Play() { Debug.output = TextWriter.Null; }

	/// <summary>A fresh engine and empty saved prefs, with the prefs given as "key", value pairs set.</summary>
	public static void Reset(params object[] prefs)
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Facebook.FB.scoresFile = null;
		Facebook.FB.signedIn = false;
		Random.seed = 7;
		for (int i = 0; i < prefs.Length; i += 2)
		{
			if (prefs[i + 1] is float) PlayerPrefs.SetFloat((string)prefs[i], (float)prefs[i + 1]);
			else PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
		}
		Scenes.Register();
	}

	/// <summary>Loads a scene as the host does and runs its first frames.</summary>
	public static void Scene(string name)
	{
		Engine.LoadScene(name);
		Engine.Step();
	}

	/// <summary>Runs input lines as the host does.</summary>
	public static string Do(params string[] lines) { return string.Concat(lines.Select(Program.Command)); }

	public static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	public static int Int(string key) { return PlayerPrefs.GetInt(key); }

	/// <summary>No script threw.</summary>
	public static void Clean() { Assert.Empty(Engine.Exceptions); }
}
