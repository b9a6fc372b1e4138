// Part of a stand-in for the outside geometry library Infrastructure.Geometry, which cannot be had.
namespace Infrastructure.Geometry.Enums
{
    /// <summary>
    /// The end of a curve from which positions are measured. Begin and FromEnd are other names
    /// for Start and End.
    /// </summary>
    public enum Origin
    {
        Start = 0,
        End = 1,
        Begin = Start,
        FromEnd = End
    }
}
