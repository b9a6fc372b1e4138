/*
 * Maps platform log-event severities onto log4net levels so these events can be logged through
 * log4net. Each named severity maps to the log4net level of the same name.
 */
using log4net.Core;
using GarveNor.Events;
using Level = log4net.Core.Level;

namespace ModelExchanger.Tools.GUI.Extensions
{
    public static class Log4NetExtensions
    {
        /// <summary>
        /// Converts the severity of a DigitalBuildingPlatform log event to a log4net level
        /// </summary>
        /// <param name="logEvent">Input event</param>
        public static Level ToLog4NetLevel(this LogEvent logEvent)
        {
            switch (logEvent.Severity)
            {
                case LogEvent.Level.Debug:
                    return Level.Debug;

                case LogEvent.Level.Trace:
                    return Level.Trace;
                
                case LogEvent.Level.Info:
                    return Level.Info;

                case LogEvent.Level.Warn:
                    return Level.Warn;

                case LogEvent.Level.Error:
                    return Level.Error;

                // Any other severity maps to All, the lowest log4net level, so such events get
                // through only a logger whose threshold is All.
                default:
                    return Level.All;
            }
        }
    }
}
