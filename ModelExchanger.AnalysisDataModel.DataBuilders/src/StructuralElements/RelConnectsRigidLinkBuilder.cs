/*
 * Assembles RelConnectsRigidLink objects between point connections, with six Flexible constraints:
 * three translational and three rotational. Each constraint already has a fixed stiffness and
 * resistance, so a link can be built with no setup. WithNodes swaps the node list, and
 * WithConstraints replaces all six constraints in one call. CreateModel copies the current field
 * values into a new link each time, so a builder reused after a build gives the next link whatever
 * values it holds then.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using System.Collections.Generic;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using System;
using UnitsNet;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public sealed class RelConnectsRigidLinkBuilder : BuilderBase<RelConnectsRigidLink, RelConnectsRigidLinkBuilder>
    {
        /// <summary>
        /// QuickCreate(2) supplies a default list of two generated point connections.
        /// </summary>
        private IReadOnlyList<StructuralPointConnection> nodes = BuilderBase<StructuralPointConnection, StructuralPointConnectionBuilder>.QuickCreate(2);
        /// <summary>
        /// Each translation constraint pairs a stiffness per unit length with a force limit. All
        /// three start Flexible, with different magnitudes in meganewtons.
        /// </summary>
        private Constraint<ForcePerLength?, Force?> translationX = new Constraint<ForcePerLength?, Force?>(ConstraintType.Flexible, ForcePerLength.FromMeganewtonsPerMeter(10.36), Force.FromMeganewtons(3.114));
        private Constraint<ForcePerLength?, Force?> translationY = new Constraint<ForcePerLength?, Force?>(ConstraintType.Flexible, ForcePerLength.FromMeganewtonsPerMeter(968.36), Force.FromMeganewtons(4947.36));
        private Constraint<ForcePerLength?, Force?> translationZ = new Constraint<ForcePerLength?, Force?>(ConstraintType.Flexible, ForcePerLength.FromMeganewtonsPerMeter(5), Force.FromMeganewtons(68810));
        /// <summary>
        /// Each rotation constraint pairs a rotational stiffness per radian with a torque, and
        /// these also start Flexible.
        /// </summary>
        private Constraint<RotationalStiffness?, Torque?> rotationX = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Flexible, RotationalStiffness.FromMeganewtonMetersPerRadian(10), Torque.FromMeganewtonMeters(20));
        private Constraint<RotationalStiffness?, Torque?> rotationY = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Flexible, RotationalStiffness.FromMeganewtonMetersPerRadian(125.34), Torque.FromMeganewtonMeters(1.7));
        private Constraint<RotationalStiffness?, Torque?> rotationZ = new Constraint<RotationalStiffness?, Torque?>(ConstraintType.Flexible, RotationalStiffness.FromMeganewtonMetersPerRadian(-1.36), Torque.FromMeganewtonMeters(3));

        protected override string NamePrefix => "RL";

        /// <summary>
        /// HingesPosition is set to Null here and no With method changes it, so every link from
        /// this builder has that value.
        /// </summary>
        protected override RelConnectsRigidLink CreateModel()
        {
            // The id set on the base builder is used, as in the other builders.
            return new RelConnectsRigidLink(Id, Name, nodes)
            {
                HingesPosition = HingesPosition.Null,
                RotationX = rotationX,
                RotationY = rotationY,
                RotationZ = rotationZ,
                TranslationX = translationX,
                TranslationY = translationY,
                TranslationZ = translationZ
            };
        }

        /// <summary>
        /// The list reference is stored as given, so the caller's list object is what CreateModel
        /// passes on.
        /// </summary>
        public RelConnectsRigidLinkBuilder WithNodes(IReadOnlyList<StructuralPointConnection> value) { nodes = value; return this; }
        /// <summary>
        /// All six constraints must be passed together because there is no setter for a single
        /// axis, so callers restate any defaults they want to keep.
        /// </summary>
        public RelConnectsRigidLinkBuilder WithConstraints(Constraint<ForcePerLength?, Force?> translationX,
                                                            Constraint<ForcePerLength?, Force?> translationY,
                                                            Constraint<ForcePerLength?, Force?> translationZ, 
                                                            Constraint<RotationalStiffness?, Torque?> rotationX,
                                                            Constraint<RotationalStiffness?, Torque?> rotationY,
                                                            Constraint<RotationalStiffness?, Torque?> rotationZ)
        {
            this.translationX = translationX;
            this.translationY = translationY;
            this.translationZ = translationZ;
            this.rotationX = rotationX;
            this.rotationY = rotationY;
            this.rotationZ = rotationZ;
            return this;
        }
    }
}
