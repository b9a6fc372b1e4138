/*
 * Maps the symbolic request timeout levels to concrete spans: Short is 5 minutes, Medium 30
 * minutes, Long 1 hour, and Infinite Timeout.InfiniteTimeSpan, which a CancellationTokenSource
 * treats as never firing.
 */
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.Client.Contracts;
using System;
using System.Threading;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    internal sealed class TimeoutToTimeSpanConverter : ITimeoutToTimeSpanConverter
    {
        private readonly TimeSpan shortTimeSpan = TimeSpan.FromMinutes(5);
        private readonly TimeSpan mediumTimeSpan = TimeSpan.FromMinutes(30);
        private readonly TimeSpan longTimeSpan = TimeSpan.FromHours(1);
        private readonly TimeSpan infiniteTimeSpan = Timeout.InfiniteTimeSpan;

        public TimeSpan ToTimeSpan(HttpClientTimeout timeout)
        {
            // The guard checks that the value is a defined member. The default branch then throws
            // for a defined member that has no case here.
            Guard.IsDefined(timeout, nameof(timeout));

            switch (timeout)
            {
                case HttpClientTimeout.Short:
                    return shortTimeSpan;
                case HttpClientTimeout.Medium:
                    return mediumTimeSpan;
                case HttpClientTimeout.Long:
                    return longTimeSpan;
                case HttpClientTimeout.Infinite:
                    return infiniteTimeSpan;
                default:
                    throw new NotSupportedException($"Timeout {timeout} not supported");
            }
        }
    }
}
