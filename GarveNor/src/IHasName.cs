/*
 * Contract for objects exposing a read-only name; reference dictionaries require it.
 */
namespace GarveNor
{
    public interface IHasName
    {
        string Name { get; }
    }
}
