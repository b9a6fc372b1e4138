/*
 * Wraps a text message with the subsystem that produced it and a timestamp. Both constructors
 * validate their input through Guard, and the static factories are shorthand for the two-argument
 * form with a fixed source. The overloads that take a platform log event put the severity into the
 * text and copy the event's own time.
 */
using System;
using GarveNor.CodeContracts;

namespace ModelExchanger.Tools.GUI.Events
{
    public enum MessageSource
    {
        Global,
        Excel,
        Json,
        BimPlus,
        House,
        AdvanceDesign
    }

    /// <summary>
    /// Throws on a blank message or an undefined source.
    /// </summary>
    public class MessageEvent : IEvent
    {
        public MessageEvent(string message)
        {
            // The one-argument form needs no source check, since Global is always a defined value.
            this.Source = MessageSource.Global;
            this.Message = Guard.IsNotNullOrWhiteSpace(message, "message");
        }

        public MessageEvent(MessageSource source, string message)
        {
            this.Source = Guard.IsDefined(source,
                "source");
            this.Message = Guard.IsNotNullOrWhiteSpace(message, "message");
        }

        public string Message { get; }

        public MessageSource Source { get; }
        /// <summary>
        /// Defaults to the UTC time of construction. The private setter lets the log-event
        /// factories overwrite it in an object initializer, while code outside this class cannot
        /// change it.
        /// </summary>
        public DateTime Timestamp { get; private set; } = DateTime.UtcNow;
        
        public static MessageEvent Excel(string message)
        {
            return new MessageEvent(MessageSource.Excel, message);
        }

        /// <summary>
        /// The severity is put into the text, and the log event's own time replaces the creation
        /// time.
        /// </summary>
        public static MessageEvent Excel(GarveNor.Events.LogEvent e)
        {
            // For example, severity Warn with text "Sheet missing" becomes "[Warn] Sheet missing".
            // The bracket prefix is never blank, so the whitespace guard cannot reject this text
            // even when e.Message is empty.
            return new MessageEvent(MessageSource.Excel, $"[{e.Severity}] {e.Message}")
            {
                Timestamp = e.Timestamp
            };
        }

        public static MessageEvent BimPlus(string message)
        {
            return new MessageEvent(MessageSource.BimPlus, message);
        }

        public static MessageEvent BimPlus(GarveNor.Events.LogEvent e)
        {
            return new MessageEvent(MessageSource.BimPlus, $"[{e.Severity}] {e.Message}")
            {
                Timestamp = e.Timestamp
            };
        }

        public static MessageEvent Json(string message)
        {
            return new MessageEvent(MessageSource.Json, message);
        }
        
        public static MessageEvent House(string message)
        {
            return new MessageEvent(MessageSource.House, message);
        }

        public static MessageEvent AdvanceDesign(string message)
        {
            return new MessageEvent(MessageSource.AdvanceDesign, message);
        }

        public static MessageEvent AdvanceDesign(GarveNor.Events.LogEvent e)
        {
            return new MessageEvent(MessageSource.AdvanceDesign, $"[{e.Severity}] {e.Message}")
            {
                Timestamp = e.Timestamp
            };
        }
    }
}
