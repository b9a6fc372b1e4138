/*
 * Collects the settings of a point force and copies them onto the object that a derived builder
 * returns from CreateSpecificModel. The force takes one of two exclusive forms. One is a scalar
 * Value with an axis Direction. The other is three force components with Direction set to Vector.
 * WithValue and WithDirectionVector each clear the other form. CreateModel is sealed, so derived
 * builders only create the object and cannot skip the shared assignments.
 */
namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base
{
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Loads;

    using GarveNor;
    using GarveNor.DataBuilders;
    using UnitsNet;

    public abstract class StructuralPointActionBaseBuilder<TStructuralPointAction, TBuilder> : BuilderBase<TStructuralPointAction, TBuilder>
        where TStructuralPointAction : StructuralPointLoadBase<Force, ActionDirection>, IHasLoadDirectionVector<Force>
        where TBuilder : StructuralPointActionBaseBuilder<TStructuralPointAction, TBuilder>, new()
    {
        protected StructuralLoadCase LoadCase { get; set; } = StructuralLoadCaseBuilder.Create();

        /// <summary>
        /// Defaults to -5 kN along X. CreateModel does not assign Value; it is protected so derived
        /// builders can use it.
        /// </summary>
        protected Force Value { get; set; } = Force.FromKilonewtons(-5);

        protected ActionDirection Direction { get; set; } = ActionDirection.X;

        private Force? directionX;

        private Force? directionY;

        private Force? directionZ;

        private CoordinateSystem coordinateSystem = CoordinateSystem.Global;

        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        protected override string NamePrefix => "F";

        public TBuilder WithLoadCase(StructuralLoadCase item)
        {
            LoadCase = item;
            return (TBuilder)this;
        }

        /// <summary>
        /// Choosing Vector here does not set any components, so they keep their current values,
        /// which are null unless WithDirectionVector was called.
        /// </summary>
        public TBuilder WithDirection(ActionDirection value)
        {
            Direction = value;
            return (TBuilder)this;
        }

        public TBuilder WithCoordinateSystem(CoordinateSystem value)
        {
            this.coordinateSystem = value;
            return (TBuilder)this;
        }

        public TBuilder WithType(ActionLoadType value)
        {
            type = new FlexibleEnum<ActionLoadType>(value);
            return (TBuilder)this;
        }

        public TBuilder WithType(string value)
        {
            type = new FlexibleEnum<ActionLoadType>(value);
            return (TBuilder)this;
        }

        /// <summary>
        /// Setting a scalar value clears the vector components so that the two forms are not mixed.
        /// A direction of Vector goes back to the default X.
        /// </summary>
        public TBuilder WithValue(Force value)
        {
            this.Value = value;
            // Example: after WithDirectionVector, Direction is Vector, and WithValue(2 kN) then
            // resets it to X and clears the three components. Any other direction is kept as it
            // is.
            Direction = Direction == ActionDirection.Vector ? ActionDirection.X : Direction;
            directionX = null;
            directionY = null;
            directionZ = null;
            return (TBuilder)this;
        }

        protected sealed override TStructuralPointAction CreateModel()
        {
            var res = CreateSpecificModel();

            res.CoordinateSystem = coordinateSystem;
            res.Direction = Direction;
            res.DirectionVectorX = directionX;
            res.DirectionVectorY = directionY;
            res.DirectionVectorZ = directionZ;
            res.Type = type;
            return res;
        }

        protected abstract TStructuralPointAction CreateSpecificModel();

        public TBuilder WithDirectionVector(Force x, Force y, Force z)
        {
            this.Direction = ActionDirection.Vector;
            this.directionX = x;
            this.directionY = y;
            this.directionZ = z;
            // Value is zeroed so that only the three components describe the force.
            this.Value = Force.Zero;

            return (TBuilder)this;
        }
    }
}
