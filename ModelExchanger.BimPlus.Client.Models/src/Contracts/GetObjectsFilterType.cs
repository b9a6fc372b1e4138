namespace ModelExchanger.BimPlus.Client.Contracts
{
    /// <summary>
    /// How the filter text of an objects request is applied: as a layer, as an element type, as a
    /// type group the objects are of, or not at all.
    /// </summary>
    public enum GetObjectsFilterType
    {
        Layer,
        ElementType,
        OfType,
        All
    }
}
