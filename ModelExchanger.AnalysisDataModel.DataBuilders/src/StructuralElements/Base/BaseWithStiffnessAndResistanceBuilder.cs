using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements.Base
{
    /// <summary>
    /// <see cref="IAnalysisObject"/> builder implementation representing structural objects at least one node, which has stiffness and resistance defined
    /// </summary>
    public abstract class BaseWithStiffnessAndResistanceBuilder<TObject, TTranslationStiffness, TTranslationResistance,
            TRotationStiffness, TRotationResistance, TBuilder> :
        BuilderBase<TObject, TBuilder>
        where TObject : IAnalysisObject, IHasBoundaryNodeCondition<TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance>
        where TBuilder : BaseWithStiffnessAndResistanceBuilder<TObject, TTranslationStiffness, TTranslationResistance, TRotationStiffness, TRotationResistance, TBuilder>, new()
    {
        /// <summary>
        /// Every axis starts Free with default stiffness and resistance, so a builder left
        /// untouched yields an unsupported node.
        /// </summary>
        private Constraint<TTranslationStiffness, TTranslationResistance> translationX = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Free, default(TTranslationStiffness), default(TTranslationResistance));
        private Constraint<TTranslationStiffness, TTranslationResistance> translationY = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Free, default(TTranslationStiffness), default(TTranslationResistance));
        private Constraint<TTranslationStiffness, TTranslationResistance> translationZ = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Free, default(TTranslationStiffness), default(TTranslationResistance));
        private Constraint<TRotationStiffness, TRotationResistance> rotationX = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
        private Constraint<TRotationStiffness, TRotationResistance> rotationY = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
        private Constraint<TRotationStiffness, TRotationResistance> rotationZ = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));

        /// <summary>
        /// Derived builders supply the concrete object; the six constraints held here are what they
        /// are expected to apply to it.
        /// </summary>
        protected abstract TObject CreateObject();

        /// <summary>
        /// Creates the object through the subclass, then applies the six constraints held here.
        /// </summary>
        protected override TObject CreateModel()
        {
            TObject result = this.CreateObject();
            result.TranslationX = this.translationX;
            result.TranslationY = this.translationY;
            result.TranslationZ = this.translationZ;
            result.RotationX = this.rotationX;
            result.RotationY = this.rotationY;
            result.RotationZ = this.rotationZ;
            return result;
        }

        /// <summary>
        /// Builds the node boundary condition
        /// </summary>
        /// <param name="condition">Condition type of node</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithBoundaryCondition(BoundaryNodeCondition condition)
        {
            // A condition value other than the three listed falls through with no change, keeping
            // whatever constraints were set before.
            switch (condition)
            {
                case BoundaryNodeCondition.Free:
                    this.translationX = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Free, default(TTranslationStiffness), default(TTranslationResistance));
                    this.translationY = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Free, default(TTranslationStiffness), default(TTranslationResistance));
                    this.translationZ = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Free, default(TTranslationStiffness), default(TTranslationResistance));
                    this.rotationX = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
                    this.rotationY = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
                    this.rotationZ = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
                    break;
                // Fixed fixes all three translations and all three rotations; stiffness and
                // resistance stay at their defaults.
                case BoundaryNodeCondition.Fixed:
                    this.translationX = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Rigid, default(TTranslationStiffness), default(TTranslationResistance));
                    this.translationY = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Rigid, default(TTranslationStiffness), default(TTranslationResistance));
                    this.translationZ = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Rigid, default(TTranslationStiffness), default(TTranslationResistance));
                    this.rotationX = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Rigid, default(TRotationStiffness), default(TRotationResistance));
                    this.rotationY = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Rigid, default(TRotationStiffness), default(TRotationResistance));
                    this.rotationZ = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Rigid, default(TRotationStiffness), default(TRotationResistance));
                    break;
                // Hinged fixes all three translations and leaves all three rotations free.
                case BoundaryNodeCondition.Hinged:
                    this.translationX = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Rigid, default(TTranslationStiffness), default(TTranslationResistance));
                    this.translationY = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Rigid, default(TTranslationStiffness), default(TTranslationResistance));
                    this.translationZ = new Constraint<TTranslationStiffness, TTranslationResistance>(ConstraintType.Rigid, default(TTranslationStiffness), default(TTranslationResistance));
                    this.rotationX = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
                    this.rotationY = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
                    this.rotationZ = new Constraint<TRotationStiffness, TRotationResistance>(ConstraintType.Free, default(TRotationStiffness), default(TRotationResistance));
                    break;
            }

            // Returning the derived builder type keeps fluent chains typed as the caller's own
            // builder rather than this base.
            return this.This();
        }

        /// <summary>
        /// Builds the node translation X part of boundary condition
        /// </summary>
        /// <param name="type">Condition type</param>
        /// <param name="stiffness">Stiffness value</param>
        /// <param name="resistance">Resistance value</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithTranslationX(ConstraintType type, TTranslationStiffness stiffness, TTranslationResistance resistance)
        {
            // This replaces the whole constraint, so any stiffness or resistance set earlier for
            // this axis is discarded.
            this.translationX = new Constraint<TTranslationStiffness, TTranslationResistance>(type, stiffness, resistance);
            return this.This();
        }

        /// <summary>
        /// Builds the node translation X part of boundary condition
        /// </summary>
        /// <param name="constraint">Node constraint definition</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithTranslationX(Constraint<TTranslationStiffness, TTranslationResistance> constraint)
        {
            // The given constraint is stored as passed, with no check of its type against its
            // stiffness or resistance.
            this.translationX = constraint;
            return this.This();
        }

        /// <summary>
        /// Builds the node translation Y part of boundary condition
        /// </summary>
        /// <param name="type">Condition type</param>
        /// <param name="stiffness">Stiffness value</param>
        /// <param name="resistance">Resistance value</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithTranslationY(ConstraintType type, TTranslationStiffness stiffness, TTranslationResistance resistance)
        {
            this.translationY = new Constraint<TTranslationStiffness, TTranslationResistance>(type, stiffness, resistance);
            return this.This();
        }

        /// <summary>
        /// Builds the node translation Y part of boundary condition
        /// </summary>
        /// <param name="constraint">Node constraint definition</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithTranslationY(Constraint<TTranslationStiffness, TTranslationResistance> constraint)
        {
            this.translationY = constraint;
            return this.This();
        }

        /// <summary>
        /// Builds the node translation Z part of boundary condition
        /// </summary>
        /// <param name="type">Condition type</param>
        /// <param name="stiffness">Stiffness value</param>
        /// <param name="resistance">Resistance value</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithTranslationZ(ConstraintType type, TTranslationStiffness stiffness, TTranslationResistance resistance)
        {
            this.translationZ = new Constraint<TTranslationStiffness, TTranslationResistance>(type, stiffness, resistance);
            return this.This();
        }

        /// <summary>
        /// Builds the node translation Z part of boundary condition
        /// </summary>
        /// <param name="constraint">Node constraint definition</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithTranslationZ(Constraint<TTranslationStiffness, TTranslationResistance> constraint)
        {
            this.translationZ = constraint;
            return this.This();
        }

        /// <summary>
        /// Builds the node rotation X part of boundary condition
        /// </summary>
        /// <param name="type">Condition type</param>
        /// <param name="stiffness">Stiffness value</param>
        /// <param name="resistance">Resistance value</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRotationX(ConstraintType type, TRotationStiffness stiffness, TRotationResistance resistance)
        {
            this.rotationX = new Constraint<TRotationStiffness, TRotationResistance>(type, stiffness, resistance);
            return this.This();
        }

        /// <summary>
        /// Builds the node rotation X part of boundary condition
        /// </summary>
        /// <param name="constraint">Node constraint definition</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRotationX(Constraint<TRotationStiffness, TRotationResistance> constraint)
        {
            this.rotationX = constraint;
            return this.This();
        }

        /// <summary>
        /// Builds the node rotation Y part of boundary condition
        /// </summary>
        /// <param name="type">Condition type</param>
        /// <param name="stiffness">Stiffness value</param>
        /// <param name="resistance">Resistance value</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRotationY(ConstraintType type, TRotationStiffness stiffness, TRotationResistance resistance)
        {
            this.rotationY = new Constraint<TRotationStiffness, TRotationResistance>(type, stiffness, resistance);
            return this.This();
        }

        /// <summary>
        /// Builds the node rotation Y part of boundary condition
        /// </summary>
        /// <param name="constraint">Node constraint definition</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRotationY(Constraint<TRotationStiffness, TRotationResistance> constraint)
        {
            this.rotationY = constraint;
            return this.This();
        }

        /// <summary>
        /// Builds the node rotation Z part of boundary condition
        /// </summary>
        /// <param name="type">Condition type</param>
        /// <param name="stiffness">Stiffness value</param>
        /// <param name="resistance">Resistance value</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRotationZ(ConstraintType type, TRotationStiffness stiffness, TRotationResistance resistance)
        {
            this.rotationZ = new Constraint<TRotationStiffness, TRotationResistance>(type, stiffness, resistance);
            return this.This();
        }

        /// <summary>
        /// Builds the node rotation Z part of boundary condition
        /// </summary>
        /// <param name="constraint">Node constraint definition</param>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRotationZ(Constraint<TRotationStiffness, TRotationResistance> constraint)
        {
            this.rotationZ = constraint;
            return this.This();
        }

        /// <summary>
        /// Generates random constraints to the node boundary condition
        /// </summary>
        /// <returns><see cref="TBuilder"/></returns>
        public TBuilder WithRandomConstraints()
        {
            // The allowed types depend on TObject, so each object kind only draws constraint types
            // valid for it; both lists are read once and shared by the three axes of their kind.
            List<ConstraintType> translationTypes = ConstraintExtensions.GetAllowedTranslationConstraintsForType<TObject>().ToList();
            List<ConstraintType> rotationTypes = ConstraintExtensions.GetAllowedRotationConstraintsForType<TObject>().ToList();

            // Each axis draws independently, so the six axes may end up with different types.
            this.translationX = this.CreateRandomConstraint<TTranslationStiffness, TTranslationResistance>(translationTypes);
            this.translationY = this.CreateRandomConstraint<TTranslationStiffness, TTranslationResistance>(translationTypes);
            this.translationZ = this.CreateRandomConstraint<TTranslationStiffness, TTranslationResistance>(translationTypes);
            this.rotationX = this.CreateRandomConstraint<TRotationStiffness, TRotationResistance>(rotationTypes);
            this.rotationY = this.CreateRandomConstraint<TRotationStiffness, TRotationResistance>(rotationTypes);
            this.rotationZ = this.CreateRandomConstraint<TRotationStiffness, TRotationResistance>(rotationTypes);

            return this.This();
        }

        /// <summary>
        /// An empty allowed list makes Next(0, 0) return 0 and the index lookup then throws.
        /// </summary>
        private Constraint<TStiffness, TResistance> CreateRandomConstraint<TStiffness, TResistance>(IReadOnlyList<ConstraintType> allowedTypes)
        {
            // The upper bound of Random.Next is exclusive, so any index from 0 to Count - 1 can be
            // picked.
            ConstraintType type = allowedTypes[this.Random.Next(0, allowedTypes.Count)];

            switch (type)
            {
                // These spring-like types receive a random stiffness but keep the default
                // resistance.
                case ConstraintType.Flexible:
                case ConstraintType.FlexibleTensionOnly:
                case ConstraintType.FlexibleCompressionOnly:
                    return new Constraint<TStiffness, TResistance>(type, this.GetRandomUnit<TStiffness>(), default(TResistance));
                // Only this type receives both a random stiffness and a random resistance.
                case ConstraintType.NonLinear:
                    return new Constraint<TStiffness, TResistance>(type, this.GetRandomUnit<TStiffness>(), this.GetRandomUnit<TResistance>());
                // All other types get default stiffness and resistance, since no values are drawn
                // for them.
                default:
                    return new Constraint<TStiffness, TResistance>(type, default(TStiffness), default(TResistance));
            }
        }

        /// <summary>
        /// T must be a UnitsNet quantity type or a nullable one; the cast at the end fails for
        /// anything else.
        /// </summary>
        private T GetRandomUnit<T>()
        {
            // NextDouble is in [0, 1) and Next(0, 100) in 0..99, so the value lies in [0, 99);
            // e.g. 0.5 * 40 gives 20.
            double value = this.Random.NextDouble() * this.Random.Next(0, 100);
            // Nullable quantity parameters are unwrapped so the lookup matches the plain quantity
            // type.
            Type unitType = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            // Single throws if no quantity, or more than one, has this value type.
            QuantityInfo unitInfo = Quantity.Infos.Single(x => x.ValueType == unitType);
            // The value is created in the quantity's base unit.
            IQuantity unitValue = Quantity.From(value, unitInfo.BaseUnitInfo.Value);

            return (T)unitValue;
        }

        /// <summary>
        /// Valid because the constraint on TBuilder requires it to derive from this class.
        /// </summary>
        private TBuilder This()
        {
            return (TBuilder)this;
        }
    }
}
