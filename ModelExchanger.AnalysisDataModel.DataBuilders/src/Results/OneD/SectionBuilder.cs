/*
 * Builds Section results that pair an x position with a magnitude of type TMagnitude. Both can be
 * set; otherwise fallbacks are used.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.Shared.Models.Results;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD
{
    [Obsolete]
    public sealed class SectionBuilder<TMagnitude> : BuilderBase<Section, SectionBuilder<TMagnitude>>
        where TMagnitude : IMagnitude, new()
    {
        /// <summary>
        /// Made once per builder through the parameterless constructor, so every section built
        /// before WithMagnitude shares this instance.
        /// </summary>
        private TMagnitude _magnitude = new TMagnitude();
        private Length? _x = null;

        protected override string NamePrefix { get; } = "Section";

        protected override Section CreateModel()
        {
            // Without WithXPosition the position is ObjectCount in metres, e.g. 3 m when
            // ObjectCount is 3.
            return new Section(_x ?? Length.FromMeters(ObjectCount), _magnitude);
        }

        public SectionBuilder<TMagnitude> WithMagnitude(TMagnitude magnitude)
        {
            _magnitude = magnitude;
            return this;
        }

        public SectionBuilder<TMagnitude> WithXPosition(Length x)
        {
            _x = x;
            return this;
        }
    }
}
