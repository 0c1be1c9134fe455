// Stand-in for Unity's Time, Screen, Input, Random, Application and Debug.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale { get; set; } = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}

	public static class Input
	{
		public static bool GetButtonDown(string buttonName)
		{
			// A button name that was never set up just gives false, unlike Unity, which throws an
			// ArgumentException for an undefined input button.
			return Engine.buttonsDown.Contains(buttonName);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static float Range(float min, float max)
		{
			return min + (float)random.NextDouble() * (max - min);
		}
	}

	public static class Application
	{
		public static bool isEditor
		{
			get { return false; }
		}

		public static string dataPath { get; internal set; } = Path.Combine(AppContext.BaseDirectory, "Data");

		/// <summary>Sends OnApplicationQuit to every component and tells the host to stop.</summary>
		public static void Quit()
		{
			foreach (var go in GameObject.all.ToArray())
			{
				go.SendMessage("OnApplicationQuit");
			}

			Engine.QuitRequested = true;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
