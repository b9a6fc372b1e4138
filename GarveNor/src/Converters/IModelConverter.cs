namespace GarveNor.Converters
{
    /// <summary>
    /// An interface for converting one object From type To type.
    /// </summary>
    public interface IModelConverterService<TFrom, TTo>
    {
        /// <summary>
        /// Converts from - to type and returns an instance of it.
        /// </summary>
        TTo Convert(TFrom source);
    }

    /// <summary>
    /// An interface for converting one object From type To type.
    /// </summary>
    public interface IModelConverter<TFrom, TTo>
    {
        /// <summary>
        /// Converts from - to type and returns an instance of it.
        /// </summary>
        TTo Convert(TFrom source, TTo destination);
    }
}
