using System;
using System.Globalization;
using System.Threading;
using GarveNor.CodeContracts;

namespace GarveNor
{
    /// <summary>
    /// Sets the current thread's culture until disposed, then puts the previous one back.
    /// </summary>
    public sealed class CultureInfoUse : IDisposable
    {
        private readonly CultureInfo previousCulture;

        public CultureInfoUse(CultureInfo culture)
        {
            Guard.IsNotNull(culture, nameof(culture));
            previousCulture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = previousCulture;
        }
    }
}
