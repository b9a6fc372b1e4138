namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// Downloaded geometry of a topology or object, with the project offset it is relative to.
    /// </summary>
    internal sealed class GeometryResponse
    {
        public GeometryObject[] Objects { get; set; }
        public ProjectOffsetResponse ProjectOffset { get; set; }
    }
}
