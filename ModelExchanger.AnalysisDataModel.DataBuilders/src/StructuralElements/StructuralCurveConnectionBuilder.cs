using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    /// <summary>
    /// Builds a line support on either a beam or a rib, never both; the setters for one clear the
    /// other.
    /// </summary>
    public sealed class StructuralCurveConnectionBuilder
        : BaseSupportBuilder<StructuralCurveConnection, Pressure?, RotationalStiffnessPerLength?, StructuralCurveConnectionBuilder>
    {
        private StructuralCurveMember member = StructuralCurveMemberBuilder.Create();
        private StructuralCurveMemberRib memberRib;
        /// <summary>
        /// Relative from 0 to 1 means the default support covers the whole beam.
        /// </summary>
        private CoordinateDefinition coordinateDefinition = CoordinateDefinition.Relative;
        private CoordinateSystem coordinateSystem;
        private Origin origin;
        private double? startPointRelative = 0;
        private double? endPointRelative = 1;
        private Length? startPointAbsolute;
        private Length? endPointAbsolute;
        private Guid? parentId;

        protected override string NamePrefix => "Slb";

        /// <summary>
        /// The beam is checked first; since the setters clear each other, at most one of the two is
        /// set.
        /// </summary>
        protected override StructuralCurveConnection CreateSupport()
        {
            StructuralCurveConnection support;

            if (member != null)
            {
                support = new StructuralCurveConnection(Id, Name, member);
            }
            else if (memberRib != null)
            {
                support = new StructuralCurveConnection(Id, Name, memberRib);
            }
            else
            {
                // Reached only when the last setter was given null, because the default beam is
                // otherwise always present.
                throw new Exception($"You must provide a {nameof(StructuralCurveMember)} or a {nameof(StructuralCurveMemberRib)} in order to build a {nameof(StructuralCurveConnection)}");
            }

            // Coordinates for both definitions are copied as stored, so values kept with
            // allowInvalidValues reach the model.
            support.CoordinateDefinition = coordinateDefinition;
            support.Origin = origin;
            support.StartPointRelative = startPointRelative;
            support.EndPointRelative = endPointRelative;
            support.StartPointAbsolute = startPointAbsolute;
            support.EndPointAbsolute = endPointAbsolute;
            support.CoordinateSystem = coordinateSystem;
            support.ParentId = parentId;

            return support;
        }

        /// <summary>
        /// Set the beams or collection of beams that support the member
        /// </summary>
        /// <param name="beam">Beams</param>
        /// <remarks>This method replaces the value for <see cref="StructuralCurveConnectionBuilder.WithMemberRib"/></remarks>
        public StructuralCurveConnectionBuilder WithMember(StructuralCurveMember beam)
        {
            member = beam;
            memberRib = null;
            return this;
        }

        /// <summary>
        /// Set the beams or collection of beams that support the member
        /// </summary>
        /// <param name="rib">Beam rib</param>
        /// <remarks>This method replaces the value for <see cref="StructuralCurveConnectionBuilder.WithMember"/></remarks>
        public StructuralCurveConnectionBuilder WithMemberRib(StructuralCurveMemberRib rib)
        {
            member = null;
            memberRib = rib;
            return this;
        }

        /// <summary>
        /// Set the position on which the beam is supported by the member
        /// </summary>
        /// <param name="definition">Coordinate definition</param>
        /// <param name="origin">Support origin</param>
        /// <param name="start">Start parameter. When using a <see cref="CoordinateDefinition.Relative"/>
        ///                     it indicates the initial relative coordinate on the beam; values go from 0 to 1.
        ///                     With <see cref="CoordinateDefinition.Absolute"/>, it indicates the initial
        ///                     coordinate x given in meters from <see cref="Origin.Start"/> to <see cref="Origin.End"/> </param>
        /// <param name="end">End parameter. When using a <see cref="CoordinateDefinition.Relative"/>
        ///                     it indicates the final relative coordinate on the beam; values go from 0 to 1.
        ///                     With <see cref="CoordinateDefinition.Absolute"/>, it indicates the final
        ///                     coordinate x given in meters from <see cref="Origin.Start"/> to <see cref="Origin.End"/> </param>
        /// <param name="allowInvalidValues">Indicates if you want to keep the values of the other coordinate
        ///                definition instead of clearing them.</param>
        public StructuralCurveConnectionBuilder WithPosition(
            CoordinateDefinition definition,
            Origin origin,
            double start,
            double end,
            bool allowInvalidValues = false)
        {
            // The definition and origin are always replaced, even when allowInvalidValues keeps
            // the other definition's values.
            coordinateDefinition = definition;
            this.origin = origin;

            if (definition == CoordinateDefinition.Relative)
            {
                startPointRelative = start;
                endPointRelative = end;

                if (!allowInvalidValues)
                {
                    startPointAbsolute = null;
                    endPointAbsolute = null;
                }
            }
            else
            {
                // With allowInvalidValues, the old relative values stay beside the new absolute
                // ones, for example the default 0 and 1.
                if (!allowInvalidValues)
                {
                    startPointRelative = null;
                    endPointRelative = null;
                }
                
                // Absolute values are always taken as meters.
                startPointAbsolute = Length.FromMeters(start);
                endPointAbsolute = Length.FromMeters(end);
            }

            return this;
        }

        /// <summary>
        /// Set the coordinate system that holds the beam and the loads
        /// </summary>
        /// <param name="value">Coordinate system linked to a <see cref="StructuralCurveMember"/>.</param>
        public StructuralCurveConnectionBuilder WithCoordinateSystem(CoordinateSystem value)
        {
            coordinateSystem = value;
            return this;
        }

        public StructuralCurveConnectionBuilder WithParentId(Guid? value)
        {
            parentId = value;
            return this;
        }
    }
}
