/*
 * Builds three point supports for the example analysis model, each tied to an element that must
 * already be in the model and is found by name: Sn1 sits in connection N1, while Sn2 and Sn3 sit
 * on curve members B2 and B3. Each support gets a fresh Guid, so calling the method twice yields
 * supports with different ids. Sn1 and Sn2 are rigid in all six directions. Sn3 is flexible in its
 * three translations and rigid in its three rotations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Supplies StructuralPointSupport objects by overriding BaseExample's CreateAnalysisObjects.
    /// The model passed in must already contain connection N1 and curve members B2 and B3, so those
    /// elements have to be added to it before this runs.
    /// </summary>
    public sealed class StructuralPointSupportExample : BaseExample<StructuralPointSupport>
    {
        /// <summary>
        /// Returns a fixed-size array as the read-only collection. Every lookup uses Single, which
        /// throws InvalidOperationException if no element of that type has the name or if more than
        /// one does.
        /// </summary>
        protected override IReadOnlyCollection<StructuralPointSupport> CreateAnalysisObjects(Models.AnalysisModel model)
        {
            // The supports differ in how their position is given. The InNode support leaves
            // Origin, CoordinateDefinition and both positions null. Each OnBeam support sets
            // Origin and CoordinateDefinition and fills only the matching position, leaving the
            // other null. For example, Sn2 is Relative with RelativePositionX 0 counted FromStart,
            // and Sn3 is Absolute with AbsolutePositionX 1.25 m counted FromStart in the Local
            // system.
            return new[]
                   {
                       new StructuralPointSupport(Guid.NewGuid(),
                                                  "Sn1",
                                                  model.OfType<StructuralPointConnection>()
                                                       .Single(x => x.Name == "N1"))
                       {
                           // Rigid constraints are built from the constraint type alone, with no
                           // stiffness value. Flexible ones, as in Sn3, also pass a stiffness, for
                           // example TranslationX is Flexible with -2 kN/m. Translations carry
                           // ForcePerLength values and rotations carry RotationalStiffness values.
                           BoundaryCondition = Enums.StructuralPointSupportType.InNode,
                           CoordinateSystem = Enums.CoordinateSystem.Global,
                           Origin = null,
                           CoordinateDefinition = null,
                           AbsolutePositionX = null,
                           RelativePositionX = null,
                           TranslationX =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Rigid),
                           TranslationY =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Rigid),
                           TranslationZ =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Rigid),
                           RotationX =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid),
                           RotationY =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid),
                           RotationZ =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid)
                       },
                       new StructuralPointSupport(Guid.NewGuid(),
                                                  "Sn2",
                                                  model.OfType<StructuralCurveMember>()
                                                       .Single(x => x.Name == "B2"))
                       {
                           BoundaryCondition = Enums.StructuralPointSupportType.OnBeam,
                           CoordinateSystem = Enums.CoordinateSystem.Global,
                           Origin = Enums.Origin.FromStart,
                           CoordinateDefinition = Enums.CoordinateDefinition.Relative,
                           AbsolutePositionX = null,
                           RelativePositionX = 0,
                           TranslationX =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Rigid),
                           TranslationY =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Rigid),
                           TranslationZ =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Rigid),
                           RotationX =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid),
                           RotationY =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid),
                           RotationZ =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid)
                       },
                       new StructuralPointSupport(Guid.NewGuid(),
                                                  "Sn3",
                                                  model.OfType<StructuralCurveMember>()
                                                       .Single(x => x.Name == "B3"))
                       {
                           BoundaryCondition = Enums.StructuralPointSupportType.OnBeam,
                           CoordinateSystem = Enums.CoordinateSystem.Local,
                           Origin = Enums.Origin.FromStart,
                           CoordinateDefinition = Enums.CoordinateDefinition.Absolute,
                           AbsolutePositionX = UnitsNet.Length.FromMeters(1.25),
                           RelativePositionX = null,
                           TranslationX =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Flexible,
                                                                                 UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-2)),
                           TranslationY =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Flexible,
                                                                                 UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-1)),
                           TranslationZ =
                               new Subtypes.Constraint<UnitsNet.ForcePerLength?>(Enums.ConstraintType.Flexible,
                                                                                 UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(-1.5)),
                           RotationX =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid),
                           RotationY =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid),
                           RotationZ =
                               new Subtypes.Constraint<UnitsNet.RotationalStiffness?>(Enums.ConstraintType.Rigid)
                       }
                   };
        }
    }
}
