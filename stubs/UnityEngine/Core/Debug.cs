// Stand-in for UnityEngine's Debug and Time (engine not available here).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object msg) { Console.WriteLine(msg); }
		public static void LogWarning(object msg) { Console.WriteLine("Warning: " + msg); }
		public static void LogError(object msg) { Console.WriteLine("Error: " + msg); }
		public static void LogException(Exception e) { Console.WriteLine("Exception: " + e); }
	}

	// advanced by EngineLoop: one frame is 1/60 s of unscaled time
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
	}
}
