/*
 * Wraps UnityEngine.Debug so that every log, break and line-draw call carries
 * Conditional("APP_DEBUG"). Unless that symbol is defined where a call is compiled, the compiler
 * drops the call together with the evaluation of its arguments. Messages get a "###" prefix. The
 * class sits in the global namespace, so an unqualified Debug in global-namespace code binds here
 * before the imported UnityEngine.Debug, which is why each body names UnityEngine.Debug in full.
 */
using System;
using UnityEngine;

public static class Debug
{
	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void Log(object msg)
	{
		// When the call is compiled in, a null msg throws from ToString.
		UnityEngine.Debug.Log("###" + msg.ToString());
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void Log(object msg, UnityEngine.Object context)
	{
		UnityEngine.Debug.Log("###" + msg.ToString(), context);
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void LogError(object msg)
	{
		UnityEngine.Debug.LogError("###" + msg.ToString());
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void LogError(object msg, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogError("###" + msg.ToString());
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void LogWarning(object msg)
	{
		UnityEngine.Debug.LogWarning("###" + msg.ToString());
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void LogException(Exception ex)
	{
		UnityEngine.Debug.LogWarning("###" + ex.ToString());
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void LogException(Exception ex, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogWarning("###" + ex.ToString());
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void LogWarning(object msg, UnityEngine.Object context)
	{
		UnityEngine.Debug.LogWarning("###" + msg.ToString(), context);
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void Break()
	{
		UnityEngine.Debug.Break();
	}

	[System.Diagnostics.Conditional("APP_DEBUG")]
	public static void DrawLine(Vector3 lb, Vector3 lt, Color col)
	{
		UnityEngine.Debug.DrawLine(lb, lt, col);
	}
}
