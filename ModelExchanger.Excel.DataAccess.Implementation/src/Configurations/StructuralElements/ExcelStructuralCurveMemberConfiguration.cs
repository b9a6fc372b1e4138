/*
 * Describes how each property of ExcelStructuralCurveMember is laid out and converted when
 * exchanged with a spreadsheet. The constructor registers every mapped property through the fluent
 * Property(...) builder inherited from ExcelObjectCommonConfiguration. Each property gets a
 * position from the private Order enum, an optional header and, for measured values, unit and
 * number-format settings. Properties that point to objects of other types are tied to those types
 * with a separator character, and the same types are named in DependsOn. Some columns are limited
 * to a version range, and the two older eccentricities also take compatibility rules from the
 * injected resolver.
 */
using ModelExchanger.Excel.DataAccess.Implementation.Compatibility;
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.Libraries;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    /// <summary>
    /// All configuration happens inside the constructor. The class declares no fields of its own,
    /// and the resolver is used only while the constructor runs.
    /// </summary>
    public sealed class ExcelStructuralCurveMemberConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveMember>
    {
        #region Ctors

        /// <summary>
        /// The resolver is queried twice, for EccentricityEy and EccentricityEz, with this model
        /// type and the property name taken through nameof, so renaming either property changes the
        /// key passed to ResolveAll.
        /// </summary>
        public ExcelStructuralCurveMemberConfiguration(IExcelObjectPropertyCompatibilityResolver compatibilityResolver)
        {
            // Each type listed here is also a HasReferenceTo target below: point connections for
            // Nodes and InternalNodes, cross-sections for CrossSection, and varying members for
            // ArbitraryDefinition, so the two lists currently match.
            DependsOn(typeof(ExcelStructuralPointConnection), typeof(ExcelStructuralCrossSection), typeof(ExcelStructuralCurveMemberVarying));

            // CrossSection uses ReferencesMode.ReferencesOne while Nodes and InternalNodes use
            // ReferencesMode.Multiple; all three use ';' as the separator character.
            Property(x => x.CrossSection)
                .HasOrder((int)Order.CrossSection)
                .HasReferenceTo(typeof(ExcelStructuralCrossSection), ReferencesMode.ReferencesOne, ';');

            Property(x => x.Type)
                .HasOrder((int)Order.Type);

            Property(x => x.Nodes)
                .HasOrder((int)Order.Nodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

            Property(x => x.Segments)
                .HasOrder((int)Order.Segments);

            Property(x => x.NodeStartName)
                .HasHeader("Begin node")
                .HasOrder((int)Order.NodeStartName);

            Property(x => x.NodeEndName)
                .HasHeader("End node")
                .HasOrder((int)Order.NodeEndName);

            Property(x => x.InternalNodes)
                .HasOrder((int)Order.InternalNodes)
                .HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple, ';');

            // Length and the three LCS coordinates share the base class meters/feet unit
            // configuration with a "{unit}" header placeholder and a three-decimal "0.000" format;
            // the rotation below uses degrees with "0.00" instead.
            Property(x => x.Length)
                .HasOrder((int)Order.Length)
                .HasHeader("Length {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.GeometricalShape)
                .HasOrder((int)Order.GeometricalShape);

            Property(x => x.LCSAdjustmentLCS)
                .HasHeader("LCS")
                .HasOrder((int)Order.LCSAdjustmentLCS);

            // The rotation is the only angle in this configuration, which is why it alone uses
            // ConfigureAngleUnitWithDegrees.
            Property(x => x.LCSAdjustmentRotation)
                .HasHeader("LCS Rotation {unit}")
                .HasUnitConfiguration(ConfigureAngleUnitWithDegrees)
                .HasOrder((int)Order.LCSAdjustmentRotation)
                .HasFormat("0.00");

            Property(x => x.LCSAdjustmentX)
                .HasOrder((int)Order.LCSAdjustmentX)
                .HasHeader("Coordinate X {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.LCSAdjustmentY)
                .HasOrder((int)Order.LCSAdjustmentY)
                .HasHeader("Coordinate Y {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.LCSAdjustmentZ)
                .HasOrder((int)Order.LCSAdjustmentZ)
                .HasHeader("Coordinate Z {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeet)
                .HasFormat("0.000");

            Property(x => x.SystemLine)
                .HasOrder((int)Order.SystemLine);

            // EccentricityEy and EccentricityEz are the only properties here bounded above by
            // IsVersionedTo(1.0.5), and the only ones given compatibilities. The eight Analysis
            // and Structural begin/end eccentricities below are versioned from 1.0.6 instead. All
            // ten use millimeters/inches with the whole-number format "0".
            Property(x => x.EccentricityEy)
                .HasOrder((int)Order.EccentricityEy)
                .HasHeader("Eccentricity ey {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.EccentricityEy)))
                .IsVersionedTo(new Version(1, 0, 5));

            Property(x => x.EccentricityEz)
                .HasOrder((int)Order.EccentricityEz)
                .HasHeader("Eccentricity ez {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .HasCompatibilities(compatibilityResolver.ResolveAll(typeof(ExcelStructuralCurveMember), nameof(ExcelStructuralCurveMember.EccentricityEz)))
                .IsVersionedTo(new Version(1, 0, 5));

            // Although the Analysis eccentricities are configured first, the Order enum gives the
            // Structural ones 20–23 and the Analysis ones 24–27, so the HasOrder values, not the
            // sequence of these calls, set their relative position.
            Property(x => x.AnalysisEccentricityYBegin)
                .HasOrder((int)Order.AnalysisEccentricityYBegin)
                .HasHeader("Analysis Y Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.AnalysisEccentricityYEnd)
                .HasOrder((int)Order.AnalysisEccentricityYEnd)
                .HasHeader("Analysis Y Eccentricity of End Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.AnalysisEccentricityZBegin)
                .HasOrder((int)Order.AnalysisEccentricityZBegin)
                .HasHeader("Analysis Z Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.AnalysisEccentricityZEnd)
                .HasOrder((int)Order.AnalysisEccentricityZEnd)
                .HasHeader("Analysis Z Eccentricity of End Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.StructuralEccentricityYBegin)
                .HasOrder((int)Order.StructuralEccentricityYBegin)
                .HasHeader("Structural Y Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.StructuralEccentricityYEnd)
                .HasOrder((int)Order.StructuralEccentricityYEnd)
                .HasHeader("Structural Y Eccentricity of End Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.StructuralEccentricityZBegin)
                .HasOrder((int)Order.StructuralEccentricityZBegin)
                .HasHeader("Structural Z Eccentricity of Beg Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.StructuralEccentricityZEnd)
                .HasOrder((int)Order.StructuralEccentricityZEnd)
                .HasHeader("Structural Z Eccentricity of End Node {unit}")
                .HasUnitConfiguration(ConfigureLengthUnitWithMillimetersAndInches)
                .HasFormat("0")
                .IsVersionedFrom(new Version(1, 0, 6));

            Property(x => x.Layer)
                .HasOrder((int)Order.Layer);

            Property(x => x.Behaviour)
                .HasHeader("Behaviour in analysis")
                .HasOrder((int)Order.Behaviour);

            Property(x => x.Color)
                .HasOrder((int)Order.Color);

            // ArbitraryDefinition is configured near the end but has Order value 3, right after
            // CrossSection. It references one ExcelStructuralCurveMemberVarying, a type whose own
            // configuration is versioned from 1.0.5, the same version used here.
            Property(x => x.ArbitraryDefinition)
                .HasHeader("Arbitrary definition")
                .HasOrder((int)Order.ArbitraryDefinition)
                .HasReferenceTo(typeof(ExcelStructuralCurveMemberVarying), ReferencesMode.ReferencesOne, ';')
                .IsVersionedFrom(new Version(1, 0, 5));

            // ParentId starts at 1.0.5 here, whereas the rib configuration starts its ParentId at
            // 1.0.6.
            Property(x => x.ParentId)
                .HasHeader("Parent ID")
                .HasOrder((int)Order.ParentId)
                .IsVersionedFrom(new Version(1, 0, 5));
        }

        #endregion

        #region Types

        /// <summary>
        /// Values run from 2 to 31 with no gaps or duplicates, and each is cast to int for
        /// HasOrder. To keep that, adding a column in the middle means shifting every value after
        /// it. The declaration order here differs from the order of the Property calls above.
        /// </summary>
        private enum Order
        {
            CrossSection = 02,
            ArbitraryDefinition = 03,
            Type = 04,
            Nodes = 05,
            Segments = 06,
            NodeStartName = 07,
            NodeEndName = 08,
            InternalNodes = 09,
            Length = 10,
            GeometricalShape = 11,
            LCSAdjustmentLCS = 12,
            LCSAdjustmentRotation = 13,
            LCSAdjustmentX = 14,
            LCSAdjustmentY = 15,
            LCSAdjustmentZ = 16,
            SystemLine = 17,
            EccentricityEy = 18,
            EccentricityEz = 19,
            StructuralEccentricityYBegin = 20,
            StructuralEccentricityYEnd = 21,
            StructuralEccentricityZBegin = 22,
            StructuralEccentricityZEnd = 23,
            AnalysisEccentricityYBegin = 24,
            AnalysisEccentricityYEnd = 25,
            AnalysisEccentricityZBegin = 26,
            AnalysisEccentricityZEnd = 27,
            Layer = 28,
            Behaviour = 29,
            Color = 30,
            ParentId = 31,
        }

        #endregion
    }
}
