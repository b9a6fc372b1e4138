/*
 * Builds a pressure load for a load case that targets a surface member, a region of one, or a load
 * distribution. The three target fields form a one-of choice: each target setter clears the other
 * two, and CreateModel checks them in a fixed order and passes the first non-null one to the
 * matching constructor. Direction, coordinate system, type, location and parent id do not depend
 * on the target and are assigned after construction. With no setters called, the result is a 2
 * kN/m² load along Z on a newly created surface member in a newly created load case, of standard
 * type.
 */
using GarveNor;
using GarveNor.DataBuilders;

using ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;

using System;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    /// <summary>
    /// Surface load applied to exactly one target: a whole surface, a region of one, or a load
    /// distribution. The default target is a fresh surface member.
    /// </summary>
    public class StructuralSurfaceActionBuilder : BuilderBase<StructuralSurfaceAction, StructuralSurfaceActionBuilder>
    {
        private StructuralLoadCase loadCase = BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>.Create();
        /// <summary>
        /// This is the only target with a default; region and distribution start null, so a builder
        /// that never calls a target setter builds on this surface.
        /// </summary>
        private StructuralSurfaceMember surface = BuilderBase<StructuralSurfaceMember, StructuralSurfaceMemberBuilder>.Create();
        private StructuralSurfaceMemberRegion region;
        private StructuralSurfaceActionDistribution distribution;
        private ActionDirection direction = ActionDirection.Z;
        private CoordinateSystem coordinateSystem;
        /// <summary>
        /// The value is held as a UnitsNet Pressure, so WithValue accepts any pressure unit and 2
        /// kN/m² is only the default magnitude.
        /// </summary>
        private Pressure value = Pressure.FromKilonewtonsPerSquareMeter(2);
        /// <summary>
        /// The FlexibleEnum wrapper is built either from an ActionLoadType or, through the string
        /// overload of WithType, from a string.
        /// </summary>
        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);
        private Location location = Location.Length;
        /// <summary>
        /// This is null by default and is copied to the model as it stands.
        /// </summary>
        private Guid? parentId;

        protected override string NamePrefix => "SF";

        public StructuralSurfaceActionBuilder WithLoadCase(StructuralLoadCase loadCase)
        {
            this.loadCase = loadCase;
            return this;
        }

        /// <summary>
        /// Each target setter nulls the other two, so the last call decides the target.
        /// </summary>
        public StructuralSurfaceActionBuilder WithSurface(StructuralSurfaceMember surface)
        {
            this.surface = surface;
            region = null;
            distribution = null;
            return this;
        }

        /// <summary>
        /// Clears the default surface too; without that CreateModel would still pick the surface
        /// first.
        /// </summary>
        public StructuralSurfaceActionBuilder WithRegion(StructuralSurfaceMemberRegion value)
        {
            region = value;
            surface = null;
            distribution = null;
            return this;
        }

        public StructuralSurfaceActionBuilder WithDistribution(StructuralSurfaceActionDistribution value)
        {
            distribution = value;
            region = null;
            surface = null;
            return this;
        }

        public StructuralSurfaceActionBuilder WithDirection(ActionDirection value)
        {
            direction = value;
            return this;
        }

        public StructuralSurfaceActionBuilder WithValue(Pressure value)
        {
            this.value = value;
            return this;
        }

        public StructuralSurfaceActionBuilder WithCoordinateSystem(CoordinateSystem value)
        {
            coordinateSystem = value;
            return this;
        }

        public StructuralSurfaceActionBuilder WithType(ActionLoadType value)
        {
            type = new FlexibleEnum<ActionLoadType>(value);
            return this;
        }

        /// <summary>
        /// The string goes to the FlexibleEnum constructor in place of an enum value.
        /// </summary>
        public StructuralSurfaceActionBuilder WithType(string value)
        {
            type = new FlexibleEnum<ActionLoadType>(value);
            return this;
        }

        public StructuralSurfaceActionBuilder WithLocation(Location value)
        {
            location = value;
            return this;
        }

        /// <summary>
        /// Because the parameter is nullable, passing null clears a parent id set earlier.
        /// </summary>
        public StructuralSurfaceActionBuilder WithParentId(Guid? value)
        {
            parentId = value;
            return this;
        }

        /// <summary>
        /// Targets are tried in the order surface, region, distribution. Passing null to the last
        /// target setter leaves none set and the build throws.
        /// </summary>
        protected override StructuralSurfaceAction CreateModel()
        {
            // This starts null; every branch below either assigns it or throws, so the property
            // assignments after the branches never see null.
            StructuralSurfaceAction solution = null;

            // Example: after WithRegion(r) and then WithSurface(s), the region has been cleared,
            // so this branch builds on s.
            if (surface != null)
            {
                solution = new StructuralSurfaceAction(
                    Id,
                    Name,
                    value,
                    surface,
                    loadCase);
            }
            else if (region != null)
            {
                solution = new StructuralSurfaceAction(
                    Id,
                    Name,
                    value,
                    region,
                    loadCase);
            }
            else if (distribution != null)
            {
                solution = new StructuralSurfaceAction(
                    Id,
                    Name,
                    value,
                    distribution,
                    loadCase);
            }
            else
            {
                // The exception is thrown before any property is set, so no partly configured
                // model is returned.
                throw new NotSupportedException("You must configure either a surface, region or distribution for a surface load");
            }

            // These are set after construction, for whichever target was used.
            solution.CoordinateSystem = coordinateSystem;
            // Direction is Z unless WithDirection changed it, and it is applied the same way for
            // every target.
            solution.Direction = direction;
            solution.Location = location;
            solution.Type = type;
            solution.ParentId = parentId;
            return solution;
        }
    }
}
