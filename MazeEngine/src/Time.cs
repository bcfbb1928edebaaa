/*
 * A process-wide clock. The static constructor probes the Windows performance counter and uses its
 * frequency when the counter works; otherwise it falls back to DateTime ticks. Ticks, Seconds and
 * Milliseconds read the current clock. The First values keep the reading taken at class
 * initialization, so elapsed time is the difference between the two.
 */
using System;
using System.Security;
using System.Security.Permissions;
using System.Runtime.InteropServices;

namespace GrapeCity.Competition.Maze.Engine
{
	[SuppressUnmanagedCodeSecurity]
	[HostProtection(
		SecurityAction.LinkDemand,
		MayLeakOnAbort = true)
		]
	public static class SafeNativeMethods
	{
		[DllImport("kernel32.dll")]
		public static extern bool QueryPerformanceCounter(out long value);
		[DllImport("kernel32.dll")]
		public static extern bool QueryPerformanceFrequency(out long value);
	}

	public static class Time
	{
		public static readonly long TicksPerSecond;
		public static readonly long TicksPerMillisecond;
		public static readonly bool IsHighResolution;
		
		private static readonly long startTick;
		private static readonly long startMilliseconds;
		private static readonly long startSeconds;

		static Time()
		{
			Int64 start;

			IsHighResolution=SafeNativeMethods.QueryPerformanceCounter(out start);
			if(IsHighResolution)
			{
				// The frequency is written straight into the readonly field, which is allowed only
				// inside the static constructor.
				SafeNativeMethods.QueryPerformanceFrequency(out TicksPerSecond);
			}
			else
			{
				// Fallback unit matches DateTime.UtcNow.Ticks, which Ticks returns when the
				// counter is unavailable.
				TicksPerSecond=TimeSpan.TicksPerSecond;
			}
			// With 10,000,000 ticks per second this gives 10,000 per millisecond; integer division
			// drops any remainder.
			TicksPerMillisecond=TicksPerSecond/1000;
			// Ticks depends on IsHighResolution, so it must already be set before this first
			// reading.
			startTick=Ticks;
			startMilliseconds=startTick/TicksPerMillisecond;
			startSeconds=startTick/TicksPerSecond;
		}

		public static long Ticks
		{
			get
			{
				if(IsHighResolution)
				{
					long val;
					SafeNativeMethods.QueryPerformanceCounter(out val);
					return val;
				}
				
				return DateTime.UtcNow.Ticks;
			}
		}
		public static long Seconds
		{
			get{return Ticks/TicksPerSecond;}
		}
		public static long Milliseconds
		{
			get{return Ticks/TicksPerMillisecond;}
		}
		public static long FirstMilliseconds
		{
			get{return startMilliseconds;}
		}
		public static long FirstSeconds
		{
			get{return startSeconds;}
		}
		public static long FirstTick
		{
			get { return startTick;	}
		}
	}
}
