/*
 * Builds RelConnectsStructuralMember objects through a fluent interface. Each With method
 * overwrites one or more private fields and returns the same builder so calls can be chained.
 * CreateModel then copies the current field values into a new model: Id, Name and the curve member
 * go to the constructor, and the position, six constraints and parent id go through an object
 * initializer. Every field starts with a default, so a model can be created without calling any
 * setter. Calls take effect in order, so a later call overwrites what an earlier one set.
 */
using System;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public class RelConnectsStructuralMemberBuilder : BuilderBase<RelConnectsStructuralMember, RelConnectsStructuralMemberBuilder>
    {
        /// <summary>
        /// The default curve member is created once for each builder instance when its fields are
        /// initialized; WithCurve replaces it.
        /// </summary>
        private StructuralCurveMember _curve = StructuralCurveMemberBuilder.Create();
        private Position _position = Position.Begin;
        /// <summary>
        /// Default constraints are rigid translation along X, flexible translation along Y and Z
        /// with stiffness values in meganewtons per meter, free rotation about X and Y, and rigid
        /// rotation about Z; only the flexible ones carry a value.
        /// </summary>
        private Constraint<ForcePerLength?> _translationX = new Constraint<ForcePerLength?>(ConstraintType.Rigid);
        private Constraint<ForcePerLength?> _translationY = new Constraint<ForcePerLength?>(ConstraintType.Flexible, ForcePerLength.FromMeganewtonsPerMeter(2.34));
        private Constraint<ForcePerLength?> _translationZ = new Constraint<ForcePerLength?>(ConstraintType.Flexible, ForcePerLength.FromMeganewtonsPerMeter(1.25));
        private Constraint<RotationalStiffness?> _rotationX = new Constraint<RotationalStiffness?>(ConstraintType.Free);
        private Constraint<RotationalStiffness?> _rotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free);
        private Constraint<RotationalStiffness?> _rotationZ = new Constraint<RotationalStiffness?>(ConstraintType.Rigid);
        /// <summary>
        /// Stays null unless WithParentId is called, and CreateModel passes it through as ParentId
        /// either way.
        /// </summary>
        private Guid? parentId;

        protected override string NamePrefix => "H";

        /// <summary>
        /// Reads every field at the moment of the call, so setters called after one model is
        /// created affect only later models.
        /// </summary>
        protected override RelConnectsStructuralMember CreateModel()
        {
            return new RelConnectsStructuralMember(Id, Name, _curve)
            {
                Position = _position,
                TranslationX = _translationX,
                TranslationY = _translationY,
                TranslationZ = _translationZ,
                RotationX = _rotationX,
                RotationY = _rotationY,
                RotationZ = _rotationZ,
                ParentId = parentId,
            };
        }

        public RelConnectsStructuralMemberBuilder WithCurve(StructuralCurveMember curve)
        {
            _curve = curve;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithPosition(Position position)
        {
            _position = position;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithTranslationX(Constraint<ForcePerLength?> translationX)
        {
            _translationX = translationX;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithTranslationY(Constraint<ForcePerLength?> translationY)
        {
            _translationY = translationY;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithTranslationZ(Constraint<ForcePerLength?> translationZ)
        {
            _translationZ = translationZ;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithRotationX(Constraint<RotationalStiffness?> rotationX)
        {
            _rotationX = rotationX;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithRotationY(Constraint<RotationalStiffness?> rotationY)
        {
            _rotationY = rotationY;
            return this;
        }

        public RelConnectsStructuralMemberBuilder WithRotationZ(Constraint<RotationalStiffness?> rotationZ)
        {
            _rotationZ = rotationZ;
            return this;
        }

        /// <summary>
        /// Unlike the single-argument WithPosition, this overload also rebuilds all six constraints
        /// from their types alone, so any stiffness values set earlier are lost. For example, the
        /// default TranslationY, which is flexible at 2.34 MN/m, becomes a flexible constraint with
        /// no value. Call WithTranslationY and the other setters afterwards to give values back.
        /// Flexible types are accepted here without a check.
        /// </summary>
        public RelConnectsStructuralMemberBuilder WithPosition(
            Position position,
            ConstraintType tranX,
            ConstraintType tranY,
            ConstraintType tranZ,
            ConstraintType rotX,
            ConstraintType rotY,
            ConstraintType rotZ)
        {
            _position = position;
            _translationX = new Constraint<ForcePerLength?>(tranX);
            _translationY = new Constraint<ForcePerLength?>(tranY);
            _translationZ = new Constraint<ForcePerLength?>(tranZ);
            _rotationX = new Constraint<RotationalStiffness?>(rotX);
            _rotationY = new Constraint<RotationalStiffness?>(rotY);
            _rotationZ = new Constraint<RotationalStiffness?>(rotZ);
            return this;
        }

        /// <summary>
        /// Null is accepted and clears a parent id set earlier.
        /// </summary>
        public RelConnectsStructuralMemberBuilder WithParentId(Guid? value)
        {
            parentId = value;
            return this;
        }
    }
}
