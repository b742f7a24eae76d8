/*
 * Drives one scripted playthrough on the stepping host and prints what it sees at each stage. It
 * routes console output through Collapse, registers the scenes, loads LevelSelection and steps
 * once so its scripts start. It then presses the chosen level and steps through the asynchronous
 * load into level1. From there it waits for the briefing to start typing, presses Play, and waits
 * first for lvlStart.istimecomplete and then for timeScale to reach zero. Every wait is a
 * Host.Step loop on a condition, and Host.Run covers fixed spans at 0.02 s a frame.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

// The start: does Unity's part. It loads LevelSelection, presses the level button given on the command
// line (default 1), and steps frames through the loading, the briefing, Play and on to the level's end.
public static class Program
{
	public static void Main (string[] args)
	{
		Console.SetOut (new Collapse ());
		Scenes.Register ();
		Host.Load ("LevelSelection");
		Host.Step ();
		int level = args.Length > 0 ? int.Parse (args [0]) : 1;
		int unlocked = 0;
		// Counts from Button1 upward while each button is enabled, stopping at the first disabled
		// one or at 15; with buttons 1 to 3 enabled it ends at 3.
		while (unlocked < 15 && GameObject.Find ("Button" + (unlocked + 1)).GetComponent<Button> ().enabled)
			unlocked++;
		Console.WriteLine ("LevelSelection: LevelOpen " + PlayerPrefs.GetInt ("LevelOpen") + ", buttons unlocked: " + unlocked + "; pressing Button" + level);
		GameObject.Find ("LevelSelection").GetComponent<SelectionScene> ().OpenLevel (level);
		Image bar = GameObject.Find ("Bar").GetComponent<Image> ();
		// The first Step comes before the check; loadedLevel turns 1 on the fourth Step after
		// LoadLevelAsync, because the host adds 0.25 progress per Step.
		for (Host.Step (); Application.loadedLevel != 1; Host.Step ())
			Console.WriteLine ("Loading: bar " + bar.fillAmount * 100 + "%");
		Console.WriteLine ("level1 loaded, level " + LevelManager.Instance.currentLevel.levelNumber);
		Host.Run (0.2f);
		GameObject camera = GameObject.Find ("mainCamera2");
		Console.WriteLine ("Camera at " + camera.transform.position + "; mission dialog shown: " + (GameObject.Find ("MD") != null));
		Missions missions = GameObject.Find ("MD").GetComponent<Missions> ();
		while (!missions.isMissionTyping)
			Host.Step ();
		Console.WriteLine ("Mission: " + missions.missionTextMesh.text);
		Host.Run (2f);
		Console.WriteLine ("Mission label shown: " + (GameObject.Find ("label") != null) + "; pressing Play");
		GameObject.Find ("Level").GetComponent<lvlStart> ().Btn_Play ();
		// One Step, so the scripts that Play enabled get their Start before the state is printed.
		Host.Step ();
		Console.WriteLine ("Playing: target " + GameObject.Find ("count").GetComponent<Text> ().text + ", health bar " + GameObject.Find ("healthbar").GetComponent<Image> ().fillAmount + ", hero at " + GameObject.FindWithTag ("Player").transform.position + ", map at " + GameObject.Find ("area").transform.localPosition);
		while (!lvlStart.istimecomplete)
			Host.Step ();
		Host.Run (0.2f);
		Console.WriteLine ("Time is up; camera at " + camera.transform.position + ", controls shown: " + (GameObject.Find ("pause") != null));
		while (Time.timeScale > 0)
			Host.Step ();
		Console.WriteLine ("Failed dialog shown: " + (GameObject.Find ("faileddialog") != null) + "; time stopped");
		Console.Out.Flush ();
	}

	// Like Unity's console with Collapse on: a line repeated at once is counted, not printed again.
	class Collapse : TextWriter
	{
		/// <summary>
		/// Read while Collapse is being constructed, before SetOut swaps it in, so this keeps the
		/// real console and its own writes never come back to it.
		/// </summary>
		readonly TextWriter console = Console.Out;
		string last;
		int repeats;

		public override Encoding Encoding => console.Encoding;

		public override void WriteLine (string value)
		{
			// Only the previous line is compared: A, A, B prints A, then "(1 more times)", then B.
			if (value == last) {
				repeats++;
				return;
			}
			Flush ();
			console.WriteLine (last = value);
		}

		public override void Flush ()
		{
			if (repeats > 0)
				console.WriteLine ("  (" + repeats + " more times)");
			repeats = 0;
		}
	}
}
