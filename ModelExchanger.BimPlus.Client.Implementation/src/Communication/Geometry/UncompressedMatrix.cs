namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// The values of a placement matrix, row by row.
    /// </summary>
    public sealed class UncompressedMatrix
    {
        public double[] Values { get; set; }
    }
}
