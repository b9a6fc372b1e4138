using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example.Other
{
    /// <summary>
    /// Adds the model information of the house: metric units, global Z vertical.
    /// </summary>
    public sealed class ModelInformationExample : BaseExample<ModelInformation>
    {
        /// <summary>
        /// Builds the object from constant values only; only its Id, which comes from Guid.NewGuid,
        /// differs from one run to the next.
        /// </summary>
        protected override IReadOnlyCollection<ModelInformation> CreateAnalysisObjects(AnalysisModel model)
        {
            // A one-element array is enough to meet the IReadOnlyCollection return type.
            return new[]
            {
                new ModelInformation(Guid.NewGuid(), "House model")
                {
                    // These descriptive fields are free text. Created carries DateTimeKind.Utc, so
                    // the stored time does not depend on the time zone of the machine that runs
                    // the example.
                    Description = "Model containing all supported objects",
                    LevelOfDetail = "Detailed",
                    Status = "In progress",
                    Owner = "Example owner",
                    RevisionNumber = "1",
                    Created = new DateTime(2018, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                    SourceType = "Software",
                    SourceApplication = "ModelExchanger example",
                    GlobalCoordinateSystem = GlobalCoordinateSystem.ZVertical,
                    LocalCoordinateSystem = LocalCoordinateSystem.Default,
                    SystemOfUnits = SystemOfUnits.Metric
                }
            };
        }
    }
}
