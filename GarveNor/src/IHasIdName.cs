namespace GarveNor
{
    /// <summary>
    /// An object with both an id and a name.
    /// </summary>
    public interface IHasIdName : IHasId, IHasName
    {
    }
}
