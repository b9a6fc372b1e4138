/*
 * Builds StructuralCurveActionFree loads on free curves from builder fields that the With methods
 * overwrite and CreateModel reads. The direction picks the constructor path. A Vector direction
 * passes a zero magnitude and carries the load in six direction-vector fields, while other
 * directions pass one or two ForcePerLength values. WithValue and WithDirectionVector both write
 * the shared value and distribution fields, so the order of calls decides what is built.
 */
using System;
using System.Collections.Generic;
using UnitsNet;
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public class StructuralCurveActionFreeBuilder : BuilderBase<StructuralCurveActionFree, StructuralCurveActionFreeBuilder>
    {
        /// <summary>
        /// Defaults to Z, so a builder used without WithDirection or WithDirectionVector takes the
        /// non-vector path in CreateModel with _value1.
        /// </summary>
        private ActionDirection _direction = ActionDirection.Z;

        /// <summary>
        /// Until WithValue or WithDirectionVector is called, this keeps the enum's default value,
        /// Uniform.
        /// </summary>
        private CurveDistribution _distribution;

        /// <summary>
        /// Default magnitude of -3 kN/m for the first or only value; WithDirectionVector resets it
        /// to zero.
        /// </summary>
        private ForcePerLength _value1 = ForcePerLength.FromKilonewtonsPerMeter(-3);

        /// <summary>
        /// Null means a single value, and CreateModel then uses the one-value constructor.
        /// </summary>
        private ForcePerLength? _value2;

        private Location _location;

        private Length? _validityFrom;

        private Length? _validityTo;

        private ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem _coordinateSystem;

        /// <summary>
        /// Only WithDirectionVector fills these components, and CreateModel copies all six to the
        /// model whatever the direction.
        /// </summary>
        private ForcePerLength? vectorX1;
        private ForcePerLength? vectorY1;
        private ForcePerLength? vectorZ1;
        private ForcePerLength? vectorX2;
        private ForcePerLength? vectorY2;
        private ForcePerLength? vectorZ2;

        /// <summary>
        /// One default curve is built when the builder is created, and WithCurves replaces the
        /// whole list with the given array.
        /// </summary>
        private IReadOnlyList<Curve<Coordinate>> _curves = new Curve<Coordinate>[]
        {
            BuilderBase<Curve<Coordinate>, CurveBuilder<Coordinate>>.Create(),
        };

        /// <summary>
        /// Default load case built once per builder and shared by every model built until
        /// WithLoadCase is called.
        /// </summary>
        private ModelExchanger.AnalysisDataModel.Loads.StructuralLoadCase _loadCase = BuilderBase<ModelExchanger.AnalysisDataModel.Loads.StructuralLoadCase, StructuralLoadCaseBuilder>.Create();

        /// <summary>
        /// Holds either an ActionLoadType value or the string passed to the text overload of
        /// WithType.
        /// </summary>
        private FlexibleEnum<ActionLoadType> _loadType = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        private ModelExchanger.AnalysisDataModel.Enums.Validity _validity = ModelExchanger.AnalysisDataModel.Enums.Validity.Both;

        protected override string NamePrefix { get; } = "SF";
        
        protected override StructuralCurveActionFree CreateModel()
        {
            StructuralCurveActionFree target;
            if (_direction == ActionDirection.Vector)
            {
                // In vector mode the magnitude passed is zero, and the load is described by the
                // direction-vector properties set below.
                target = new StructuralCurveActionFree(Id, Name, _loadCase, _curves, ForcePerLength.Zero);
            }
            else
            {
                // The second value is passed only when one was given; after WithDirectionVector is
                // replaced by a non-vector direction, _value2 is null while the distribution may
                // still be trapezoidal.
                target = _value2 == null ?
                    new StructuralCurveActionFree(Id, Name, _loadCase, _curves, _value1) :
                    new StructuralCurveActionFree(Id, Name, _loadCase, _curves, _value1, _value2.Value);
            }

            // Properties are set after construction, so they apply equally to both constructor
            // paths.
            target.CoordinateSystem = _coordinateSystem;
            target.Direction = _direction;
            target.Distribution = _distribution;
            target.Location = _location;
            target.Type = _loadType;
            target.Validity = _validity;
            target.ValidityFrom = _validityFrom;
            target.ValidityTo = _validityTo;
            target.DirectionVectorX = vectorX1;
            target.DirectionVectorY = vectorY1;
            target.DirectionVectorZ = vectorZ1;
            target.DirectionVectorX2 = vectorX2;
            target.DirectionVectorY2 = vectorY2;
            target.DirectionVectorZ2 = vectorZ2;
            return target;
        }

        public StructuralCurveActionFreeBuilder WithLoadCase(ModelExchanger.AnalysisDataModel.Loads.StructuralLoadCase value)
        {
            _loadCase = value;
            return this;
        }

        public StructuralCurveActionFreeBuilder WithCurves(params Curve<Coordinate>[] values)
        {
            // The params array is kept as given; calling with no arguments yields an empty curve
            // list.
            _curves = values;
            return this;
        }

        public StructuralCurveActionFreeBuilder WithDirection(ActionDirection value)
        {
            _direction = value;
            return this;
        }

        public StructuralCurveActionFreeBuilder WithValue(ForcePerLength value1, ForcePerLength? value2 = null)
        {
            _value1 = value1;
            _value2 = value2;
            // For example, WithValue(-3 kN/m) gives Uniform with _value2 null, while WithValue(-3
            // kN/m, -5 kN/m) gives Trapezoidal and the two-value constructor.
            _distribution = value2.HasValue ? CurveDistribution.Trapezoidal : CurveDistribution.Uniform;
            return this;
        }

        public StructuralCurveActionFreeBuilder WithValidity(ModelExchanger.AnalysisDataModel.Enums.Validity value, Length? from = null, Length? to = null)
        {
            if(value == ModelExchanger.AnalysisDataModel.Enums.Validity.FromTo && !from.HasValue && !to.HasValue)
            {
                throw new ArgumentException($"You must specify {nameof(StructuralCurveActionFree.ValidityFrom)} and {nameof(StructuralCurveActionFree.ValidityTo)} when setting {nameof(StructuralCurveActionFree.Validity)} to {nameof(ModelExchanger.AnalysisDataModel.Enums.Validity.FromTo)}", nameof(StructuralCurveActionFree.Validity));
            }
            // The bounds are stored as given, nulls included, whatever the validity value.
            _validity = value;
            _validityFrom = from;
            _validityTo = to;
            return this;
        }
        public StructuralCurveActionFreeBuilder WithType(ActionLoadType type)
        {
            _loadType = new FlexibleEnum<ActionLoadType>(type);
            return this;
        }
        public StructuralCurveActionFreeBuilder WithType(string type)
        {
            _loadType = new FlexibleEnum<ActionLoadType>(type);
            return this;
        }

        public StructuralCurveActionFreeBuilder WithDirectionVector(ForcePerLength x1, ForcePerLength y1, ForcePerLength z1, ForcePerLength? x2 = null, ForcePerLength? y2 = null, ForcePerLength? z2 = null)
        {
            this.vectorX1 = x1;
            this.vectorY1 = y1;
            this.vectorZ1 = z1;
            this.vectorX2 = x2;
            this.vectorY2 = y2;
            this.vectorZ2 = z2;

            // The distribution becomes Trapezoidal only when all three second components are
            // given. Otherwise it keeps the value last set by WithValue, or the default.
            if (x2 != null && y2 != null && z2 != null)
            {
                this._distribution = CurveDistribution.Trapezoidal;
            }

            // Clearing the scalars means a later WithDirection to a non-vector direction builds
            // with a zero single value unless WithValue is called again.
            this._value1 = ForcePerLength.Zero;
            this._value2 = null;
            this._direction = ActionDirection.Vector;
            return this;
        }
    }
}
