// The start: plays the engine's part. Loads a scene, runs the player loop and reads the player's input,
// one command a line, from standard input (see README.md).
using System;
using System.IO;

namespace Game
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			string data = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
				?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");
			Host.Start(args.Length > 0 ? args[0] : "Scene_Title_Screen", data, Console.WriteLine);
			string line;
			while (!Host.Quit && (line = Console.ReadLine()) != null)
			{
				try { Host.Execute(line); }
				catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
			}
			if (!Host.Quit) Host.End();
			return 0;
		}
	}
}
