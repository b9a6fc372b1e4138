/*
 * Times a synchronous or asynchronous delegate, passes the elapsed time to a log callback and
 * returns the delegate's result, if it has one. The callback runs in a finally block, so it also
 * reports the time when the delegate throws; the exception then propagates to the caller.
 */
using GarveNor.CodeContracts;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace GarveNor.Helpers
{
	public sealed class StopwatchHelper : IStopwatchHelper
	{
		public void MeasureTime(Action actionToMeasure, Action<TimeSpan> logAction)
		{
			// Both delegates are checked before timing starts, so a null argument never produces a
			// log call.
			logAction = Guard.IsNotNull(logAction, nameof(logAction));
			Guard.IsNotNull(actionToMeasure, nameof(actionToMeasure));
			Stopwatch stopwatch = new Stopwatch();

			try
			{
				stopwatch.Start();
				actionToMeasure.Invoke();
			}
			finally
			{
				stopwatch.Stop();
				logAction.Invoke(stopwatch.Elapsed);
			}
		}

		public T MeasureTime<T>(Func<T> funcToMeasure, Action<TimeSpan> logAction)
		{
			logAction = Guard.IsNotNull(logAction, nameof(logAction));
			Guard.IsNotNull(funcToMeasure, nameof(funcToMeasure));
			Stopwatch stopwatch = new Stopwatch();

			try
			{
				stopwatch.Start();
				return funcToMeasure.Invoke();
			}
			finally
			{
				stopwatch.Stop();
				logAction.Invoke(stopwatch.Elapsed);
			}
		}

		public async Task MeasureTimeAsync(Func<Task> actionToMeasure, Action<TimeSpan> logAction)
		{
			logAction = Guard.IsNotNull(logAction, nameof(logAction));
			Guard.IsNotNull(actionToMeasure, nameof(actionToMeasure));
			var stopWatch = new Stopwatch();

			// The async forms time the whole awaited task until it completes, not just its
			// synchronous start.
			stopWatch.Start();

			try
			{
				// With ConfigureAwait(false), the finally block and logAction may run on a
				// thread-pool thread rather than the caller's context.
				await actionToMeasure.Invoke()
									 .ConfigureAwait(false);
			}
			finally
			{
				stopWatch.Stop();
				logAction.Invoke(stopWatch.Elapsed);
			}
		}

		public async Task<T> MeasureTimeAsync<T>(Func<Task<T>> funcToMeasure, Action<TimeSpan> logAction)
		{
			logAction = Guard.IsNotNull(logAction, nameof(logAction));
			Guard.IsNotNull(funcToMeasure, nameof(funcToMeasure));
			var stopWatch = new Stopwatch();

			stopWatch.Start();

			try
			{
				return await funcToMeasure.Invoke()
										  .ConfigureAwait(false);
			}
			finally
			{
				stopWatch.Stop();
				logAction.Invoke(stopWatch.Elapsed);
			}
		}
	}
}
