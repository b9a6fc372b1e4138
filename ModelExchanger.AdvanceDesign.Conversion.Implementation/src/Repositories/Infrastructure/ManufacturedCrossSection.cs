/*
 * Immutable pair of a profile name and its integer form code, as read from one line of the
 * manufactured resource.
 */
namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories.Infrastructure
{
    internal sealed class ManufacturedCrossSection
    {
        public ManufacturedCrossSection(string profile, int formCode)
        {
            Profile = profile;
            FormCode = formCode;
        }

        public string Profile { get; }

        public int FormCode { get; }
    }
}
