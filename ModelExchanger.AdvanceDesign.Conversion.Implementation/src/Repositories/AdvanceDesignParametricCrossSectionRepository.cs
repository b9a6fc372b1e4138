/*
 * Recognises parametric profile names against a fixed, ordered list of whole-name patterns. It
 * turns the integer captures into lengths in centimetres, reorders them per entry and returns them
 * as the Parameters of a Parametric cross-section with that entry's ProfileLibraryId. The first
 * matching pattern wins. The result is null when no pattern matches or a capture fails to parse.
 * Order is 1.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using GarveNor.CodeContracts;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Interfaces;
using ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories.Infrastructure;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Libraries;
using ModelExchanger.AdvanceDesign.DataAccess.Models.Subtypes;
using ModelExchanger.AnalysisDataModel.Enums;
using UnitsNet;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories
{
    public sealed class AdvanceDesignParametricCrossSectionRepository : IAdvanceDesignCrossSectionRepository
    {
        private IReadOnlyList<ParametricCrossSection> crossSections;

        public AdvanceDesignParametricCrossSectionRepository()
        {
            InitCrossSections();
        }

        private void InitCrossSections()
        {
            // Each pair is (capture index, target position). Example: R250*500 captures 250 and
            // 500, and (0,1),(1,0) give parameters [500 cm, 250 cm]. C500 has one capture placed
            // at both positions, giving [500 cm, 500 cm]. D500/10 gives [500 cm, 10 cm]. Because
            // patterns are anchored, "D500/10" does not match the plain D pattern.
            crossSections = new List<ParametricCrossSection>
            {
                new ParametricCrossSection("D([0-9]+)", ProfileLibraryId.Circle, new []{(0, 0)}), // D350
                new ParametricCrossSection("D([0-9]+)/([0-9]+)", ProfileLibraryId.Tube, new [] { (0, 0), (1, 1) }), // D500/10
                new ParametricCrossSection("R([0-9]+)\\*([0-9]+)", ProfileLibraryId.Rectangle, new [] { (0, 1), (1, 0) }), // R250*500
                new ParametricCrossSection("C([0-9]+)", ProfileLibraryId.Rectangle, new [] { (0, 0), (0, 1) }), // C500 == R500*500
            };
        }

        public AdvanceDesignStructuralCrossSection FindCrossSectionFromDefinition(AdvanceDesignCrossSectionDefinition definition)
        {
            Guard.IsNotNull(definition, nameof(definition));

            // The regex runs twice for the chosen entry, once in IsMatch and again in GetMatch, to
            // get its groups.
            ParametricCrossSection parametric = crossSections.FirstOrDefault(css => css.IsMatch(definition.Name));
            if (parametric != null)
            {
                return CreateStructuralCrossSection(parametric, parametric.GetMatch(definition.Name));
            }

            return null;
        }

        public int Order => 1;

        private AdvanceDesignStructuralCrossSection CreateStructuralCrossSection(ParametricCrossSection parametric, Match match)
        {
            AdvanceDesignStructuralCrossSection newCrossSection = new AdvanceDesignStructuralCrossSection
            {
                CrossSectionType = CrossSectionType.Parametric,
                Shape = parametric.ProfileLibraryId
            };

            try
            {
                IReadOnlyList<Length> parsedParams = ParseParametersFromMatchGroups(match);
                AddParametersToCrossSection(newCrossSection, parametric, parsedParams);
            }
            catch (System.FormatException)
            {
                return null;
            }

            return newCrossSection;
        }

        private IReadOnlyList<Length> ParseParametersFromMatchGroups(Match match)
        {
            List<Length> parsedParams = new List<Length>();
            // Group 0 is the whole match, so captures start at 1. Index 0 of parsedParams is the
            // first capture.
            for (int i = 1; i < match.Groups.Count; i++)
            {
                int value = int.Parse(match.Groups[i].Value);
                // Numbers in the name are read as centimetres: D350 gives a length of 350 cm, that
                // is 3.5 m.
                parsedParams.Add(Length.FromCentimeters(value));
            }

            return parsedParams;
        }

        private void AddParametersToCrossSection(AdvanceDesignStructuralCrossSection crossSection, ParametricCrossSection parametric, IReadOnlyList<Length> parsedParams)
        {
            // The array size comes from the number of pairs, not captures, so one capture can fill
            // several positions, as for C.
            Length[] parameters = new Length[parametric.ParamsPermutation.Count];
            // Tuple deconstruction is positional: ind takes the element declared as pos.
            foreach ((int val, int ind) in parametric.ParamsPermutation)
            {
                parameters[ind] = parsedParams[val];
            }

            crossSection.Parameters = parameters;
        }
    }
}
