/*
 * Stands in for UnityEngine.Debug as a global-namespace class of the same name, so code that
 * writes Debug without qualification binds here. The two console properties forward to Unity,
 * while every logging, drawing and break method has an empty body marked Conditional on
 * ENABLE_LOG. Calls to those methods are dropped wherever that symbol is undefined, and they do
 * nothing wherever it is defined.
 */
using System;
using System.Diagnostics;
using UnityEngine;

public class Debug
{
	public Debug()
	{
	}
	public static bool developerConsoleVisible
	{
		get
		{
			// The UnityEngine prefix is required because inside this class the bare name Debug
			// means this class, so the getter would call itself endlessly.
			return UnityEngine.Debug.developerConsoleVisible;
		}
		set
		{
			UnityEngine.Debug.developerConsoleVisible = value;
		}
	}
	public static bool isDebugBuild
	{
		get
		{
			return UnityEngine.Debug.isDebugBuild;
		}
	}
	[Conditional("ENABLE_LOG")]
	public static void Break()
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void ClearDeveloperConsole()
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DebugBreak()
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest)
	{
	}
	/// <summary>
	/// Where ENABLE_LOG is undefined, the argument expressions at a call site are not evaluated
	/// either, so any side effects written inside a Log call disappear as well.
	/// </summary>
	[Conditional("ENABLE_LOG")]
	public static void Log(object message)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void Log(object message, UnityEngine.Object context)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void LogError(object message)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void LogException(Exception exception, UnityEngine.Object context)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message)
	{
	}
	[Conditional("ENABLE_LOG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}
}
