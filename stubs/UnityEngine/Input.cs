// A stand-in for the Unity engine's input, screen, clock, console and enumerations.
using System;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { UpArrow = 273, DownArrow, RightArrow, LeftArrow }
	public enum Space { World, Self }
	public enum WrapMode { Once = 1, Loop }
	public enum ForceMode { Impulse = 1 }
	public enum PrimitiveType { Sphere }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
		public Touch(int fingerId, Vector2 position, TouchPhase phase) { this.fingerId = fingerId; this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		public static int touchCount => Engine.touches.Length;
		public static Touch GetTouch(int index) => Engine.touches[index];
		public static bool GetKey(KeyCode key) => Array.IndexOf(Engine.keys, key) >= 0;
	}

	/// <summary>The screen's size in pixels, set by the example or a test.</summary>
	public static class Screen
	{
		public static int width = 1024, height = 768;
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		internal static int frameCount { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.Error.WriteLine(message);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public RequireComponent(Type requiredComponent) { }
	}
}

namespace UnityScript
{
	/// <summary>The scripts keep `using UnityScript;` from their conversion; nothing in it is used.</summary>
	internal static class Namespace { }
}
