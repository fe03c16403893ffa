// Stand-in for the Unity engine's device services: SystemInfo, iPhoneSettings, Handheld (full-screen movies,
// FullScreenMovieControlMode) and Profiler (memory). Real where the machine can answer: its identity, its OS version,
// the process's memory; a movie has no screen to play on, so it has ended as soon as it is asked for.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class SystemInfo
	{
		/// <summary>An identifier of this machine: a hash of its name and user, the same on each run.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				return Convert.ToHexString(hash).ToLowerInvariant();
			}
		}
	}

	public static class iPhoneSettings
	{
		/// <summary>The version of the operating system, as "major.minor.build".</summary>
		public static string systemVersion { get { return Environment.OSVersion.Version.ToString(3); } }
	}

	public enum FullScreenMovieControlMode { CancelOnInput = 2 }

	public static class Handheld
	{
		/// <summary>The path of the last movie played.</summary>
		public static string lastMovie { get; private set; }

		/// <summary>Plays a movie full screen, returning when it has ended: there is no screen here, so it ends at once.</summary>
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
		{
			lastMovie = path;
			Debug.Log("PlayFullScreenMovie " + path + ": no screen to play on");
		}
	}

	public static class Profiler
	{
		/// <summary>Managed memory in use.</summary>
		public static uint GetMonoUsedSize() { return Clamp(GC.GetTotalMemory(false)); }
		/// <summary>The managed heap's size.</summary>
		public static uint GetMonoHeapSize() { return Clamp(GC.GetGCMemoryInfo().HeapSizeBytes); }
		/// <summary>Memory the process has allocated (the managed memory in use).</summary>
		public static uint GetTotalAllocatedMemory() { return Clamp(GC.GetTotalMemory(false)); }
		/// <summary>Memory the process holds (its working set).</summary>
		public static uint GetTotalReservedMemory() { return Clamp(Environment.WorkingSet); }
		private static uint Clamp(long bytes) { return (uint)Math.Min(bytes, uint.MaxValue); }
	}
}
