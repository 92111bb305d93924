/*
 * Tests the GallaVanMonitor pool of workers: getProcessOwner takes an idle worker and
 * addProcessOwner puts one back. It also tests the time limits that beforeProcess and afterProcess
 * place around a request. The PoolTests constructor waits until exactly the minimum of two idle
 * workers remain, and each test returns what it took so that the next test finds the same pool.
 * Cases that need other init settings run in a fresh AppDomain.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using Xunit;

namespace GallaVan.Tests
{
	public class PoolTests
	{
		public PoolTests()
		{
			Helper.Init();
			// init asks for two workers; returned extras idle out after WorkerTimeout.
			Helper.WaitFor(() => Helper.IdleWorkers() == Helper.MinimumWorkers);
		}

		[Fact]
		public void IdleWorkersComeBackLastInFirstOut()
		{
			GallaVan first = Helper.Start(), second = Helper.Start();
			GallaVanMonitor.addProcessOwner(first);
			GallaVanMonitor.addProcessOwner(second);
			// The worker added last comes out first.
			Assert.Same(second, GallaVanMonitor.getProcessOwner(0));
			Assert.Same(first, GallaVanMonitor.getProcessOwner(0));
			// Returned to the pool; the extras beyond the minimum idle out before the next
			// constructor stops waiting.
			GallaVanMonitor.addProcessOwner(first);
			GallaVanMonitor.addProcessOwner(second);
		}

		[Fact]
		public void IdleWorkersPastTheTimeoutAreEndedBeyondTheMinimum()
		{
			GallaVan extra = Helper.Start();
			GallaVanMonitor.addProcessOwner(extra);
			// The monitor ends it on its own thread; it is looked at only once the monitor let go.
			Helper.WaitFor(() => Helper.IdleWorkers() == Helper.MinimumWorkers);
			Assert.False(extra.IsAlive());
			// The remaining worker is taken to check that it is still alive, then returned.
			GallaVan kept = (GallaVan) GallaVanMonitor.getProcessOwner(0);
			Assert.True(kept.IsAlive());
			GallaVanMonitor.addProcessOwner(kept);
		}

		[Fact]
		public void RemovingAWorkerBelowTheMinimumStartsAnother()
		{
			ProcessOwner first = GallaVanMonitor.getProcessOwner(0), second = GallaVanMonitor.getProcessOwner(0);
			// Both idle workers are now taken.
			Assert.Equal(0, Helper.IdleWorkers());
			first.endProcess();
			// Removing the ended worker leaves fewer than the minimum, so the pool starts a new
			// one, which the next getProcessOwner returns.
			GallaVanMonitor.RemoveProcess(first);
			GallaVan replacement = (GallaVan) GallaVanMonitor.getProcessOwner(0);
			Assert.NotSame(first, replacement);
			Assert.NotSame(second, replacement);
			Assert.True(replacement.IsAlive());
			GallaVanMonitor.addProcessOwner(second);
			GallaVanMonitor.addProcessOwner(replacement);
		}
	}

	public class TimeLimitTests
	{
		static GallaVan StartDelayed()
		{
			// The delay is set only around Helper.Start and cleared in finally, so that only this
			// worker is slowed.
			Environment.SetEnvironmentVariable("GallaVanStubDelay", "1500");
			try
			{
				return Helper.Start();
			}
			finally
			{
				Environment.SetEnvironmentVariable("GallaVanStubDelay", null);
			}
		}

		/// <summary>
		/// Opens a document under the time limit (0: none) on a thread of its own, so that no
		/// interrupt outlives it on a test thread, and returns what the open threw.
		/// </summary>
		static Exception OpenUnderLimit(GallaVan gv, long timeout, out bool interrupted)
		{
			Exception thrown = null;
			bool afterProcess = false;
			Thread thread = new Thread(() =>
			{
				// beforeProcess and afterProcess must run on the same thread as the request, and
				// afterProcess reports whether the request was interrupted.
				GallaVanMonitor.beforeProcess(timeout);
				try
				{
					gv.DAOpenDocument(Helper.Write("late"));
				}
				catch (Exception e)
				{
					thrown = e;
				}
				// afterProcess runs even when the open throws, so the limit never stays set on
				// this thread.
				afterProcess = GallaVanMonitor.afterProcess();
			});
			thread.Start();
			thread.Join();
			interrupted = afterProcess;
			return thrown;
		}

		[Fact]
		public void ARequestPastItsLimitEndsInATimeOut()
		{
			GallaVan gv = StartDelayed();
			bool interrupted;
			// With the helper delayed, the 300 ms limit runs out before the open answers, which
			// ends in GallaVanTimeOutException.
			Assert.IsType<GallaVanTimeOutException>(OpenUnderLimit(gv, 300, out interrupted));
			Assert.True(interrupted);
			gv.endProcess();
		}

		[Fact]
		public void InterruptAllEndsARequestWithoutALimit()
		{
			GallaVan gv = StartDelayed();
			bool interrupted;
			// The timer calls interruptAll after 500 ms on its own thread and ends the request,
			// although no limit was set.
			using (new Timer(_ => GallaVanMonitor.interruptAll(), null, 500, Timeout.Infinite))
			{
				Assert.IsType<GallaVanTimeOutException>(OpenUnderLimit(gv, 0, out interrupted));
			}
			Assert.True(interrupted);
			gv.endProcess();
		}

		[Fact]
		public void AHelperThatDiesEndsTheRequestWithAnError()
		{
			GallaVan gv = StartDelayed();
			Process helper = (Process) typeof(GallaVan).GetField("m_nativeProcess", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(gv);
			bool interrupted;
			// Killing the helper process ends the request with a plain GallaVanException, not a
			// timeout, and afterProcess reports no interrupt.
			using (new Timer(_ => helper.Kill(), null, 500, Timeout.Infinite))
			{
				Assert.IsType<GallaVanException>(OpenUnderLimit(gv, 5000, out interrupted));
			}
			Assert.False(interrupted);
			gv.endProcess();
		}

		static void CreationAllowance()
		{
			GallaVan.init(Helper.Folder, 60000, 0, 200);
			ProcessOwner[] workers = { GallaVanMonitor.getProcessOwner(0), GallaVanMonitor.getProcessOwner(1500), GallaVanMonitor.getProcessOwner(1500) };
			Stopwatch watch = Stopwatch.StartNew();
			GallaVanMonitor.beforeProcess(100);
			try
			{
				// The long sleep takes the place of a request, so the limit's interrupt is what
				// ends it. The measured time goes back to the test.
				Thread.Sleep(10000);
			}
			catch (ThreadInterruptedException)
			{
			}
			GallaVanMonitor.afterProcess();
			AppDomain.CurrentDomain.SetData("result", watch.ElapsedMilliseconds);
			foreach (ProcessOwner worker in workers)
			{
				worker.endProcess();
			}
			GallaVanMonitor.interruptMonitor();
		}

		[Fact]
		public void TheDeadlineAllowsForOneWorkerCreationNotTheirSum()
		{
			// Two workers were created with 1500 ms each: the 100 ms limit ends near 1600 ms, not 3100.
			Assert.InRange((long) Helper.InNewDomain(CreationAllowance), 1500, 2800);
		}

		static void InterruptMonitor()
		{
			// Starts with a minimum of one worker and a 60 s idle timeout, so only
			// interruptMonitor can end the idle worker.
			GallaVan.init(Helper.Folder, 60000, 1, 200);
			GallaVan idle = (GallaVan) GallaVanMonitor.getProcessOwner(0);
			GallaVanMonitor.addProcessOwner(idle);
			GallaVanMonitor.interruptMonitor();
			// Records whether the worker is alive, whether the monitor runs, and whether the pool
			// is empty; the test expects "False False True".
			AppDomain.CurrentDomain.SetData("result", idle.IsAlive() + " " + GallaVanMonitor.monitorRunning() + " " + (GallaVanMonitor.getProcessOwner(0) == null));
		}

		[Fact]
		public void InterruptMonitorEndsIdleWorkersAndStops()
		{
			Assert.Equal("False False True", Helper.InNewDomain(InterruptMonitor));
		}
	}
}
