/*
 * Describes how rigid cross connection objects map to worksheet columns, building the whole
 * mapping in the constructor through chained Property calls on the common base configuration. Each
 * property gets a column position from the private Order enum, and most get an explicit header.
 * Stiffness and resistance columns also get a three-decimal format, a unit routine and a '{unit}'
 * header placeholder. The type depends on curve members, which its Members column references, and
 * carries version markers at both type and column level.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
    #region - Using Directives -

    using Models.Attributes;
    using Models.StructuralElements;

    #endregion

    /// <summary>
    /// Represents a configuration of rigid cross connection object in the workbook.
    /// </summary>
    /// <seealso cref="ExcelObjectCommonConfiguration{ExcelRelConnectsRigidCross}" />
    public sealed class ExcelRelConnectsRigidCrossConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsRigidCross>
    {
        #region - Ctors -

        /// <summary>
        /// Every chain below starts from this.Property with a lambda selecting one model property,
        /// then adds that column's settings fluently.
        /// </summary>
        public ExcelRelConnectsRigidCrossConfiguration()
        {
            // The Members column below references this same type through HasReferenceTo, so the
            // dependency and the reference must be changed together.
            this.DependsOn(typeof(ExcelStructuralCurveMember));

            // Marks the object type as versioned from 1.0.3; ParentId adds its own later marker of
            // 1.0.6.
            this.IsVersionedFrom(new System.Version(1, 0, 3));

            // Members may hold several curve member references, with ';' given as the separator;
            // its position, Order.Members, is 3.
            this.Property(x => x.Members)
                .HasOrder((int)Order.Members)
                .HasHeader("1D Members")
                .HasReferenceTo(typeof(ExcelStructuralCurveMember), ReferencesMode.Multiple, ';');

            // Type gets only a position, 4, and no explicit header.
            this.Property(x => x.Type)
                .HasOrder((int)Order.Type);

            // The six release type columns fill positions 5 to 10: X, Y, Z translation, then X, Y,
            // Z rotation. X and Y use the suffixes 1 and 2, and Z uses the plain headers 'u' and
            // 'fi'.
            this.Property(x => x.TranslationXType)
                .HasOrder((int)Order.TranslationFirstType)
                .HasHeader("u1");

            this.Property(x => x.TranslationYType)
                .HasOrder((int)Order.TranslationSecondType)
                .HasHeader("u2");

            this.Property(x => x.TranslationZType)
                .HasOrder((int)Order.TranslationType)
                .HasHeader("u");

            this.Property(x => x.RotationXType)
                .HasOrder((int)Order.RotationFirstType)
                .HasHeader("fi1");

            this.Property(x => x.RotationYType)
                .HasOrder((int)Order.RotationSecondType)
                .HasHeader("fi2");

            this.Property(x => x.RotationZType)
                .HasOrder((int)Order.RotationType)
                .HasHeader("fi");

            // Stiffness and resistance alternate per axis from position 11: u1 takes 11 and 12, u2
            // takes 13 and 14, and u takes 15 and 16. '{unit}' is one of the placeholders the
            // header configuration accepts, and '0.000' shows three decimals.
            this.Property(x => x.TranslationXStiffness)
                .HasOrder((int)Order.TranslationFirstStiffness)
                .HasHeader("Stiffness u1 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

            // Resistance columns pass the force routine, while the stiffness column above passes
            // the force-per-length one.
            this.Property(x => x.TranslationXResistance)
                .HasOrder((int)Order.TranslationFirstResistance)
                .HasHeader("Resistance u1 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);

            this.Property(x => x.TranslationYStiffness)
                .HasOrder((int)Order.TranslationSecondStiffness)
                .HasHeader("Stiffness u2 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

            this.Property(x => x.TranslationYResistance)
                .HasOrder((int)Order.TranslationSecondResistance)
                .HasHeader("Resistance u2 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);

            this.Property(x => x.TranslationZStiffness)
                .HasOrder((int)Order.TranslationStiffness)
                .HasHeader("Stiffness u {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

            this.Property(x => x.TranslationZResistance)
                .HasOrder((int)Order.TranslationResistance)
                .HasHeader("Resistance u {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureForceUnitWithMeganewtonsAndKilopoundsForce);

            // Rotational columns fill 17 to 22 with the same pairing, using the rotational
            // stiffness routine for stiffness and the torque routine for resistance.
            this.Property(x => x.RotationXStiffness)
                .HasOrder((int)Order.RotationFirstStiffness)
                .HasHeader("Stiffness fi1 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            this.Property(x => x.RotationXResistance)
                .HasOrder((int)Order.RotationFirstResistance)
                .HasHeader("Resistance fi1 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);

            this.Property(x => x.RotationYStiffness)
                .HasOrder((int)Order.RotationSecondStiffness)
                .HasHeader("Stiffness fi2 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            this.Property(x => x.RotationYResistance)
                .HasOrder((int)Order.RotationSecondResistance)
                .HasHeader("Resistance fi2 {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);

            this.Property(x => x.RotationZStiffness)
                .HasOrder((int)Order.RotationStiffness)
                .HasHeader("Stiffness fi {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

            this.Property(x => x.RotationZResistance)
                .HasOrder((int)Order.RotationResistance)
                .HasHeader("Resistance fi {unit}")
                .HasFormat("0.000")
                .HasUnitConfiguration(this.ConfigureTorqueUnitWithMeganewtonMetersAndKilopoundForceFeet);

            this.Property(x => x.ParentId)
                .HasOrder((int)Order.ParentId)
                .HasHeader("Parent ID")
                .IsVersionedFrom(new System.Version(1, 0, 6));
        }

        #endregion

        #region - Helpers -

        /// <summary>
        /// Values count up implicitly from Name = 2, so Members is 3 and ParentId is 23; inserting
        /// a member changes the number every later HasOrder call receives.
        /// </summary>
        private enum Order
        {
            Name = 2,
            Members,
            Type,
            TranslationFirstType,
            TranslationSecondType,
            TranslationType,
            RotationFirstType,
            RotationSecondType,
            RotationType,
            TranslationFirstStiffness,
            TranslationFirstResistance,
            TranslationSecondStiffness,
            TranslationSecondResistance,
            TranslationStiffness,
            TranslationResistance,
            RotationFirstStiffness,
            RotationFirstResistance,
            RotationSecondStiffness,
            RotationSecondResistance,
            RotationStiffness,
            RotationResistance,
            ParentId,
        }

        #endregion
    }
}
