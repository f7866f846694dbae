using System;
using System.IO;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>Loads the inspector values the scenes held, from the JSON files in data/.</summary>
public static class Data
{
	/// <summary>The data folder; relative file names below are read from here.</summary>
	public static string Dir = Path.Combine(AppContext.BaseDirectory, "data");

	static JsonElement Read(string file)
	{
		using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(Path.Combine(Dir, file))))
			return doc.RootElement.Clone();
	}

	/// <summary>Sets each string[] field of tm that has a key in file (e.g. "text_kor.json").</summary>
	public static void LoadText(TextManager tm, string file)
	{
		JsonElement root = Read(file);
		foreach (FieldInfo field in typeof(TextManager).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			JsonElement value;
			if (field.FieldType == typeof(string[]) && root.TryGetProperty(field.Name, out value))
			{
				field.SetValue(tm, value.Deserialize<string[]>());
			}
		}
	}

	/// <summary>Replaces both skill tables with the rows of levels.json, one row per kind.</summary>
	public static void LoadLevels(CharacterLevelManager lm)
	{
		JsonElement root = Read("levels.json");
		lm.characterSkill.Clear();
		foreach (JsonElement row in root.GetProperty("characterSkill").EnumerateArray())
		{
			CharacterLevelManager.CharacterSkill skill = new CharacterLevelManager.CharacterSkill();
			skill.characterSkillAmount = row.Deserialize<float[]>();
			lm.characterSkill.Add(skill);
		}
		lm.piyoSkill.Clear();
		foreach (JsonElement row in root.GetProperty("piyoSkill").EnumerateArray())
		{
			CharacterLevelManager.PiyoSkill skill = new CharacterLevelManager.PiyoSkill();
			skill.piyoSkillAmount = row.Deserialize<float[]>();
			lm.piyoSkill.Add(skill);
		}
	}

	/// <summary>
	/// Replaces the character list with the entries of characters.json. Each gets 106 styles,
	/// indexed by style number 0..105, named from the file ("" where it has none), each with a
	/// fresh model from blankModel.
	/// </summary>
	public static void LoadCharacters(CharacterManager cm, Func<GameObject> blankModel)
	{
		cm.character.Clear();
		foreach (JsonElement entry in Read("characters.json").EnumerateArray())
		{
			CharacterManager.CharacterKind kind = new CharacterManager.CharacterKind();
			kind.characterName = entry.GetProperty("characterName").GetString();
			JsonElement styles = entry.GetProperty("styles");
			for (int i = 0; i < 106; i++)
			{
				JsonElement name;
				CharacterManager.CharacterStyle style = new CharacterManager.CharacterStyle();
				style.styleName = styles.TryGetProperty(i.ToString(), out name) ? name.GetString() : "";
				style.styleCharacter = blankModel();
				kind.style.Add(style);
			}
			cm.character.Add(kind);
		}
	}
}
