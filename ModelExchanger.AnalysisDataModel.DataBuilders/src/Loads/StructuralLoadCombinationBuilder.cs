/*
 * Builds StructuralLoadCombination objects from a list of entries, each holding a load case, a
 * factor and a multiplier. WithCombination and WithRandomCombination append entries, and
 * CreateModel adds one random entry if none were added, so a combination is never built empty.
 * Category and national standard stay paired: choosing a standard forces the national-standard
 * category, and choosing a category clears the standard.
 */
using System.Collections.Generic;
using System.Linq;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public sealed class StructuralLoadCombinationBuilder
        : BuilderBase<StructuralLoadCombination, StructuralLoadCombinationBuilder>
    {
        /// <summary>
        /// Entries only accumulate; each With*Combination call adds to what earlier calls left.
        /// </summary>
        private List<StructuralLoadCombinationData> data = new List<StructuralLoadCombinationData>();
        private LoadCaseCombinationCategory category = LoadCaseCombinationCategory.AccordingNationalStandard;

        /// <summary>
        /// By default the national-standard category is paired with EnUlsSetB, and type stays null
        /// unless WithType is called.
        /// </summary>
        private LoadCaseCombinationStandard? standard
            = LoadCaseCombinationStandard.EnUlsSetB;

        private string description = "Load combination description";
        private LoadCaseCombinationType? type;

        protected override string NamePrefix => "CO";

        protected override StructuralLoadCombination CreateModel()
        {
            if (data.Any() == false)
            {
                // The random entry goes into data itself, so it stays in this builder for any
                // later build.
                WithRandomCombination();
            }

            return new StructuralLoadCombination(Id, Name, category, data)
            {
                Description = description, NationalStandard = standard,
                Type = type
            };
        }

        public StructuralLoadCombinationBuilder WithCombination(StructuralLoadCase loadCase, double factor, double multiplier)
        {
            data.Add(new StructuralLoadCombinationData(loadCase, factor, multiplier));
            return this;
        }

        public StructuralLoadCombinationBuilder WithRandomCombination()
        {
            // The entry uses a fresh default load case. Factor and multiplier are each the product
            // of an integer from Random.Next(0, 10) and a fraction from Random.NextDouble().
            data.Add(new StructuralLoadCombinationData( 

                StructuralLoadCaseBuilder.Create(), Random.Next(0, 10) * Random.NextDouble(), 
                Random.Next(0, 10) * Random.NextDouble()));
            return this;
        }

        public StructuralLoadCombinationBuilder WithDescription(string value)
        {
            description = value;
            return this;
        }

        /// <summary>
        /// This also sets the category to according national standard, the one category that
        /// takes a national standard.
        /// </summary>
        public StructuralLoadCombinationBuilder WithNationalStandard(LoadCaseCombinationStandard? value)
        {
            category = LoadCaseCombinationCategory.AccordingNationalStandard;
            standard = value;
            return this;
        }

        /// <summary>
        /// Setting the category resets standard to null, so calling this after WithNationalStandard
        /// discards the standard; the later call decides the final pair.
        /// </summary>
        public StructuralLoadCombinationBuilder WithCategory(LoadCaseCombinationCategory value)
        {
            category = value;
            standard = default;
            return this;
        }

        public StructuralLoadCombinationBuilder WithType(LoadCaseCombinationType value)
        {
            type = value;
            return this;
        }
    }
}
