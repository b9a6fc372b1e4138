/*
 * Names manufactured section forms as a plain enum, so each member's numeric value is its position
 * counting from zero. The 40 members run in alphabetical order, so a new code put in its
 * alphabetical place renumbers every code after it.
 */
namespace ModelExchanger.AnalysisDataModel.Enums
{
    /// <summary>
    /// Form code of a manufactured (library) cross-section.
    /// </summary>
    public enum FormCode
    {
        /// <summary>
        /// As the zero value, AsymmetricISection is also what an unset FormCode field holds.
        /// </summary>
        AsymmetricISection,
        ChannelSection,
        CircularHollowSection,
        ColdFormed2CSection,
        ColdFormedAngleSection,
        ColdFormedChannelSection,
        ColdFormedCPlusSection,
        ColdFormedCSection,
        ColdFormedCSectionEavesBeam,
        ColdFormedIPlusSection,
        ColdFormedISPlusSection,
        ColdFormedOmegaSection,
        ColdFormedSigmaPlusSection,
        ColdFormedSigmaPlusSectionEavesBeam,
        ColdFormedSigmaSection,
        ColdFormedSigmaSectionAsymmetric,
        ColdFormedSigmaSectionEavesBeam,
        ColdFormedSigmaSectionStiffened,
        ColdFormedZEDSection,
        ColdFormedZEDSectionAsymmetricLips,
        ColdFormedZEDSectionBothLipsInclined,
        ColdFormedZEDSectionInclinedLip,
        ColdFormedZSection,
        FullCircularSection,
        FullRectangularSection,
        GeneralColdFormedSection,
        IFBA,
        IFBB,
        ISection,
        LSection,
        MinusLSection,
        RailTypeKA,
        RailTypeKF,
        RailTypeKG,
        RectangularHollowSection,
        RolledZSection,
        SFB,
        THQ,
        TSection,
        /// <summary>
        /// VirtualJoist is last, with value 39.
        /// </summary>
        VirtualJoist
    }
}
