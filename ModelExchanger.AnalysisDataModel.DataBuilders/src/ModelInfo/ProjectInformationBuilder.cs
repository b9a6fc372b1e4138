/*
 * Builds ProjectInformation records with one configurable description and fixed placeholder values
 * for number, type, kind, building type, status and location.
 */
using GarveNor.DataBuilders;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.ModelInfo
{
    public sealed class ProjectInformationBuilder : BuilderBase<ProjectInformation, ProjectInformationBuilder>
    {
        private string description = "My project description";

        protected override string NamePrefix { get; } = "PI";

        protected override ProjectInformation CreateModel()
        {
            return new ProjectInformation(Id, Name)
            {
                Description = description,
                ProjectNumber = "PROJ-1234",
                ProjectType = "Undefined",
                ProjectKind = "Undefined",
                BuildingType = "Undefined",
                Status = "Undefined",
                Location = "ProjectInformation",
            };
        }

        /// <summary>
        /// Replaces the description for all later builds from this builder; a null value is stored
        /// as given.
        /// </summary>
        public ProjectInformationBuilder WithDescription(string value)
        {
            description = value;
            return this;
        }
    }
}
