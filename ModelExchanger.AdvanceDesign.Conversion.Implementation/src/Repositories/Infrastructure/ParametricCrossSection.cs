/*
 * Pairs a name pattern with a profile library id and a mapping from capture index to parameter
 * position. The pattern is wrapped in ^ and $, so only whole names match.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.AdvanceDesign.Conversion.Implementation.Repositories.Infrastructure
{
    internal sealed class ParametricCrossSection
    {
        public ParametricCrossSection(string regexExpression, ProfileLibraryId profileLibraryId, IReadOnlyList<(int val, int pos)> paramsPermutation)
        {
            RegexExpression = regexExpression;
            ProfileLibraryId = profileLibraryId;
            ParamsPermutation = paramsPermutation;

            // Built once per entry and reused by every IsMatch and GetMatch call. With anchoring,
            // "D([0-9]+)" matches "D350" but not "D350/10".
            Regex = new Regex($"^{RegexExpression}$");
        }

        public Match GetMatch(string name)
        {
            return Regex.Match(name);
        }

        public bool IsMatch(string name)
        {
            Match match = Regex.Match(name);
            return match.Success;
        }

        public string RegexExpression { get; }

        public ProfileLibraryId ProfileLibraryId { get; }

        /// <summary>
        /// Each pair maps a capture index (0 for the first group after the whole match) to a
        /// position in the resulting parameter array.
        /// </summary>
        public IReadOnlyList<(int val, int pos)> ParamsPermutation { get; }

        private Regex Regex { get; }
    }
}
