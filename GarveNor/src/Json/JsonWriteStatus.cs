/*
 * Outcomes of a JSON write: invalid input, no data, success, or error.
 */
namespace GarveNor.Json
{
    public enum JsonWriteStatus
    {
        InvalidInput,
        EmptyData,
        Ok,
        Error
    }
}
