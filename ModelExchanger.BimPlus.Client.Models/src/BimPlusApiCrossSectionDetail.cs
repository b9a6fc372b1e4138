namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// One cross-section of the content library, read by its id.
    /// </summary>
    public class BimPlusApiCrossSectionDetail : BimPlusApiCrossSection
    {
    }
}
