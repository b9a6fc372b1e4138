/*
 * Produces a ReinforcementDesign1D result as sample data, filling each constructor argument from a
 * fixed default unless a With method has replaced it. The With methods only store values and
 * return the builder for chaining, and CreateModel reads them when the base builder builds. The
 * member name falls back to Name on each build. The section list is made on the first build from
 * this instance's magnitude and then reused by later builds, unless WithSections replaces it.
 */
using System.Collections.Generic;
using GarveNor.DataBuilders;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD.Magnitudes;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD
{
    /// <summary>
    /// Builds a ReinforcementDesign1D with one section and fixed default values.
    /// </summary>
    public sealed class ReinforcementDesign1DBuilder : BuilderBase<ReinforcementDesign1D, ReinforcementDesign1DBuilder>
    {
        /// <summary>
        /// Created once per builder instance, so every default section built here shares this one
        /// magnitude object.
        /// </summary>
        private readonly ReinforcementDesignMagnitude1D _reinforcementDesignMagnitude =
            BuilderBase<ReinforcementDesignMagnitude1D, ReinforcementDesignMagnitude1DBuilder>.Create();
            
        /// <summary>
        /// Unlike InternalForces1DBuilder, the fallback to Name is never stored back here, so a
        /// builder without a member name follows Name on every build.
        /// </summary>
        private string _memberName;
        
        /// <summary>
        /// Stays null until WithSections or the first build sets it. Passing null to WithSections
        /// makes the next build create a fresh default section.
        /// </summary>
        private IReadOnlyList<Section> _sections;
        
        private string _loadTypeName = "Snow Load";

        private Length _lcsX = Length.FromMeters(10);
        private Length _lcsY = Length.FromMeters(20);
        private Length _lcsZ = Length.FromMeters(30);

        /// <summary>
        /// This is 20 radians, not degrees, and it is not reduced to one turn.
        /// </summary>
        private Angle _lcsRotation = Angle.FromRadians(20);

        protected override string NamePrefix { get; } = "ReinforcementDesign1D";

        protected override ReinforcementDesign1D CreateModel()
        {
            // Name is used when no member name was set by WithMemberName.
            var memberName = _memberName ?? Name;
            
            // Without WithSections, one default section is built and kept for later builds from
            // this builder.
            _sections = _sections ?? new List<Section>()
            {
                BuilderBase<Section, SectionBuilder<ReinforcementDesignMagnitude1D>>.Setup()
                    .WithMagnitude(_reinforcementDesignMagnitude)
                    .Build()
            };

            // The value type is always Areas, matching the magnitude builder, which only sets Area
            // values.
            return new ReinforcementDesign1D(
                memberName,
                _loadTypeName,
                LoadGroup.Characteristic,
                ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem.Local,
                _lcsRotation,
                ModelExchanger.AnalysisDataModel.Enums.CurveLCSType.Default,
                _lcsX,
                _lcsY,
                _lcsZ,
                _sections,
                ReinforcementValueType.AsTotal
            );
        }

        /// <summary>
        /// Only the reference is stored, so later changes the caller makes to the list appear in
        /// models built afterwards.
        /// </summary>
        public ReinforcementDesign1DBuilder WithSections(IReadOnlyList<Section> sections)
        {
            _sections = sections;
            return this;
        }

        public ReinforcementDesign1DBuilder WithMemberName(string memberName)
        {
            _memberName = memberName;
            return this;
        }

        public ReinforcementDesign1DBuilder WithLoadTypeName(string loadTypeName)
        {
            _loadTypeName = loadTypeName;
            return this;
        }

        public ReinforcementDesign1DBuilder WithLcsXYZ(Length x, Length y, Length z)
        {
            _lcsX = x;
            _lcsY = y;
            _lcsZ = z;

            return this;
        }
        
        public ReinforcementDesign1DBuilder WithLcsRotation(Angle rotation)
        {
            _lcsRotation = rotation;
            return this;
        }
    }
}
