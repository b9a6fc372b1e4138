/*
 * Pairs a model object with the polyhedron drawn for it; the object is required, while the
 * polyhedron may be null when no geometry could be produced.
 */
using Infrastructure.Geometry;
using ModelExchanger.BimPlus.DataAccess.Models;
using GarveNor.CodeContracts;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
	public class BimPlusObjectWithPolyeder
	{
		public BimPlusObjectWithPolyeder(IBimPlusObject bimPlusObject, Polyeder polyeder)
		{
			BimPlusObject = Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));
			Polyeder = polyeder;
		}

		public IBimPlusObject BimPlusObject { get; }
		public Polyeder? Polyeder { get; }
	}
}
