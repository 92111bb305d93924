/*
 * Idle-worker record: the owner plus a deadline equal to the creation tick plus the timeout in
 * milliseconds, always timed.
 */
using System;

namespace GallaVan
{
	internal class ProcessMonitorInfo
	{
		internal long startTime;
		internal long endTime;
		internal bool hasTimeout;
		internal readonly ProcessOwner owner;

		public ProcessMonitorInfo(ProcessOwner owner, long timeout)
		{
			this.owner = owner;
			startTime = Environment.TickCount;
			endTime = startTime + timeout;
			hasTimeout = true;
		}
	}
}
