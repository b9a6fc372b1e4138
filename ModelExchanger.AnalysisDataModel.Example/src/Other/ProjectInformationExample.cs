/*
 * Returns a single project-information object whose text fields and creation time are fixed; only
 * the Id changes per run.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel.Models;

namespace ModelExchanger.AnalysisDataModel.Example.Other
{
    /// <summary>
    /// Adds the project information of the house, with a fixed creation date.
    /// </summary>
    public sealed class ProjectInformationExample : BaseExample<ProjectInformation>
    {
        protected override IReadOnlyCollection<ProjectInformation> CreateAnalysisObjects(AnalysisModel model)
        {
            // The collection holds just this one object.
            return new[]
            {
                new ProjectInformation(Guid.NewGuid(), "House")
                {
                    // These are free-text fields. Created is marked UTC, so it does not depend on
                    // the local time zone.
                    Description = "House which showcases all supported objects",
                    ProjectNumber = "HOUSE-0001",
                    Created = new DateTime(2018, 1, 1, 0, 0, 0, DateTimeKind.Utc),
                    ProjectType = "Building construction",
                    ProjectKind = "New building",
                    BuildingType = "Residential",
                    Status = "Under construction",
                    Location = "Sample Street 1, Exampletown"
                }
            };
        }
    }
}
