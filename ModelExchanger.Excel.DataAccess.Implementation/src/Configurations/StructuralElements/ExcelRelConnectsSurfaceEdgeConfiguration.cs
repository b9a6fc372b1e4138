/*
 * Maps each property of ExcelRelConnectsSurfaceEdge to a sheet entry with a fixed order, and in
 * most cases a header, number format and unit configuration. The referenced
 * ExcelStructuralSurfaceMember is declared as a dependency before Member2D points at it. Stiffness
 * uses per-area and per-length units rather than the force-per-length and rotational stiffness
 * units of ExcelRelConnectsStructuralMember. Edge position is described by coordinate definition,
 * origin, and start and end points in length units. All order values come from the private Order
 * enum.
 */
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
	public sealed class ExcelRelConnectsSurfaceEdgeConfiguration : ExcelObjectCommonConfiguration<ExcelRelConnectsSurfaceEdge>
	{
		/// <summary>
		/// Six decimal places for every stiffness value; for example, 0.25 is written as
		/// "0.250000".
		/// </summary>
		private const string stiffnessFormat = "0.000000";

		public ExcelRelConnectsSurfaceEdgeConfiguration()
		{
			// Declares ExcelStructuralSurfaceMember as the type this configuration depends on,
			// matching the reference target of Member2D.
			DependsOn(typeof(ExcelStructuralSurfaceMember));

			// Member2D gets the explicit header "2D Member" and refers to rows of
			// ExcelStructuralSurfaceMember.
			Property(x => x.Member2D)
				.HasOrder((int)Order.Member2D)
				.HasHeader("2D Member")
				.HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

			// The "0" format writes Edge with no decimal places, so a value of 3 appears as "3".
			Property(x => x.Edge)
				.HasOrder((int)Order.Edge)
				.HasFormat("0");

			// Release types use the same short axis headers as the other connection
			// configurations, with no unit or format.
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

			// Translation stiffness here uses a pressure unit configuration, meganewtons per
			// square meter or kilopounds-force per square foot, with "{unit}" in the header.
			Property(x => x.TranslationXStiffness)
				.HasOrder((int)Order.TranslationXStiffness)
				.HasHeader("Stiffness X {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);

			Property(x => x.TranslationYStiffness)
				.HasOrder((int)Order.TranslationYStiffness)
				.HasHeader("Stiffness Y {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);

			Property(x => x.TranslationZStiffness)
				.HasOrder((int)Order.TranslationZStiffness)
				.HasHeader("Stiffness Z {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigurePressureUnitWithMeganewtonsPerSquareMeterAndKilopoundsForcePerSquareFoot);

			// Rotation stiffness uses rotational stiffness per length, meganewton meters per
			// radian per meter or kilopound-force feet per degree per foot.
			Property(x => x.RotationXStiffness)
				.HasOrder((int)Order.RotationXStiffness)
				.HasHeader("Stiffness Fix {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

			Property(x => x.RotationYStiffness)
				.HasOrder((int)Order.RotationYStiffness)
				.HasHeader("Stiffness Fiy {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

			Property(x => x.RotationZStiffness)
				.HasOrder((int)Order.RotationZStiffness)
				.HasHeader("Stiffness Fiz {unit}")
				.HasFormat(stiffnessFormat)
				.HasUnitConfiguration(ConfigureRotationalStiffnessPerLengthUnitWithMeganewtonMetersPerRadianPerMeterAndKilopoundForceFeetPerDegreesPerFoot);

			// CoordinateDefinition and Origin are given only an order, with no header, format or
			// unit.
			Property(x => x.CoordinateDefinition)
				.HasOrder((int)Order.CoordinateDefinition);

			Property(x => x.Origin)
				.HasOrder((int)Order.Origin);

			// Start and end points use a length unit configuration of meters or feet, or a plain
			// double, and the "0.000" format, so 2.5 is written as "2.500".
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

			// ParentId is versioned from 1.0.6 and is the only property here marked that way.
			Property(x => x.ParentId)
				.HasOrder((int)Order.ParentId)
				.HasHeader("Parent ID")
				.IsVersionedFrom(new System.Version(1, 0, 6));
		}

		/// <summary>
		/// Values run from 2 to 20 with no gaps; EndPoint sits before ParentId, so new properties
		/// placed before ParentId shift its order.
		/// </summary>
		private enum Order
		{
			Member2D = 2,
			Edge = 3,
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
			CoordinateDefinition = 16,
			Origin = 17,
			StartPoint = 18,
			EndPoint = 19,
			ParentId = 20
		}
	}
}
