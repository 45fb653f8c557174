using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Game;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Each test: a fresh save folder and a fresh scene, driven as the start drives it.
	public abstract class GameTest : IDisposable
	{
		protected readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

		protected void Start(string scene) => Host.Start(scene, Data);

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
			Directory.CreateDirectory(Data);
			using FileStream f = File.Create(Path.Combine(Data, file));
			new BinaryFormatter().Serialize(f, data);
		}

		protected static bool Printed(string text) => Host.Output.Any(l => l.Contains(text));

		protected static void NoErrors() => Assert.Empty(Host.Output.Where(l => l.StartsWith("Error")));

		public void Dispose()
		{
			if (Directory.Exists(Data)) Directory.Delete(Data, true);
		}
	}
}
