/*
 * Maps each property of ExcelRelConnectsStructuralMember to a sheet entry with a fixed order, and,
 * for most properties, a header, a number format and a unit configuration. The constructor
 * declares the dependency on ExcelStructuralCurveMember first, so the Member reference has a
 * declared target type. Translation stiffness uses force per length, while rotation stiffness uses
 * rotational stiffness. Every order value comes from the private Order enum, which keeps positions
 * in one place.
 */
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
	public sealed class ExcelRelConnectsStructuralMemberConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsStructuralMember>
	{
		/// <summary>
		/// The stiffness columns share this .NET custom format, which writes six decimal places: a
		/// value of 12.5 becomes "12.500000" and 0 becomes "0.000000".
		/// </summary>
		private const string stiffnessFormat = "0.000000";

		public ExcelRelConnectsStructuralMemberConfiguration()
		{
			// Registers ExcelStructuralCurveMember as a dependency of this configuration, which
			// matches the HasReferenceTo target on Member below; the two should be changed
			// together.
			DependsOn(typeof(ExcelStructuralCurveMember));

			// Member is given no explicit header, only an order and a reference to
			// ExcelStructuralCurveMember.
			Property(x => x.Member)
				.HasOrder((int)Order.Member)
				.HasReferenceTo(typeof(ExcelStructuralCurveMember));

			Property(x => x.Position)
				.HasOrder((int)Order.Position);

			// The six release-type properties get short axis headers (ux, uy, uz, fix, fiy, fiz)
			// and no format or unit configuration.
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

			// Translation stiffness headers carry a "{unit}" token next to a force-per-length unit
			// configuration built from meganewtons per meter and kilopounds-force per foot,
			// applied the same way to X, Y and Z.
			Property(x => x.TranslationXStiffness)
				.HasOrder((int)Order.TranslationXStiffness)
				.HasHeader("Stiffness X {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

			Property(x => x.TranslationYStiffness)
				.HasOrder((int)Order.TranslationYStiffness)
				.HasHeader("Stiffness Y {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

			Property(x => x.TranslationZStiffness)
				.HasOrder((int)Order.TranslationZStiffness)
				.HasHeader("Stiffness Z {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureForcePerLengthUnitWithMeganewtonsPerMeterAndKilopoundsForcePerFoot);

			// Rotation stiffness switches to a rotational stiffness unit configuration built from
			// meganewton meters per radian and kilopound-force feet per degree.
			Property(x => x.RotationXStiffness)
				.HasOrder((int)Order.RotationXStiffness)
				.HasHeader("Stiffness Fix {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

			Property(x => x.RotationYStiffness)
				.HasOrder((int)Order.RotationYStiffness)
				.HasHeader("Stiffness Fiy {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

			Property(x => x.RotationZStiffness)
				.HasOrder((int)Order.RotationZStiffness)
				.HasHeader("Stiffness Fiz {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureRotationalStiffnessUnitWithMeganewtonMetersPerRadianAndKilopoundForceFeetPerDegrees);

			// ParentId is the only property here tied to a version, 1.0.6, through
			// IsVersionedFrom.
			Property(x => x.ParentId)
				.HasOrder((int)Order.ParentId)
				.HasHeader("Parent ID")
				.IsVersionedFrom(new System.Version(1, 0, 6));
		}

		/// <summary>
		/// Orders start at 2 and run without gaps up to 16, so inserting a property means
		/// renumbering every entry after it.
		/// </summary>
		private enum Order
		{
			Member = 2,
			Position = 3,
			TranslationXType = 4,
			TranslationYType = 5,
			TranslationZType = 6,
			RotationXType = 7,
			RotationYType = 8,
			RotationZType = 9,
			TranslationXStiffness = 10,
			TranslationYStiffness = 11,
			TranslationZStiffness = 12,
			RotationXStiffness = 13,
			RotationYStiffness = 14,
			RotationZStiffness = 15,
			ParentId = 16
		}
	}
}
