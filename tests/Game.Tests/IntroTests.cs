/*
 * Runs the game from its Intro scene under a Korean and then an English locale. For each, it
 * checks that no loading screen exists after three seconds, that the one which appears shows a tip
 * from the text set picked by the Korean pref, and that Main follows half a second later.
 */
using System;
using UnityEngine;
using Xunit;

public class IntroTests
{
	[Fact]
	public void IntroSetsTheLanguageAndLoadsTheMenuThroughTheLoadingScreen()
	{
		// LANG is saved so the finally block can put it back even when an assertion fails.
		string lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			foreach (string locale in new[] { "ko_KR.UTF-8", "en_US.UTF-8" })
			{
				Play.Reset();
				// LC_ALL is cleared so LANG alone decides the locale the game reads.
				Environment.SetEnvironmentVariable("LC_ALL", null);
				Environment.SetEnvironmentVariable("LANG", locale);
				Program.Start();
				Engine.Run(3f);
				Assert.Empty(UnityEngine.Object.FindObjectsOfType<LoadingControl>());
				while (UnityEngine.Object.FindObjectsOfType<LoadingControl>().Length == 0) Engine.Step();
				LoadingControl loading = UnityEngine.Object.FindObjectsOfType<LoadingControl>()[0];
				Engine.Step();
				// The loading screen and its tip show while Main loads.
				Assert.Contains(loading.tipTxt.text, (PlayerPrefs.GetInt("Korean") == 1 ? loading.textManagerEng : loading.textManager).tipText);
				Assert.StartsWith("scene Intro\n", Program.Screen());
				Assert.Contains("text tipTxt: " + loading.tipTxt.text + "\n", Program.Screen());
				Assert.Equal(locale.StartsWith("ko") ? 0 : 1, PlayerPrefs.GetInt("Korean"));
				Engine.Run(0.5f);
				Assert.Equal("Main", Engine.SceneName);
				Play.Clean();
			}
		}
		finally { Environment.SetEnvironmentVariable("LANG", lang); }
	}
}
