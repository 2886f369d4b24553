using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each case starts with no objects left, empty PlayerPrefs and the output captured; the game is
// driven through the player's own commands and scenes.
public abstract class GameTest
{
	readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		Application.Quit();
		PlayerPrefs.DeleteAll();
		Console.SetOut(output);
	}

	protected string Printed { get { return output.ToString(); } }

	protected static GameState State { get { return EventManager.Instance.gamestate; } }

	protected static string Do(params string[] commands)
	{
		string status = null;
		foreach (string command in commands)
			status = Player.Do(command);
		return status;
	}

	protected static void Launch(eEXTERNAL_Build_Type build = eEXTERNAL_Build_Type.Premium)
	{
		Player.Launch(build);
		Do(build == eEXTERNAL_Build_Type.Premium ? "wait 1.1" : "wait 3.1");
	}

	// Launches, plays level 1 from the menu and goes on to the level asked for.
	protected static void PlayLevel(int level)
	{
		Launch();
		Do("click btnPlay");
		if (level > 1)
		{
			GameManager.Instance.gotoLevel(level);
			Engine.Frame();
		}
	}

	protected static string WinLevel1()
	{
		Launch();
		return Do("click btnPlay", "tap", "wait 1", "tap", "wait 1", "tap", "wait 1");
	}

	// The second blade lands too near the first.
	protected static string FailLevel1(eEXTERNAL_Build_Type build = eEXTERNAL_Build_Type.Premium)
	{
		Launch(build);
		return Do("click btnPlay", "tap", "wait 0.2", "tap", "wait 0.3");
	}

	protected static GlobeHandler Disc { get { return GameObject.Find("DISK").GetComponent<GlobeHandler>(); } }
}
