/*
 * Builds InternalForces1D results for one member from fields that the With methods overwrite. The
 * sections default to a list made once per builder by a SectionBuilder holding one shared
 * magnitude. The load group, coordinate system and LCS type are fixed in CreateModel. The member
 * name falls back to Name at the first build.
 */
using System;
using System.Collections.Generic;
using UnitsNet;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD.Magnitudes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD
{
    [Obsolete]
    public sealed class InternalForces1DBuilder : BuilderBase<InternalForces1D, InternalForces1DBuilder>
    {
        /// <summary>
        /// Static, so one magnitude object is shared by every builder instance and every default
        /// section.
        /// </summary>
        private static readonly InternalForcesMagnitude1D InternalForcesMagnitude = BuilderBase<InternalForcesMagnitude1D, InternalForcesMagnitude1DBuilder>.Create();

        private string _memberName;

        /// <summary>
        /// Built when the builder is created, so all models from one builder share this list unless
        /// WithSections replaces it.
        /// </summary>
        private IReadOnlyList<Section> _sections = BuilderBase<Section, SectionBuilder<InternalForcesMagnitude1D>>.Setup().WithMagnitude(InternalForcesMagnitude).QuickBuild(10, 1);

        private string _loadTypeName = "LC1";

        /// <summary>
        /// The default LCS coordinates are 10, 20 and 30 m, and WithLcsXYZ replaces all three
        /// together.
        /// </summary>
        private Length _lcsX = Length.FromMeters(10);
        private Length _lcsY = Length.FromMeters(20);
        private Length _lcsZ = Length.FromMeters(30);

        private Angle _lcsRotation = Angle.FromRadians(20);

        protected override string NamePrefix { get; } = "InternalForces1D";

        protected override InternalForces1D CreateModel()
        {
            // Without WithMemberName the member name is filled from Name and then kept for
            // later builds from this builder, as in Deformation1DBuilder.
            _memberName = _memberName ?? Name;

            return new InternalForces1D(
                _memberName,
                _loadTypeName,
                LoadGroup.Characteristic,
                ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem.Local,
                _lcsRotation,
                ModelExchanger.AnalysisDataModel.Enums.CurveLCSType.Default,
                _lcsX,
                _lcsY,
                _lcsZ,
                _sections
            );
        }

        /// <summary>
        /// The builder keeps the given list reference and passes it to every later build.
        /// </summary>
        public InternalForces1DBuilder WithSections(IReadOnlyList<Section> sections)
        {
            _sections = sections;
            return this;
        }

        /// <summary>
        /// A name set here stops CreateModel from using Name. Passing null brings back the fallback
        /// at the next build.
        /// </summary>
        public InternalForces1DBuilder WithMemberName(string memberName)
        {
            _memberName = memberName;
            return this;
        }

        public InternalForces1DBuilder WithLoadTypeName(string loadTypeName)
        {
            _loadTypeName = loadTypeName;
            return this;
        }

        public InternalForces1DBuilder WithLcsXYZ(Length x, Length y, Length z)
        {
            _lcsX = x;
            _lcsY = y;
            _lcsZ = z;

            return this;
        }
        
        public InternalForces1DBuilder WithLcsRotation(Angle rotation)
        {
            _lcsRotation = rotation;
            return this;
        }
    }
}
