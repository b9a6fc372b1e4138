/*
 * Settable grouping, name and identifier strings that label an object.
 */
namespace GarveNor.FluentValidation
{
    public interface IObjectIdentifier
    {
        string ObjectGrouping { get; set; }
        string ObjectName { get; set; }
        string ObjectIdentifier { get; set; }
    }
}
