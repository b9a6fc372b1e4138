/*
 * Collects the settings of a line load that acts along a curve, then in CreateModel copies them
 * onto an object that a derived builder creates through CreateObject. Each With method stores one
 * setting and returns the builder cast to TBuilder, so calls chain while keeping the derived
 * builder's type. WithValue picks the distribution from whether an end value is given.
 * WithPosition keeps the relative and absolute positions exclusive unless invalid values are
 * allowed. Unset fields give a uniform load in global coordinates, placed relatively from 0 to 1.
 */
namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base
{
    using System;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Loads;

    using GarveNor;
    using GarveNor.DataBuilders;
    using UnitsNet;

    /// <summary>
    /// TBuilder must be the derived builder itself, because every With method casts this to
    /// TBuilder and that cast fails for any other type.
    /// </summary>
    public abstract class StructuralCurveActionBaseBuilder<TObject, TDirection, TValue, TBuilder> : BuilderBase<TObject, TBuilder>
        where TObject : StructuralCurveActionAbstract<TDirection, TValue>
        where TDirection : Enum
        where TValue : struct, IQuantity
        where TBuilder : StructuralCurveActionBaseBuilder<TObject, TDirection, TValue, TBuilder>, new()
    {
        /// <summary>
        /// Starts as a fresh load case from its builder. CreateModel does not copy it; it is
        /// protected so derived builders can read it.
        /// </summary>
        protected StructuralLoadCase LoadCase = StructuralLoadCaseBuilder.Create();

        /// <summary>
        /// Protected and normally changed only through WithValue. Uniform matches the default null
        /// value2.
        /// </summary>
        protected CurveDistribution Distribution = CurveDistribution.Uniform;

        private CoordinateSystem system = CoordinateSystem.Global;

        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        protected override string NamePrefix => "LF";

        private TDirection actionDirection;

        private Origin origin;

        private TValue value1;

        private TValue? value2;

        /// <summary>
        /// The relative start and end default to 0 and 1. The absolute bounds stay null until an
        /// absolute position is given.
        /// </summary>
        private double? relativeStart = 0.0;

        private double? relativeEnd = 1.0;

        private Location location = Location.Length;

        private CoordinateDefinition coordinateDefinition = CoordinateDefinition.Relative;

        private Length? absoluteStart = null;

        private Length? absoluteEnd = null;

        private ExtentOfForceOnBeam extent = ExtentOfForceOnBeam.Full;

        private Guid? parentId = null;

        public TBuilder WithLoadCase(StructuralLoadCase loadCase)
        {
            LoadCase = loadCase;
            return (TBuilder)this;
        }

        public TBuilder WithDirection(TDirection value)
        {
            this.actionDirection = value;
            return (TBuilder)this;
        }

        /// <summary>
        /// This establishes if the load is uniform or varying. Additionally it sets the value of the line action. 
        /// </summary>
        /// <param name="value1">Applicable for all Distributions.</param>
        /// <param name="value2">Only applicable for linear varying load distribution (end load).</param>
        /// <returns>The builder.</returns>
        public TBuilder WithValue(TValue value1, TValue? value2 = null)
        {
            this.value1 = value1;
            this.value2 = value2;
            // Example: WithValue(a) gives Uniform and WithValue(a, b) gives Trapezoidal. Calling
            // WithValue(a) again clears value2 and goes back to Uniform.
            this.Distribution = this.value2 == null ? CurveDistribution.Uniform : CurveDistribution.Trapezoidal;
            return (TBuilder)this;
        }

        public TBuilder WithCoordinateSystem(CoordinateSystem value)
        {
            this.system = value;
            return (TBuilder)this;
        }

        public TBuilder WithOrigin(Origin value)
        {
            this.origin = value;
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

        public TBuilder WithLocation(Location value)
        {
            this.location = value;
            return (TBuilder)this;
        }
        
        /// <summary>
        /// Strict form: the position pair of the other coordinate definition is reset to null.
        /// </summary>
        public TBuilder WithPosition(CoordinateDefinition definition, double start, double end)
        {
            return WithPosition(definition, start, end, false);
        }

        public TBuilder WithPosition(CoordinateDefinition definition, double start, double end, bool allowInvalidValues)
        {
            this.coordinateDefinition = definition;

            // Relative values are stored unchanged as fractions, while absolute values are read as
            // meters. With allowInvalidValues false, the other pair is reset to null so the model
            // carries only one form. With true, the other pair is kept, so both pairs can reach
            // the model.
            if (definition == CoordinateDefinition.Relative)
            {
                relativeStart = start;
                relativeEnd = end;

                if (!allowInvalidValues)
                {
                    absoluteStart = default;
                    absoluteEnd = default;
                }
            }
            else
            {
                if (!allowInvalidValues)
                {
                    relativeStart = default;
                    relativeEnd = default;
                }

                // Example: start 0.5 and end 2 become 0.5 m and 2 m.
                absoluteStart = Length.FromMeters(start);
                absoluteEnd = Length.FromMeters(end);
            }

            return (TBuilder)this;
        }

        public TBuilder WithExtent(ExtentOfForceOnBeam value)
        {
            this.extent = value;
            return (TBuilder)this;
        }

        public TBuilder WithParentId(Guid? value)
        {
            this.parentId = value;
            return (TBuilder)this;
        }

        protected override TObject CreateModel()
        {
            var model = CreateObject();

            // Positions and values are passed through as given, with no range or ordering checks
            // in this builder.
            model.CoordinateDefinition = coordinateDefinition;
            model.CoordinateSystem = this.system;
            model.Direction = actionDirection;
            model.Distribution = Distribution;
            model.Location = location;
            model.Type = type;

            model.EndPointAbsolute = absoluteEnd;
            model.EndPointRelative = relativeEnd;
            model.Extent = extent;
            model.Origin = origin;

            model.StartPointAbsolute = absoluteStart;
            model.StartPointRelative = relativeStart;

            model.Value1 = this.value1;
            model.Value2 = this.value2;
            model.ParentId = parentId;

            return model;
        }

        /// <summary>
        /// Each derived builder returns the concrete object, and CreateModel then overwrites the
        /// properties listed above on it.
        /// </summary>
        protected abstract TObject CreateObject();
    }
}
