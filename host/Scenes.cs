using UnityEngine;

/// <summary>
/// Builds each scene in code, as the scene files did: the scripts on their objects, their inspector
/// fields wired, the objects they find by name, and the prefab templates they instantiate. Art,
/// panels, texts and sounds are blank placeholders.
/// </summary>
public static partial class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("Intro", BuildIntro);
		Engine.RegisterScene("Main", BuildMain);
		Engine.RegisterScene("GamePlay", BuildGamePlay);
	}

	/// <summary>The camera tagged "MainCamera".</summary>
	public static Camera MainCamera()
	{
		Camera cam = Blank.Add<Camera>("Main Camera");
		cam.tag = "MainCamera";
		return cam;
	}

	public static SoundManager Sound()
	{
		SoundManager sm = Blank.Add<SoundManager>("SoundManager");
		sm.mainSoundEffect = new AudioClip[1];
		sm.gameSoundEffect = new AudioClip[21];
		return Blank.Fill(sm);
	}

	/// <summary>The Korean (text_kor) or English (text_eng) strings.</summary>
	public static TextManager Text(string name, string file)
	{
		TextManager tm = Blank.Add<TextManager>(name);
		Data.LoadText(tm, file);
		return tm;
	}

	/// <summary>The loading screen template: three bobbing chicks and a tip.</summary>
	public static GameObject Loading(TextManager kor, TextManager eng)
	{
		GameObject loading = Blank.Prefab("Loading");
		LoadingControl lc = loading.AddComponent<LoadingControl>();
		lc.piyo = new GameObject[3];
		Blank.Fill(lc);
		lc.textManager = kor;
		lc.textManagerEng = eng;
		return loading;
	}

	/// <summary>An effect template that removes itself once played.</summary>
	static GameObject Effect(string name)
	{
		GameObject fx = Blank.Prefab(name);
		fx.AddComponent<ParticleSystem>();
		fx.AddComponent<ParticleSystemRemove>();
		return fx;
	}

	static void BuildIntro()
	{
		MainCamera();
		TextManager kor = Text("TextManager", "text_kor.json"), eng = Text("TextManager_Eng", "text_eng.json");
		IntroControl ic = Blank.Add<IntroControl>("IntroControl");
		ic.soundManager = Sound();
		ic.loading = Loading(kor, eng);
		Blank.Fill(ic);
		ic.logo.transform.localScale = Vector3.zero;
		ic.logo.SetActive(false);
		ic.introEffect.SetActive(false);
	}
}
