/*
 * Maps ExcelStructuralCurveEdge properties in a fixed order: a reference to one surface member,
 * references to several point connections, the segments, and a parent ID versioned from 1.0.6.
 */
using ModelExchanger.Excel.DataAccess.Models.Attributes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Configurations.StructuralElements
{
	public sealed class ExcelStructuralCurveEdgeConfiguration : ExcelObjectCommonConfiguration<ExcelStructuralCurveEdge>
	{
		public ExcelStructuralCurveEdgeConfiguration()
		{
			DependsOn(typeof(ExcelStructuralSurfaceMember), typeof(ExcelStructuralPointConnection));

			// Member2D points at a single ExcelStructuralSurfaceMember under the explicit header
			// "2D Member".
			Property(x => x.Member2D)
				.HasOrder((int)Order.Member2D)
				.HasHeader("2D Member")
				.HasReferenceTo(typeof(ExcelStructuralSurfaceMember));

			// ReferencesMode.Multiple lets Nodes refer to several ExcelStructuralPointConnection
			// entries, not just one.
			Property(x => x.Nodes)
				.HasOrder((int)Order.Nodes)
				.HasReferenceTo(typeof(ExcelStructuralPointConnection), ReferencesMode.Multiple);

			Property(x => x.Segments)
				.HasOrder((int)Order.Segments);

			Property(x => x.ParentId)
				.HasOrder((int)Order.ParentId)
				.HasHeader("Parent ID")
				.IsVersionedFrom(new System.Version(1, 0, 6));
		}

		/// <summary>
		/// Orders run from 2 to 5 without gaps.
		/// </summary>
		private enum Order
		{
			Member2D = 2,
			Nodes = 3,
			Segments = 4,
			ParentId = 5
		}
	}
}
