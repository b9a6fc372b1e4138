/*
 * Times a synchronous or asynchronous action or function and hands the elapsed time to a log
 * callback; the function overloads also pass back their result.
 */
using System;
using System.Threading.Tasks;

namespace GarveNor.Helpers
{
    public interface IStopwatchHelper
    {
        void MeasureTime(Action actionToMeasure, Action<TimeSpan> logAction);
        T MeasureTime<T>(Func<T> funcToMeasure, Action<TimeSpan> logAction);
        Task MeasureTimeAsync(Func<Task> actionToMeasure, Action<TimeSpan> logAction);
        Task<T> MeasureTimeAsync<T>(Func<Task<T>> funcToMeasure, Action<TimeSpan> logAction);
    }
}
