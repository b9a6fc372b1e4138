namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// Project offset that comes with downloaded geometry.
    /// </summary>
    internal sealed class ProjectOffsetResponse
    {
        public double OffSetX { get; set; }
        public double OffSetY { get; set; }
        public double OffSetZ { get; set; }
    }
}
