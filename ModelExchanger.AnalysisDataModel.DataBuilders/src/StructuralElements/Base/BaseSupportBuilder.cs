/*
 * Builds a boundary-support model by holding six constraints (translation and rotation about X, Y
 * and Z) and copying them onto the object a subclass creates. The fluent setters, either per axis
 * or via a preset boundary condition, overwrite these fields in the order they are called, so the
 * last call for an axis wins. When the model is created, the subclass's CreateSupport runs first,
 * and the six constraints are then assigned onto its result. Each setter returns the builder typed
 * as TBuilder, so chained calls stay on the concrete subclass.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements.Base
{
    /// <summary>
    /// TBuilder must be the deriving class itself, for example class XBuilder :
    /// BaseSupportBuilder&lt;X, A, B, XBuilder&gt;, because This() casts the current instance to
    /// TBuilder and the new() constraint lets the base builder create instances.
    /// </summary>
    public abstract class BaseSupportBuilder<TSupport, TTranslation, TRotation, TBuilder> : GarveNor.DataBuilders.BuilderBase<TSupport, TBuilder>
        where TSupport : IHasBoundaryNodeCondition<TTranslation, TRotation>
        where TBuilder : BaseSupportBuilder<TSupport, TTranslation, TRotation, TBuilder>, new()
    {
        /// <summary>
        /// Every axis starts Free with default(T) as its value, so a support built with no setters
        /// called is unconstrained in all six directions.
        /// </summary>
        private Constraint<TTranslation> _translationX = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
        private Constraint<TTranslation> _translationY = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
        private Constraint<TTranslation> _translationZ = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
        private Constraint<TRotation> _rotationX = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
        private Constraint<TRotation> _rotationY = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
        private Constraint<TRotation> _rotationZ = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));

        /// <summary>
        /// Subclasses construct only the bare support here; any translation or rotation they set on
        /// it is overwritten by CreateModel afterwards.
        /// </summary>
        protected abstract TSupport CreateSupport();

        /// <summary>
        /// Creates the support through the subclass, then applies the six constraints held here.
        /// </summary>
        protected override TSupport CreateModel()
        {
            TSupport support = CreateSupport();
            support.TranslationX = _translationX;
            support.TranslationY = _translationY;
            support.TranslationZ = _translationZ;
            support.RotationX = _rotationX;
            support.RotationY = _rotationY;
            support.RotationZ = _rotationZ;
            return support;
        }

        /// <summary>
        /// Replaces all six constraints at once, so calling this after a per-axis setter discards
        /// that setter's value; call it first and refine individual axes afterwards. Every preset
        /// stores default(T) as the constraint value and differs only in the constraint type.
        /// </summary>
        public TBuilder WithBoundaryCondition(BoundaryNodeCondition condition)
        {
            // There is no default branch, so a BoundaryNodeCondition value not listed here leaves
            // all six constraints as they were and still returns the builder.
            switch (condition)
            {
                case BoundaryNodeCondition.Free:
                    _translationX = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
                    _translationY = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
                    _translationZ = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
                    _rotationX = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    _rotationY = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    _rotationZ = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    break;
                case BoundaryNodeCondition.Fixed:
                    _translationX = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _translationY = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _translationZ = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _rotationX = new Constraint<TRotation>(ConstraintType.Rigid, default(TRotation));
                    _rotationY = new Constraint<TRotation>(ConstraintType.Rigid, default(TRotation));
                    _rotationZ = new Constraint<TRotation>(ConstraintType.Rigid, default(TRotation));
                    break;
                // Hinged keeps all three translations rigid but frees all three rotations.
                case BoundaryNodeCondition.Hinged:
                    _translationX = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _translationY = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _translationZ = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _rotationX = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    _rotationY = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    _rotationZ = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    break;
                // Sliding constrains only the Z translation: X and Y translation and all rotations
                // stay free, for example a support that carries vertical load but moves sideways.
                case BoundaryNodeCondition.Sliding:
                    _translationX = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
                    _translationY = new Constraint<TTranslation>(ConstraintType.Free, default(TTranslation));
                    _translationZ = new Constraint<TTranslation>(ConstraintType.Rigid, default(TTranslation));
                    _rotationX = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    _rotationY = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    _rotationZ = new Constraint<TRotation>(ConstraintType.Free, default(TRotation));
                    break;
            }

            return This();
        }

        /// <summary>
        /// This overload builds a new constraint from a type and a value. The overload below stores
        /// a ready-made constraint unchanged, and the same pair of overloads repeats for each of
        /// the other five axes.
        /// </summary>
        public TBuilder WithTranslationX(ConstraintType type, TTranslation value)
        {
            _translationX = new Constraint<TTranslation>(type, value);
            return This();
        }

        public TBuilder WithTranslationX(Constraint<TTranslation> constraint)
        {
            _translationX = constraint;
            return This();
        }

        public TBuilder WithTranslationY(ConstraintType type, TTranslation value)
        {
            _translationY = new Constraint<TTranslation>(type, value);
            return This();
        }

        public TBuilder WithTranslationY(Constraint<TTranslation> constraint)
        {
            _translationY = constraint;
            return This();
        }

        public TBuilder WithTranslationZ(ConstraintType type, TTranslation value)
        {
            _translationZ = new Constraint<TTranslation>(type, value);
            return This();
        }

        public TBuilder WithTranslationZ(Constraint<TTranslation> constraint)
        {
            _translationZ = constraint;
            return This();
        }

        public TBuilder WithRotationX(ConstraintType type, TRotation value)
        {
            _rotationX = new Constraint<TRotation>(type, value);
            return This();
        }

        public TBuilder WithRotationX(Constraint<TRotation> constraint)
        {
            _rotationX = constraint;
            return This();
        }

        public TBuilder WithRotationY(ConstraintType type, TRotation value)
        {
            _rotationY = new Constraint<TRotation>(type, value);
            return This();
        }

        public TBuilder WithRotationY(Constraint<TRotation> constraint)
        {
            _rotationY = constraint;
            return This();
        }

        public TBuilder WithRotationZ(ConstraintType type, TRotation value)
        {
            _rotationZ = new Constraint<TRotation>(type, value);
            return This();
        }

        public TBuilder WithRotationZ(Constraint<TRotation> constraint)
        {
            _rotationZ = constraint;
            return This();
        }

        /// <summary>
        /// Succeeds only when the runtime type is TBuilder; a subclass that passes some other type
        /// as TBuilder makes every fluent setter throw InvalidCastException.
        /// </summary>
        private TBuilder This()
        {
            return (TBuilder)this;
        }
    }
}
