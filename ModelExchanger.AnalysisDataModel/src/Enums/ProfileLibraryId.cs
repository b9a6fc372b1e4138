/*
 * Names cross-section shapes as a plain enum whose values follow position from zero: Circle,
 * first, is 0 and so the value of an unset field, and DoublePipe, last, is 44.
 */
namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Shape of a parametric or compound cross-section.
    /// </summary>
    public enum ProfileLibraryId
    {
        Circle,
        Rectangle,
        DoubleRectangle,
        TripleRectangle,
        RectangleWithPlates,
        DoubleRectangleWithPlates,
        ISection,
        ISectionWithHaunch,
        TSection,
        CSection,
        LSection,
        LSectionOpposite,
        USection,
        Oval,
        Pipe,
        Polygon,
        XSection,
        ZSection,
        Box,
        DoubleBox,
        IRolled,
        IRolledAsymmetric,
        Tube,
        Angle,
        Channel,
        TTee,
        ZZee,
        ColdFormedChannel,
        ColdFormedChannelWithLips,
        ColdFormedZee,
        Trapezoid,
        /// <summary>
        /// ISectionWithHaunchAsymmetric sits after Trapezoid with value 31, not beside
        /// ISectionWithHaunch (7); moving it there would renumber every member in between.
        /// </summary>
        ISectionWithHaunchAsymmetric,
        TSectionWithHaunch,
        DoubleISection,
        DoubleChannelFtf,
        DoubleChannelBtb,
        StarredAngle,
        DoubleAngleBtb,
        DoubleAngleFtf,
        DoubleAngleBtbLl,
        DoubleAngleFtfLl,
        FourAngleBtb,
        FourAngleFtf,
        FourAngleI,
        DoublePipe
    }
}
