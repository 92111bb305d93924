/*
 * Per-request record: the deadline is the start tick plus the timeout, a zero timeout disables it,
 * and GallaVanMonitor sets interrupted.
 */
using System;

namespace GallaVan
{
	internal class ThreadMonitorInfo
	{
		internal readonly long startTime;
		internal readonly long endTime;
		internal readonly bool hasTimeout;
		internal bool interrupted;

		public ThreadMonitorInfo(long timeout)
		{
			startTime = Environment.TickCount;
			endTime = startTime + timeout;
			interrupted = false;
			hasTimeout = timeout != 0;
		}
	}
}
