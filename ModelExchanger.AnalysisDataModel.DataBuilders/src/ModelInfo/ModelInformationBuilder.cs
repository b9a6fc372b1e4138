/*
 * Builds ModelInformation records filled with fixed descriptive text, two ignored-object entries,
 * two ignored-group entries and a national code. Only Id and Name come from the builder base.
 * There are no With methods, so builds share every value except Id, Name and the timestamps.
 */
using System;
using System.Collections.Generic;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.ModelInfo
{
    public sealed class ModelInformationBuilder : BuilderBase<ModelInformation, ModelInformationBuilder>
    {
        protected override string NamePrefix { get; } = "MI";

        protected override ModelInformation CreateModel()
        {
            // New hash sets are made on each call, so changing one model's ignored sets leaves
            // other models untouched. Created and LastUpdate read UtcNow at build time and lie
            // about eight days apart.
            return new ModelInformation(Id, Name)
            {
                Description = "My model description",
                LevelOfDetail = "350",
                Status = "Public",
                Owner = "John Doe",
                RevisionNumber = "Revision 3",
                SourceType = "Native",
                SourceApplication = "TORTETRA Engineer",
                SourceCompany = "TORTETRA nv",
                IgnoredObjects =
                    new HashSet<IgnoredObject>()
                    {
                        IgnoredObject.Members1D,
                        IgnoredObject.Nodes,
                    },
                IgnoredGroups =
                    new HashSet<IgnoredGroups>()
                    {
                        IgnoredGroups.Structure,
                        IgnoredGroups.Loads,
                    },
                Created = DateTime.UtcNow.AddDays(-10),
                LastUpdate = DateTime.UtcNow.AddDays(-2),
                NationalCode = NationalCode.NL
            };
        }
    }
}
