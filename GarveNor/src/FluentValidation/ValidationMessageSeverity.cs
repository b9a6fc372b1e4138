namespace GarveNor.FluentValidation
{
    /// <summary>
    /// Order of values sets their numbers: Error 0, Warning 1, Information 2.
    /// </summary>
    public enum ValidationMessageSeverity
    {
        Error,
        Warning,
        Information
    }
}
