/*
 * Internal contract mapping a HttpClientTimeout value to a concrete TimeSpan.
 */
using System;
using ModelExchanger.BimPlus.Client.Contracts;

namespace ModelExchanger.BimPlus.Client.Implementation
{
    internal interface ITimeoutToTimeSpanConverter
    {
        TimeSpan ToTimeSpan(HttpClientTimeout timeout);
    }
}
