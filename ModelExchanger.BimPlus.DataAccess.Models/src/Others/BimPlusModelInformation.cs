using System;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;

namespace ModelExchanger.BimPlus.DataAccess.Models.Others
{
    /// <summary>
    /// Describes an exported model. Discipline is a fixed, read-only Guid that is the same for
    /// every instance.
    /// </summary>
    public sealed class BimPlusModelInformation : BimPlusObjectAbstract
    {
        /// <summary>
        /// Gets the type of the discipline.
        /// </summary>
        public Guid Discipline { get; } = new Guid("f8a4b995-4c06-4b0e-b4d2-4e68f56a8496");

        public string Description { get; set; }

        /// <summary>
        /// Null means no level of detail was given.
        /// </summary>
        public BimPlusModelLevelOfDetail? LevelOfDetail { get; set; }

        public BimPlusModelStatus Status { get; set; }

        /// <summary>
        /// Only for ModelExchanger module (not for BimPlus)
        /// </summary>
        public int? RevisionNumber { get; set; }

        public DateTime Created { get; set; }

        public DateTime Modified { get; set; }

        /// <summary>
        /// Type of content of the exporting model
        /// </summary>
        public BimPlusModelSourceType SourceType { get; set; }

        /// <summary>
        /// Application which generated the exporting model
        /// </summary>
        public BimPlusModelSourceApplication SourceApplication { get; set; }

        /// <summary>
        /// Free-text name. Nothing constrains its value.
        /// </summary>
        public string SourceCompany { get; set; }

        /// <summary>
        /// Only for ModelExchanger module (not for BimPlus)
        /// </summary>
        public string IgnoredObjects { get; set; }

        /// <summary>
        /// Only for ModelExchanger module (not for BimPlus)
        /// </summary>
        public string IgnoredGroups { get; set; }

        public GlobalCoordinateSystem GlobalCoordinateSystem { get; set; }

        public LocalCoordinateSystem LocalCoordinateSystem { get; set; }

        public SystemOfUnits SystemOfUnits { get; set; }

        public NationalCode NationalCode { get; set; }
    }
}
