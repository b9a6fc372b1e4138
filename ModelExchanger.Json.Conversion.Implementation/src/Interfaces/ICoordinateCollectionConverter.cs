namespace ModelExchanger.Json.Conversion.Implementation.Interfaces
{
    /// <summary>
    /// Marks the converter for coordinate collections, which the contract resolvers and the
    /// other converters are given.
    /// </summary>
    public interface ICoordinateCollectionConverter
    {
    }
}
