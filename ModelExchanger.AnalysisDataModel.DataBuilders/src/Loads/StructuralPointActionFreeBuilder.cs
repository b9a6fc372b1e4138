/*
 * Builds a free point load (StructuralPointActionFree) at global coordinates through a fluent
 * chain: each With method stores its argument in a field and returns the same builder, and
 * CreateModel, an override of the BuilderBase base class, turns those fields into the model. The
 * load takes one of two forms, chosen by the direction field: a single signed force along one
 * axis, or a force vector with three components. WithValue and WithDirectionVector keep the forms
 * apart by clearing or zeroing the other form's fields. The last of the two to be called decides
 * the form, unless WithDirection changes the direction afterwards.
 */
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Loads.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using System;

using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.Loads
{
    public class StructuralPointActionFreeBuilder : BuilderBase<StructuralPointActionFree, StructuralPointActionFreeBuilder>
    {
        /// <summary>
        /// The defaults let Build work with no With calls: a fresh load case from its own builder,
        /// zero coordinates, a -1 kN load along Y, validity ZIsZero and the Standard load type.
        /// </summary>
        private StructuralLoadCase loadCase = BuilderBase<StructuralLoadCase, StructuralLoadCaseBuilder>.Create();
        private Length x;
        private Length y;
        private Length z;
        private Force? value = Force.FromKilonewtons(-1);
        private Validity validity = Validity.ZIsZero;
        private Length? validityFrom;
        private Length? validityTo;
        private ActionDirection direction = ActionDirection.Y;
        private Force? directionX;
        private Force? directionY;
        private Force? directionZ;
        private FlexibleEnum<ActionLoadType> type = new FlexibleEnum<ActionLoadType>(ActionLoadType.Standard);

        protected override string NamePrefix => "FF";

        protected override StructuralPointActionFree CreateModel()
        {
            // Every direction except Vector uses the single value. No shown method sets that value
            // to null, so value.Value does not throw here.
            if (direction != ActionDirection.Vector)
            {
                // Validity, type and direction are applied on both branches.
                return new StructuralPointActionFree(Id, Name, loadCase, value.Value, x, y, z)
                {
                    Type = type,
                    Direction = direction,
                    Validity = validity,
                    ValidityFrom = validityFrom,
                    ValidityTo = validityTo
                };
            }
            else
            {
                // The Vector form needs all three components, and only WithDirectionVector sets
                // them. If Vector is chosen through WithDirection alone, the components stay null
                // and .Value throws InvalidOperationException.
                return new StructuralPointActionFree(Id, Name, loadCase, directionX.Value, directionY.Value, directionZ.Value, x, y, z)
                {
                    Type = type,
                    Validity = validity,
                    ValidityFrom = validityFrom,
                    ValidityTo = validityTo
                };
            }
        }

        public StructuralPointActionFreeBuilder WithCoordinates(Length x, Length y, Length z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            return this;
        }

        public StructuralPointActionFreeBuilder WithCoordinates(double x, double y, double z)
        {
            // Plain numbers are read as meters, so (1.5, 0, 3) gives 1.5 m, 0 m and 3 m.
            this.x = Length.FromMeters(x);
            this.y = Length.FromMeters(y);
            this.z = Length.FromMeters(z);
            return this;
        }

        public StructuralPointActionFreeBuilder WithLoadCase(StructuralLoadCase loadCase)
        {
            this.loadCase = loadCase;
            return this;
        }

        /// <summary>
        /// Clears the vector components so the single-value form cannot carry a stale vector. A
        /// direction of Vector goes back to the default Y.
        /// </summary>
        public StructuralPointActionFreeBuilder WithValue(Force value)
        {
            this.value = value;
            // After WithDirectionVector the direction is Vector, so
            // WithValue(Force.FromKilonewtons(5)) returns it to Y. A direction of Z set earlier
            // stays Z.
            direction = direction == ActionDirection.Vector ? ActionDirection.Y : direction;
            directionX = null;
            directionY = null;
            directionZ = null;
            return this;
        }

        public StructuralPointActionFreeBuilder WithValidity(Validity validity, Length? validityFrom = null, Length? validityTo = null)
        {
            // Only FromTo with neither bound is rejected. FromTo with one bound, or bounds passed
            // with another validity, are stored as given. Omitted bounds overwrite earlier ones
            // with null.
            if (validity == Validity.FromTo && !validityFrom.HasValue && !validityTo.HasValue)
            {
                throw new ArgumentException("When setting Validity to FromTo, you must specify the From and To values as well.", nameof(validity));
            }

            this.validity = validity;
            this.validityFrom = validityFrom;
            this.validityTo = validityTo;
            return this;
        }

        public StructuralPointActionFreeBuilder WithDirection(ActionDirection direction)
        {
            this.direction = direction;
            return this;
        }

        /// <summary>
        /// Switches the direction to Vector and sets the single value to zero, so a later
        /// WithDirection call with another direction builds a zero load.
        /// </summary>
        public StructuralPointActionFreeBuilder WithDirectionVector(Force x, Force y, Force z)
        {
            directionX = x;
            directionY = y;
            directionZ = z;
            direction = ActionDirection.Vector;
            value = Force.Zero;
            return this;
        }

        public StructuralPointActionFreeBuilder WithType(ActionLoadType type)
        {
            // Both the enum overload and the string overload wrap the value in a FlexibleEnum,
            // which CreateModel assigns to Type on either branch.
            this.type = new FlexibleEnum<ActionLoadType>(type);
            return this;
        }

        public StructuralPointActionFreeBuilder WithType(string type)
        {
            this.type = new FlexibleEnum<ActionLoadType>(type);
            return this;
        }
    }
}
