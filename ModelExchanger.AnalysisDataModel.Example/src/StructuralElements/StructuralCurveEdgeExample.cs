/*
 * Builds three sample curve edges on surface member S8. Each edge is a single segment whose points
 * are point connections fetched by name from the model. The model must already hold S8 and nodes
 * N87, N88, N89, N90 and N94, or the lookups throw.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnitsNet;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
	public sealed class StructuralCurveEdgeExample : BaseExample<StructuralCurveEdge>
	{
		/// <summary>
		/// All three edges share surface member S8, so if that one lookup fails, no edge is
		/// returned.
		/// </summary>
		protected override IReadOnlyCollection<StructuralCurveEdge> CreateAnalysisObjects(AnalysisModel model)
		{
            // Keyed by name, so duplicate point-connection names in the model make ToDictionary
            // throw before any edge is built.
            IReadOnlyDictionary<string, StructuralPointConnection> pointConnections = model.OfType<StructuralPointConnection>().ToDictionary(x => x.Name, x => x);
            IReadOnlyDictionary<string, StructuralSurfaceMember> surfaceMembers = model.OfType<StructuralSurfaceMember>().ToDictionary(x => x.Name, x => x);
            
			// ES1 and ES2 are straight Line segments given by two points each. ES3 is an Arc3P
			// segment given by three points and reuses N87 and N90 from the other edges.
			return new StructuralCurveEdge[]
            {
				new StructuralCurveEdge
                (
					id: Guid.NewGuid(),
					name: "ES1",
                    member2D: surfaceMembers["S8"],
                    segments: new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new StructuralPointConnection[]{ pointConnections["N87"], pointConnections["N88"] })
                    }
                ),
				new StructuralCurveEdge
                (
					id: Guid.NewGuid(),
					name: "ES2",
                    member2D: surfaceMembers["S8"],
                    segments: new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new StructuralPointConnection[]{ pointConnections["N89"], pointConnections["N90"] })
                    }
                ),
				new StructuralCurveEdge
                (
					id: Guid.NewGuid(),
					name: "ES3",
                    member2D: surfaceMembers["S8"],
                    segments: new Curve<StructuralPointConnection>[]
                    {
                        new Curve<StructuralPointConnection>(CurveGeometricalShape.Arc3P, new StructuralPointConnection[]{ pointConnections["N87"], pointConnections["N90"], pointConnections["N94"] })
                    }
                ),
            };
		}
	}
}
