/*
 * Builds 22 member releases, H1 to H22, each tied to one curve member that is looked up by name in
 * the model. Sixteen follow one of two patterns built by private helpers: both ends with RotationY
 * free, or both ends with RotationX and RotationY free. The other six set their position and freed
 * components inline. Every freed component is a Constraint of type Free with a null stiffness, and
 * any property not assigned keeps whatever the RelConnectsStructuralMember constructor sets.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Example.
    /// </summary>
    public sealed class RelConnectsStructuralMemberExample : BaseExample<RelConnectsStructuralMember>
    {
        /// <summary>
        /// House runs this after StructuralCurveMemberVaryingExample and
        /// StructuralCurveMemberExample, so the beams B10 to B31 can already be read from the
        /// model. Each release gets a fresh Guid, so identifiers change on every run while the
        /// names H1 to H22 stay fixed.
        /// </summary>
        protected override IReadOnlyCollection<RelConnectsStructuralMember> CreateAnalysisObjects(AnalysisModel model)
        {
            // One dictionary serves every lookup below. A repeated member name makes ToDictionary
            // throw, and any referenced name that no earlier example added, such as B13 or B30,
            // throws KeyNotFoundException while the collection is being built, so no partial list
            // is returned.
            var structuralCurveMember = model.OfType<StructuralCurveMember>().ToDictionary(x => x.Name, x => x);

            // Fourteen entries use the RotationY helper and two use the RotationX-and-RotationY
            // helper. The six inline ones are these: H11 on B30 applies at Begin with RotationY
            // and RotationZ free. H12 on B13 applies at End with all three rotations free. H13,
            // H14 and H15 apply at both ends with RotationY free plus TranslationX, TranslationY
            // or TranslationZ. H16 on B20 applies at both ends with all three translations and
            // RotationX free, but it leaves RotationY unset.
            return [
                    this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H1",
                        structuralCurveMember["B10"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H2",
                        structuralCurveMember["B11"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H3",
                        structuralCurveMember["B12"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H4",
                        structuralCurveMember["B16"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H5",
                        structuralCurveMember["B17"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H6",
                        structuralCurveMember["B18"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H7",
                        structuralCurveMember["B22"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H8",
                        structuralCurveMember["B23"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H9",
                        structuralCurveMember["B24"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H18",
                        structuralCurveMember["B25"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H19",
                        structuralCurveMember["B26"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H20",
                        structuralCurveMember["B27"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H21",
                        structuralCurveMember["B29"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
                        "H22",
                        structuralCurveMember["B31"]),

                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationXY(
                        "H17",
                        structuralCurveMember["B21"]),
                this.CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationXY(
                        "H10",
                        structuralCurveMember["B28"]),

                new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        "H11",
                        structuralCurveMember["B30"])
                {
                    Position = Position.Begin,
                    RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                    RotationZ = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                },
                new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        "H12",
                        structuralCurveMember["B13"])
                {
                    Position = Position.End,
                    RotationX = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                    RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                    RotationZ = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                },
                new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        "H13",
                        structuralCurveMember["B14"])
                {
                    Position = Position.Both,
                    TranslationX = new Constraint<ForcePerLength?>(ConstraintType.Free, null),
                    RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                },
                new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        "H14",
                        structuralCurveMember["B15"])
                {
                    Position = Position.Both,
                    TranslationY = new Constraint<ForcePerLength?>(ConstraintType.Free, null),
                    RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                },
                new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        "H15",
                        structuralCurveMember["B19"])
                {
                    Position = Position.Both,
                    TranslationZ = new Constraint<ForcePerLength?>(ConstraintType.Free, null),
                    RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                },
                new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        "H16",
                        structuralCurveMember["B20"])
                {
                    Position = Position.Both,
                    TranslationX = new Constraint<ForcePerLength?>(ConstraintType.Free, null),
                    TranslationY = new Constraint<ForcePerLength?>(ConstraintType.Free, null),
                    TranslationZ = new Constraint<ForcePerLength?>(ConstraintType.Free, null),
                    RotationX = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                },
        ];
        }

        /// <summary>
        /// This is the shared pattern for fourteen releases: it applies at both ends of the given
        /// beam and frees only the rotation about Y, with no stiffness value. The name argument is
        /// used as given, without a check.
        /// </summary>
        private RelConnectsStructuralMember CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationY(
            string name,
            StructuralCurveMember beam)
        {
            // Translations and the other two rotations are not assigned, so they keep the
            // constructor's values. Only the Guid differs between two calls made with the same
            // arguments.
            return new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        name,
                        beam)
            {
                Position = Position.Both,
                RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
            };
        }

        /// <summary>
        /// Same as the RotationY helper, but it also frees RotationX. It is used for H17 on beam
        /// B21 and H10 on beam B28.
        /// </summary>
        private RelConnectsStructuralMember CreateRelConnectsStructuralMemberWithPositionBothAndFreeRotationXY(
            string name,
            StructuralCurveMember beam)
        {
            // Position.Both here contrasts with H11 and H12, which pick Begin or End alone. Each
            // freed rotation gets its own new Constraint instance.
            return new RelConnectsStructuralMember(
                        Guid.NewGuid(),
                        name,
                        beam)
            {
                Position = Position.Both,
                RotationX = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
                RotationY = new Constraint<RotationalStiffness?>(ConstraintType.Free, null),
            };
        }
    }
}
