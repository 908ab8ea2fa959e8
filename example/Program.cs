using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the fruit-catcher minigame on the engine stand-in: builds its scene, runs 6 s of frames
/// with a mouse drag to the left, and prints what the game does.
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
		var fruits = new HashSet<GameObject>();
		int life = 0;

		for (int frame = 1; frame <= 360; frame++)
		{
			if (frame == 60)
			{
				Console.WriteLine("1.00s mouse pressed on the pet, dragging left");
				EngineHost.MousePosition = scene.Camera.WorldToScreenPoint(scene.PlayerRoot.position + new Vector3(0.0f, 0.5f, 0.0f));
				EngineHost.SetMouseButton(0, true);
			}
			else if (frame > 60 && frame <= 90)
			{
				EngineHost.MousePosition += new Vector3(-12.0f, 0.0f, 0.0f);
			}
			else if (frame == 120)
			{
				Console.WriteLine("2.00s mouse released");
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
			if (controller.uiController.Life != life)
			{
				life = controller.uiController.Life;
				Console.WriteLine(time + "lives: " + life + " (sounds: " + string.Join(", ", controller.SceneSoundPlayer.PlayedClips) + ")");
			}
			if (frame % 30 == 0)
			{
				var pet = scene.Pet.transform;
				Console.WriteLine(time + "pet at x = " + pet.position.x.ToString("0.00") + ", facing " + pet.localEulerAngles.y.ToString("0") + " deg, state " + controller.GetState());
			}
		}
	}
}
