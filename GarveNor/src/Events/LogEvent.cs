/*
 * Defines a log event that carries a message, a Level severity, and an optional caller method,
 * file and line. Every constructor funnels into the five-argument one, which requires a defined
 * Level and a message that is not null or whitespace. The static Debug, Trace, Info, Warn and
 * Error factories use caller-info attributes, so the compiler fills in the calling member, file
 * path and line at each call site.
 */
using GarveNor.CodeContracts;
using System.IO;
using System.Runtime.CompilerServices;

namespace GarveNor.Events
{
  public sealed class LogEvent : BaseEvent
  {
    public LogEvent(Level severity, string message)
        : this(severity, message, null, null, -1)
    {

    }

    /// <summary>
    /// A call with two arguments binds to the two-parameter constructor, because C# prefers the
    /// overload that needs no default arguments.
    /// </summary>
    public LogEvent(Level severity, string message, string source = null)
      : this(severity, message, source, null, -1)
    {

    }

    public LogEvent(Level severity, string message, string source, string file)
      : this(severity, message, source, file, -1)
    {

    }

    public LogEvent(Level severity, string message, string source = null, string file = null, int lineNumber = -1)
    {
      Severity = Guard.IsDefined(severity, nameof(severity));
      Message = Guard.IsNotNullOrWhiteSpace(message, nameof(message));
      SourceMethod = source;
      SourceFile = file;
      // -1 stands for an unknown line when none was given.
      SourceLineNumber = lineNumber;
    }

    public string Message { get; }
    public Level Severity { get; }
    public string SourceMethod { get; }
    public string SourceFile { get; }
    public int SourceLineNumber { get; }

    /// <summary>
    /// Returns only the file-name part of SourceFile, for example "/src/App/Foo.cs" gives "Foo.cs",
    /// or "Unknown" when the path is null or blank.
    /// </summary>
    public string Source
    {
      get
      {
        if (string.IsNullOrWhiteSpace(SourceFile))
          return "Unknown";
        return Path.GetFileName(SourceFile);
      }
    }

    public static LogEvent Debug(string message, [CallerMemberName]string source = null, [CallerFilePath]string sourceFile = null, [CallerLineNumber]int sourceLineNumber = -1)
     => new LogEvent(Level.Debug, message, source, sourceFile, sourceLineNumber);
    public static LogEvent Trace(string message, [CallerMemberName]string source = null, [CallerFilePath]string sourceFile = null, [CallerLineNumber]int sourceLineNumber = -1)
      => new LogEvent(Level.Trace, message, source, sourceFile, sourceLineNumber);
    public static LogEvent Info(string message, [CallerMemberName]string source = null, [CallerFilePath]string sourceFile = null, [CallerLineNumber]int sourceLineNumber = -1)
      => new LogEvent(Level.Info, message, source, sourceFile, sourceLineNumber);
    public static LogEvent Warn(string message, [CallerMemberName]string source = null, [CallerFilePath]string sourceFile = null, [CallerLineNumber]int sourceLineNumber = -1)
      => new LogEvent(Level.Warn, message, source, sourceFile, sourceLineNumber);
    public static LogEvent Error(string message, [CallerMemberName]string source = null, [CallerFilePath]string sourceFile = null, [CallerLineNumber]int sourceLineNumber = -1)
      => new LogEvent(Level.Error, message, source, sourceFile, sourceLineNumber);

    public enum Level
    {
      Debug,
      Trace,
      Info,
      Warn,
      Error
    }
  }
}
