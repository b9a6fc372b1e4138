namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    using AnalysisDataModel.Enums;

    using Base;

    /// <summary>
    /// Represents one structural point moment.
    /// </summary>
    public class BimPlusStructuralPointMoment : BimPlusStructuralPointLoadBase<MomentDirection>
    {

    }
}
