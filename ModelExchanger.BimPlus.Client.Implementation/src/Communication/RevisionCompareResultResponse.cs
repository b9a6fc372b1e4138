namespace ModelExchanger.BimPlus.Client.Implementation.Communication
{
    /// <summary>
    /// The compared objects of one category.
    /// </summary>
    internal sealed class RevisionCompareResultResponse
    {
        public RevisionComparisonResultResponse[] ResultObjects { get; set; }
    }
}
