using System;
using UnityEngine;

// The engine host's part: registers the scenes, loads StartMenu and plays one frame per line of
// standard input until the input ends or the game quits.
public static class Program {
	public static void Main () {
		Engine.Reset();
		Scenes.Register();
		Engine.Load("StartMenu");
		Engine.Play(Console.In);
	}
}
