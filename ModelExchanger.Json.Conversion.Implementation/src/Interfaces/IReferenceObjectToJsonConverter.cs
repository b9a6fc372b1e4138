namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    /// <summary>
    /// Marks the converter that writes an analysis object as a reference (type, Id and Name),
    /// which the contract resolvers and the other converters are given.
    /// </summary>
    public interface IReferenceObjectToJsonConverter
    {
    }
}
