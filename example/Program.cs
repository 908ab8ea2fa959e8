using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the fruit-catcher minigame on the engine stand-in: builds its scene, runs 6 s of frames,
/// drags the pet with the mouse under the falling fruit from 1 s to 3 s and then lets go, and prints
/// what the game does.
/// </summary>
public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		// The mouse counts as the first touch in the editor.
		EngineHost.IsEditor = true;
		var scene = FruitCatcherScene.Build();
		var controller = scene.Controller;
		var ui = controller.uiController;
		var played = controller.SceneSoundPlayer.audioSource.PlayedClips;
		var fruits = new HashSet<GameObject>();
		string counters = "";
		int sounds = 0;

		for (int frame = 1; frame <= 360; frame++)
		{
			if (frame == 60)
			{
				Console.WriteLine("1.00s mouse pressed on the pet, dragging it under the lowest fruit");
				EngineHost.MousePosition = scene.Camera.WorldToScreenPoint(scene.PlayerRoot.position + new Vector3(0.0f, 0.5f, 0.0f));
				EngineHost.SetMouseButton(0, true);
			}
			else if (frame > 60 && frame < 180)
			{
				var lowest = GameObject.FindGameObjectsWithTag("MinigameFruit").OrderBy(f => f.transform.position.y).FirstOrDefault(f => f.transform.position.y > scene.Bucket.position.y);
				if (lowest != null)
				{
					EngineHost.MousePosition = scene.Camera.WorldToScreenPoint(new Vector3(lowest.transform.position.x, 0.5f, 0.0f));
				}
			}
			else if (frame == 180)
			{
				Console.WriteLine("3.00s mouse released");
				EngineHost.SetMouseButton(0, false);
			}

			EngineHost.Step();
			string time = (frame / 60.0f).ToString("0.00") + "s ";

			foreach (var fruit in GameObject.FindGameObjectsWithTag("MinigameFruit"))
			{
				if (fruits.Add(fruit))
				{
					Console.WriteLine(time + "spawned " + fruit.name + " at x = " + fruit.transform.position.x.ToString("0.00"));
				}
			}
			string shown = "score " + ui.scoreText.text + ", lives " + ui.lifeText.text;
			if (shown != counters)
			{
				counters = shown;
				Console.WriteLine(time + counters);
			}
			for (; sounds < played.Count; sounds++)
			{
				Console.WriteLine(time + "sound " + played[sounds].name);
			}
			if (frame % 30 == 0)
			{
				var pet = scene.Pet.transform;
				Console.WriteLine(time + "pet at x = " + pet.position.x.ToString("0.00") + ", facing " + pet.localEulerAngles.y.ToString("0") + " deg, state " + controller.GetState());
			}
		}
	}
}
