using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Game;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Each test: a fresh save folder and a fresh scene, driven as the start drives it.
	public abstract class GameTest : IDisposable
	{
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder, removed in
		/// Dispose.
		/// </summary>
		protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		// Unity seeds Random anew at each start; the tests fix it so that each run takes the same path.
		protected void Start(string scene)
		{
			Host.Start(scene, Data);
			// Seeded after Host.Start, so the start's own seeding cannot undo it.
			UnityEngine.Random.InitState(1);
		}

		protected void Do(params string[] commands)
		{
			foreach (string c in commands) Host.Execute(c);
		}

		protected static GameObject Find(string name) => Host.Find(name);

		protected static T Get<T>(string name) where T : class => Find(name).GetComponent<T>();

		protected T Saved<T>(string file)
		{
			using FileStream f = File.OpenRead(Path.Combine(Data, file));
			return (T)new BinaryFormatter().Deserialize(f);
		}

		protected void Save(string file, object data)
		{
			// The folder is first made here, which is why Dispose allows for tests that never
			// save.
			Directory.CreateDirectory(Data);
			using FileStream f = File.Create(Path.Combine(Data, file));
			new BinaryFormatter().Serialize(f, data);
		}

		protected static GameInfo_Player_Stats Stats => Get<GameInfo_Player_Stats>("GameInfo_Scripts_Holder");

		protected static GameInfo_Elements_Combos Combos => Get<GameInfo_Elements_Combos>("GameInfo_Scripts_Holder");

		// The fire world from a seed, as the seed screens leave it, with the player arrived.
		protected void StartWorld(string seed = "123456", int difficulty = 2, float wait = 0)
		{
			Save("tempData.dat", new TempData { save_World_Seed_Temp = seed, game_Difficulty = difficulty, world_Selected = "Scene_World_Fire" });
			Start("Scene_World_Fire");
			// Invariant culture keeps "wait 0.1" from becoming "wait 0,1" under a comma-decimal
			// culture.
			if (wait > 0) Host.Execute("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
		}

		// An object from a prefab, placed where the world would place it, under a name of its own.
		protected static GameObject Place(string prefab, Vector3 at, string name)
		{
			GameObject go = (GameObject)Object.Instantiate(Resources.Load(prefab), at, Quaternion.identity);
			go.name = name;
			return go;
		}

		protected static bool Printed(string text) => Host.Output.Any(l => l.Contains(text));

		protected static void NoErrors()
		{
			// Only log lines beginning "Error" fail a test, and all of them are listed in the
			// message.
			string[] errors = Host.Output.Where(l => l.StartsWith("Error")).ToArray();
			Assert.True(errors.Length == 0, string.Join("\n", errors));
		}

		public void Dispose()
		{
			if (Directory.Exists(Data)) Directory.Delete(Data, true);
		}
	}
}
