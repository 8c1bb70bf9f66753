using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test boots the scene the start builds, with empty progress, and drives it with the host's
/// gestures; a test fails when any exception was logged.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		Boot.Start(seed: 1);
		Host.Run(1f);
	}

	public void Dispose() => Assert.Empty(Debug.exceptions);

	protected static GameObject Part(string name)
	{
		GameObject part = Host.Find(name);
		Assert.True(part != null, "no active part named " + name);
		return part;
	}

	protected static bool Tap(string name) => Host.Tap(Part(name));

	protected static bool Drag(string tool, string onto, int rubFrames = 0) => Host.Drag(Part(tool), Part(onto), rubFrames);

	protected static void Wait(float seconds) => Host.Run(seconds);

	protected static bool Heard(string what) => Host.Log.Contains(what);

	/// <summary>Opens a screen as the game would reach it, with the character chosen and at that level.</summary>
	protected static void Open(GameScene scene, int character, int level)
	{
		PlayerPrefs.SetInt("UnlockedLevelsCharacter" + (character + 1), level);
		GameManager.instance.characterSelected = character;
		NavigationManager.instance.ReplaceScene(scene);
		Wait(1f);
	}

	protected static int Level(int character) => PlayerPrefs.GetInt("UnlockedLevelsCharacter" + (character + 1));
}
