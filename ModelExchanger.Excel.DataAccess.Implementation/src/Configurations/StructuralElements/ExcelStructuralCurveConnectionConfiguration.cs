/*
 * Maps each property of ExcelStructuralCurveConnection to a sheet entry with a fixed order, and
 * for most properties a header, unit configuration and number format. It depends on both
 * ExcelStructuralCurveMember and ExcelStructuralCurveMemberRib, one for each reference property.
 * Stiffness units match those of ExcelRelConnectsSurfaceEdge: pressure for translation and
 * rotational stiffness per length for rotation. Unlike that configuration it adds Type and
 * CoordinateSystem, which moves every later order value up. All positions come from the private
 * Order enum.
 */
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
	public sealed class ExcelStructuralCurveConnectionConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveConnection>
	{
		/// <summary>
		/// Stiffness values are written with six decimal places; for example, 1 becomes "1.000000".
		/// </summary>
		private const string stiffnessFormat = "0.000000";

		public ExcelStructuralCurveConnectionConfiguration()
		{
			// Both types passed here are the reference targets of Member and MemberRib below; a
			// new reference property needs its target added to this list as well.
			DependsOn(typeof(ExcelStructuralCurveMember), typeof(ExcelStructuralCurveMemberRib));

			// Member and MemberRib are each a reference with only an order and no explicit header.
			Property(x => x.Member)
				.HasOrder((int)Order.Member)
				.HasReferenceTo(typeof(ExcelStructuralCurveMember));

			Property(x => x.MemberRib)
				.HasOrder((int)Order.MemberRib)
				.HasReferenceTo(typeof(ExcelStructuralCurveMemberRib));

			// Type is given an order only; it sits between the references and the release types.
			Property(x => x.Type)
				.HasOrder((int)Order.Type);

			// The six release types keep the same short headers as the other connection
			// configurations.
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

			// Here HasUnitConfiguration is chained before HasFormat, the reverse of the other
			// files, while the unit and format arguments stay the same for X, Y and Z.
			Property(x => x.TranslationXStiffness)
				.HasOrder((int)Order.TranslationXStiffness)
				.HasHeader("Stiffness X {unit}")
				.HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot)
				.HasFormat(stiffnessFormat);

			Property(x => x.TranslationYStiffness)
				.HasOrder((int)Order.TranslationYStiffness)
				.HasHeader("Stiffness Y {unit}")
				.HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot)
				.HasFormat(stiffnessFormat);

			Property(x => x.TranslationZStiffness)
				.HasOrder((int)Order.TranslationZStiffness)
				.HasHeader("Stiffness Z {unit}")
				.HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot)
				.HasFormat(stiffnessFormat);

			// Rotation stiffness uses the per-length rotational stiffness configuration, the same
			// as for surface edge connections.
			Property(x => x.RotationXStiffness)
				.HasOrder((int)Order.RotationXStiffness)
				.HasHeader("Stiffness Fix {unit}")
				.HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot)
				.HasFormat(stiffnessFormat);

			Property(x => x.RotationYStiffness)
				.HasOrder((int)Order.RotationYStiffness)
				.HasHeader("Stiffness Fiy {unit}")
				.HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot)
				.HasFormat(stiffnessFormat);

			Property(x => x.RotationZStiffness)
				.HasOrder((int)Order.RotationZStiffness)
				.HasHeader("Stiffness Fiz {unit}")
				.HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot)
				.HasFormat(stiffnessFormat);

			// CoordinateSystem, CoordinateDefinition and Origin each get an order only.
			Property(x => x.CoordinateSystem)
				.HasOrder((int)Order.CoordinateSystem);

			Property(x => x.CoordinateDefinition)
				.HasOrder((int)Order.CoordinateDefinition);

			Property(x => x.Origin)
				.HasOrder((int)Order.Origin);

			// Start and end points share the meters, feet or double length configuration and the
			// "0.000" format, so 4 is written as "4.000".
			Property(x => x.StartPoint)
				.HasOrder((int)Order.StartPoint)
				.HasHeader("Start point {unit}")
				.HasFormat("0.000")
				.HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

			Property(x => x.EndPoint)
				.HasOrder((int)Order.EndPoint)
				.HasHeader("End point {unit}")
				.HasFormat("0.000")
				.HasUnitConfiguration(ConfigureLengthUnitWithMetersAndFeetOrDouble);

			// ParentId is the only property versioned from 1.0.6.
			Property(x => x.ParentId)
				.HasOrder((int)Order.ParentId)
				.HasHeader("Parent ID")
				.IsVersionedFrom(new System.Version(1, 0, 6));
		}

		/// <summary>
		/// Orders run from 2 to 22 without gaps; Type at 4 pushes the release types to 5 through
		/// 10, one place later than in the other connection configurations.
		/// </summary>
		private enum Order
		{
			Member = 2,
			MemberRib = 3,
			Type = 4,
			TranslationXType = 5,
			TranslationYType = 6,
			TranslationZType = 7,
			RotationXType = 8,
			RotationYType = 9,
			RotationZType = 10,
			TranslationXStiffness = 11,
			TranslationYStiffness = 12,
			TranslationZStiffness = 13,
			RotationXStiffness = 14,
			RotationYStiffness = 15,
			RotationZStiffness = 16,
			CoordinateSystem = 17,
			CoordinateDefinition = 18,
			Origin = 19,
			StartPoint = 20,
			EndPoint = 21,
			ParentId = 22
		}
	}
}
