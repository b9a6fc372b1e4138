/*
 * Builds Deformation1D objects with a fixed load group, local coordinate system and default curve
 * LCS type. The member name, load type name, LCS offsets, rotation and section list can be
 * overridden through chained setters, each returning the same builder. CreateModel passes the
 * current field values straight into the Deformation1D constructor and falls back to the builder's
 * Name when no member name was set.
 */
using System.Collections.Generic;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD.Magnitudes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.Results.OneD.Magnitudes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD
{
    /// <summary>
    /// <see cref="Deformation1D"/> builder implementation
    /// </summary>
    public sealed class Deformation1DBuilder :
        BuilderBase<Deformation1D, Deformation1DBuilder>
    {
        /// <summary>
        /// Static, so every Deformation1DBuilder's default section list is built around this single
        /// magnitude instance, created once for the type.
        /// </summary>
        private static readonly DeformationMagnitude1D DeformationMagnitude = BuilderBase<DeformationMagnitude1D, DeformationMagnitude1DBuilder>.Create();

        /// <summary>
        /// Default section list, used unless WithSections replaces it. WithSections stores the
        /// given reference as is, null included.
        /// </summary>
        private IReadOnlyList<Section> _sections = BuilderBase<Section, SectionBuilder<DeformationMagnitude1D>>.Setup().WithMagnitude(DeformationMagnitude).QuickBuild(10, 1);

        private string _memberName;
        private string _loadTypeName = "Snow Load";

        /// <summary>
        /// The default LCS values are 10 m, 20 m and 30 m, and the default rotation is 20 radians,
        /// not degrees.
        /// </summary>
        private Length _lcsX = Length.FromMeters(10);
        private Length _lcsY = Length.FromMeters(20);
        private Length _lcsZ = Length.FromMeters(30);
        private Angle _lcsRotation = Angle.FromRadians(20);

        protected override string NamePrefix => "Deformation1D";

        protected override Deformation1D CreateModel()
        {
            // The fallback is written back into the field, so later builds from this builder reuse
            // that first name instead of reading Name again.
            _memberName = _memberName ?? Name;

            Deformation1D result = new Deformation1D(
                _memberName,
                _loadTypeName,
                LoadGroup.Characteristic,
                CoordinateSystem.Local,
                _lcsRotation,
                CurveLCSType.Default,
                _lcsX,
                _lcsY,
                _lcsZ,
                _sections);

            return result;
        }

        /// <summary>
        /// Sets the sections
        /// </summary>
        public Deformation1DBuilder WithSections(IReadOnlyList<Section> sections)
        {
            _sections = sections;
            return this;
        }

        /// <summary>
        /// Sets the member name
        /// </summary>
        public Deformation1DBuilder WithMemberName(string memberName)
        {
            _memberName = memberName;
            return this;
        }

        /// <summary>
        /// Sets the load type name
        /// </summary>
        public Deformation1DBuilder WithLoadTypeName(string loadTypeName)
        {
            _loadTypeName = loadTypeName;
            return this;
        }

        /// <summary>
        /// Sets the LCS values
        /// </summary>
        public Deformation1DBuilder WithLcsXYZ(Length x, Length y, Length z)
        {
            _lcsX = x;
            _lcsY = y;
            _lcsZ = z;
            return this;
        }

        /// <summary>
        /// Sets the LCS rotation value
        /// </summary>
        public Deformation1DBuilder WithLcsRotation(Angle rotation)
        {
            _lcsRotation = rotation;
            return this;
        }
    }
}
