/*
 * Loads a catalogue of manufactured profile names and integer form codes from an embedded text
 * resource once, in the constructor, and later lookups only read that list. Each resource line
 * must hold exactly two whitespace-separated tokens, the second an integer; any other line is
 * skipped. A definition whose Name equals a catalogue profile becomes a Manufactured cross-section
 * with that profile and form code. Otherwise the result is null. Order is 0.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories
{
    public sealed class AdvanceDesignManufacturedCrossSectionRepository : IAdvanceDesignCrossSectionRepository
    {
        /// <summary>
        /// Combined with the namespace in GetResourceStream to form the manifest resource name.
        /// </summary>
        private const string ResourceName = "manufactured.txt";
        /// <summary>
        /// Set once by the constructor; later calls only read it.
        /// </summary>
        private IReadOnlyList<ManufacturedCrossSection> crossSections;

        public AdvanceDesignManufacturedCrossSectionRepository()
        {
            InitCrossSections();
        }

        private void InitCrossSections()
        {
            // If no resource with the built name is embedded, GetManifestResourceStream returns
            // null and the StreamReader constructor throws, so construction of the repository
            // fails.
            using (Stream stream = GetResourceStream())
            using (StreamReader reader = new StreamReader(stream))
            {
                crossSections = ReadCrossSections(reader);
            }
        }

        private IReadOnlyList<ManufacturedCrossSection> ReadCrossSections(StreamReader reader)
        {
            List<ManufacturedCrossSection> crossSections = new List<ManufacturedCrossSection>();
            while (!reader.EndOfStream)
            {
                ManufacturedCrossSection crossSection = ReadCrossSectionFromLine(reader.ReadLine());
                if (crossSection != null)
                {
                    crossSections.Add(crossSection);
                }
            }

            return crossSections;
        }

        private ManufacturedCrossSection ReadCrossSectionFromLine(string line)
        {
            // Splitting with a null separator splits on any whitespace, and the filter drops the
            // empty entries left by runs of spaces or tabs. Example: "P1   7" gives ["P1", "7"],
            // which becomes profile "P1" with code 7. "P 1 7" gives three tokens and is dropped.
            string[] parts = line.Split((char[])null).Where(part => !string.IsNullOrWhiteSpace(part)).ToArray();
            if (parts.Length != 2)
            {
                return null;
            }

            // A second token that is not an integer, such as "7.5", also drops the line.
            if (int.TryParse(parts[1], out int code))
            {
                return new ManufacturedCrossSection(parts[0], code);
            }

            return null;
        }

        private System.IO.Stream GetResourceStream()
        {
            // The name is the Repositories namespace plus ".Resources." plus the file name, so the
            // file must be embedded under that resource path.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream($"{GetType().Namespace}.Resources.{ResourceName}");
        }

        public AdvanceDesignStructuralCrossSection FindCrossSectionFromDefinition(AdvanceDesignCrossSectionDefinition definition)
        {
            Guard.IsNotNull(definition, nameof(definition));

            // The name comparison is exact and case-sensitive. If a profile appears twice, the
            // first line in the resource wins. A null Name matches nothing.
            ManufacturedCrossSection manufactured = crossSections.FirstOrDefault(css => css.Profile.Equals(definition.Name));
            if (manufactured != null)
            {
                return CreateStructuralCrossSection(manufactured);
            }

            return null;
        }

        public int Order => 0;

        private AdvanceDesignStructuralCrossSection CreateStructuralCrossSection(ManufacturedCrossSection manufactured)
        {
            return new AdvanceDesignStructuralCrossSection
            {
                CrossSectionType = CrossSectionType.Manufactured,
                Profile = manufactured.Profile,
                FormCode = (FormCode) manufactured.FormCode,
            };
        }
    }
}
