/*
 * Builds a structural surface member region from a surface member, a material and a boundary of
 * curves, filling in defaults for any part not supplied. By default the boundary comes from
 * CurveBuilder.QuickCreate and is closed automatically when the model is built. Supplying curves
 * or nodes switches that automatic closing off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public class StructuralSurfaceMemberRegionBuilder : GarveNor.DataBuilders.BuilderBase<StructuralSurfaceMemberRegion, StructuralSurfaceMemberRegionBuilder>
    {
        private Guid? parentId;

        private StructuralSurfaceMember _surface = StructuralSurfaceMemberBuilder.Create();

        /// <summary>
        /// Stays true only while the default curves are in use; WithCurves and WithNodes clear it,
        /// so caller-supplied boundaries are never altered.
        /// </summary>
        private bool autoCurves = true;

        private IReadOnlyList<Curve<StructuralPointConnection>> _curves =
            CurveBuilder<StructuralPointConnection>.QuickCreate(4, 1);

        private StructuralMaterial _material = StructuralMaterialBuilder.Create();

        protected override string NamePrefix
        {
            get { return "R"; }
        }

        protected override StructuralSurfaceMemberRegion CreateModel()
        {
            // If the default boundary is open, the last curve's end node is replaced by the first
            // curve's start node. This changes the Nodes of that curve object in place rather than
            // adding a new curve.
            if (autoCurves && _curves.First().NodeStart != _curves.Last().NodeEnd)
            {
                var last = _curves.Last();
                last.Nodes = last.Nodes.Except(new[] {last.NodeEnd}).Concat(new[] {_curves.First().NodeStart}).ToList();
            }

            // Alignment, thickness (25 mm) and eccentricity (1.25 mm) are fixed here and have no
            // setters. Area is computed from whichever curves are in use at build time.
            return new StructuralSurfaceMemberRegion(Id, Name, _surface, _curves, _material)
                   {
                       Alignment = Member2DAlignment.Centre,
                       Thickness = Length.FromMillimeters(25),
                       EccentricityEz = Length.FromMillimeters(1.25),
                       Area = _curves.CalculateArea(),
                       ParentId = parentId
                   };
        }

        public StructuralSurfaceMemberRegionBuilder WithMaterial(StructuralMaterial value)
        {
            _material = value;
            return this;
        }

        public StructuralSurfaceMemberRegionBuilder WithMember2D(StructuralSurfaceMember member2D)
        {
            _surface = member2D;
            return this;
        }

        public StructuralSurfaceMemberRegionBuilder WithCurves(IEnumerable<Curve<StructuralPointConnection>> edges)
        {
            // Copies the sequence into a list at call time, so later changes to the source
            // enumerable are not seen.
            _curves = edges.ToList();
            autoCurves = false;

            return this;
        }

        public StructuralSurfaceMemberRegionBuilder WithNodes(params StructuralPointConnection[] nodes)
        {
            var curves = new List<Curve<StructuralPointConnection>>();

            for (var i = 0; i < nodes.Length; i++)
            {
                // Each node is joined to the next one, and the final node wraps back to the first.
                // For example, nodes A, B, C give A–B, B–C, C–A. A single node A gives one curve
                // A–A, and no nodes give an empty list.
                var nds = i + 2 <= nodes.Length ? nodes.Skip(i).Take(2).ToArray() : new[] { nodes.Last(), nodes.First() };
                curves.Add(new Curve<StructuralPointConnection>(CurveGeometricalShape.Polyline, nds));
            }

            _curves = curves;
            autoCurves = false;

            return this;
        }

        public StructuralSurfaceMemberRegionBuilder WithParentId(Guid? parentId)
        {
            this.parentId = parentId;

            return this;
        }
    }
}
