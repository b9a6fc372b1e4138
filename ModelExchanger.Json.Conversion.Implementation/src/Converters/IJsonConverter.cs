namespace ModelExchanger.Json.Conversion.Implementation.Converters
{
    /// <summary>
    /// Marks the JSON converters of this module, so they are registered and injected as one
    /// collection.
    /// </summary>
    public interface IJsonConverter
    {
    }
}
