/*
 * Maps rigid-member rows to spreadsheet columns, in the same way as the rigid-link configuration.
 * Here the connection is tied to one node and to 2D members, edges, internal edges and 1D members.
 * Four columns reference other row types, and DependsOn names exactly those four target types.
 * Every stiffness and resistance quantity is configured per unit length compared with its
 * rigid-link counterpart, for example pressure instead of force per length. The private Order enum
 * fixes all column positions.
 */
using System;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    public sealed class ExcelRelConnectsRigidMemberConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsRigidMember>
    {
        /// <summary>
        /// Six-decimal format shared by all twelve stiffness and resistance columns below, so 2 is
        /// written as "2.000000".
        /// </summary>
        private const string stiffnessFormat = "0.000000";
        public ExcelRelConnectsRigidMemberConfiguration()
        {
            // Each of these four types is the target of exactly one HasReferenceTo call below.
            // Point connections go with Node, surface members with Members2D, curve edges with
            // InternalEdges, and curve members with Members1D.
            DependsOn(
                typeof(ExcelStructuralPointConnection),
                typeof(ExcelStructuralSurfaceMember),
                typeof(ExcelStructuralCurveEdge),
                typeof(ExcelStructuralCurveMember));

            // ReferencesMode.ReferencesOne allows exactly one node per row, while the other reference
            // columns use the default mode.
            Property(x => x.Node)
                .HasOrder((int)Order.Node)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.ReferencesOne);
            Property(x => x.Members2D)
                .HasOrder((int)Order.Members2D)
                .HasHeader("2D Members")
                .HasReferenceTo(typeof(ExcelStructuralSurfaceMember));
            // Edges sets neither a header nor a reference. Unlike InternalEdges, it is not linked
            // to another row type in this configuration.
            Property(x => x.Edges)
                .HasOrder((int)Order.Edges);
            // Two headers are registered for this one column: the unversioned "Internal edge" and
            // "Internal edges" tagged with version 1.0.0. HasHeader's version handling decides
            // which spelling applies to a given sheet.
            Property(x => x.InternalEdges)
                .HasOrder((int)Order.InternalEdges)
                .HasHeader("Internal edge")
                .HasHeader("Internal edges", new Version(1, 0, 0))
                .HasReferenceTo(typeof(ExcelStructuralCurveEdge));
            Property(x => x.Members1D)
                .HasOrder((int)Order.Members1D)
                .HasHeader("1D Members")
                .HasReferenceTo(typeof(ExcelStructuralCurveMember));
            // Like Edges, Type gets only a position, with no header, format or unit set here.
            Property(x => x.Type)
                .HasOrder((int)Order.Type);
            Property(x => x.TranslationXType)
                .HasOrder((int)Order.TranslationXType)
                .HasHeader("ux");
            Property(x => x.TranslationYType)
                .HasOrder((int)Order.TranslationYType)
                .HasHeader("uy");
            Property(x => x.TranslationZType)
                .HasOrder((int)Order.TranslationZType)
                .HasHeader("uz");
            Property(x => x.RotationXType)
                .HasOrder((int)Order.RotationXType)
                .HasHeader("fix");
            Property(x => x.RotationYType)
                .HasOrder((int)Order.RotationYType)
                .HasHeader("fiy");
            Property(x => x.RotationZType)
                .HasOrder((int)Order.RotationZType)
                .HasHeader("fiz");

            // Translational stiffness uses a pressure unit, meganewtons per square metre or
            // kip-force per square foot. That is force per length divided again by length, where
            // the rigid link uses plain force per length.
            Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationXStiffness)
                .HasHeader($"Stiffness X {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationYStiffness)
                .HasHeader($"Stiffness Y {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationZStiffness)
                .HasHeader($"Stiffness Z {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);
            // Rotational stiffness is likewise per length: per radian per metre, or per degree per
            // foot, as the configuration method's name states.
            Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationXStiffness)
                .HasHeader($"Stiffness Fix {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationYStiffness)
                .HasHeader($"Stiffness Fiy {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);
            Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationZStiffness)
                .HasHeader($"Stiffness Fiz {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

            // Translational resistance uses force per length, the unit the rigid link uses for its
            // stiffness. Rotational resistance below uses torque per length. Both keep the
            // six-decimal format.
            Property(x => x.TranslationXResistance)
                .HasOrder((int)Order.TranslationXResistance)
                .HasHeader($"Resistance X {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationYResistance)
                .HasOrder((int)Order.TranslationYResistance)
                .HasHeader($"Resistance Y {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.TranslationZResistance)
                .HasOrder((int)Order.TranslationZResistance)
                .HasHeader($"Resistance Z {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);
            Property(x => x.RotationXResistance)
                .HasOrder((int)Order.RotationXResistance)
                .HasHeader($"Resistance Fix {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
            Property(x => x.RotationYResistance)
                .HasOrder((int)Order.RotationYResistance)
                .HasHeader($"Resistance Fiy {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
            Property(x => x.RotationZResistance)
                .HasOrder((int)Order.RotationZResistance)
                .HasHeader($"Resistance Fiz {{unit}}")
                .HasFormat(stiffnessFormat)
                .HasUnitConfiguration(ConfigureTorquePerLengthUnitWithMeganewtonMetersPerMeterAndKilopoundForceFeetPerFoot);
        }

        /// <summary>
        /// Values feed HasOrder, and each member after the first is one more than the previous.
        /// Inserting a member therefore moves every later column.
        /// </summary>
        private enum Order
        {
            /// <summary>
            /// Starting at 2 puts Node, Members2D, Edges, InternalEdges and Members1D at 2 to 6 and
            /// Type at 7. The six type columns take 8 to 13, and RotationZResistance ends at 25.
            /// </summary>
            Node = 2,
            Members2D,
            Edges,
            InternalEdges,
            Members1D,
            Type,
            TranslationXType,
            TranslationYType,
            TranslationZType,
            RotationXType,
            RotationYType,
            RotationZType,
            /// <summary>
            /// Stiffness and resistance interleave per axis from here: TranslationXStiffness 14,
            /// TranslationXResistance 15, and so on. The constructor registers them in two separate
            /// groups.
            /// </summary>
            TranslationXStiffness,
            TranslationXResistance,
            TranslationYStiffness,
            TranslationYResistance,
            TranslationZStiffness,
            TranslationZResistance,
            RotationXStiffness,
            RotationXResistance,
            RotationYStiffness,
            RotationYResistance,
            RotationZStiffness,
            RotationZResistance
        }
    }
}
