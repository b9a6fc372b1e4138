/*
 * Builds StructuralSurfaceMember objects with ready defaults: generated curves, a default
 * material, shell type, an LCS adjustment along X and zero eccentricities. Each fluent With*
 * method replaces one private field and returns the same builder, and CreateModel reads every
 * field when the member is made. The autoCurves flag links the curve setters to CreateModel.
 * Generated curves, from the default or from WithNumberOfCurves, get their last curve closed back
 * to the first node. Curves given through WithNodes or WithCurves are passed on unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GarveNor;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public sealed class StructuralSurfaceMemberBuilder : BuilderBase<StructuralSurfaceMember, StructuralSurfaceMemberBuilder>
    {
        /// <summary>
        /// Generated curves used until a curve setter runs; while autoCurves is still true,
        /// CreateModel may rewrite the last of them to close the boundary.
        /// </summary>
        private IReadOnlyList<Curve<StructuralPointConnection>> curves = CurveBuilder<StructuralPointConnection>.QuickCreate(3, 1);
        private StructuralMaterial material = StructuralMaterialBuilder.Create();
        /// <summary>
        /// Left null here; CreateModel fills in a thickness of 1 if neither WithThickness nor
        /// AsRandomVariableThicknessSurface has set one.
        /// </summary>
        private MemberThickness<StructuralPointConnection> thickness;

        private FlexibleEnum<Member2DType> type = new FlexibleEnum<Member2DType>(Member2DType.Shell);

        /// <summary>
        /// Default local axis set-up: XByVector with the vector (1 m, 0, 0) and no rotation.
        /// </summary>
        private LCSAdjustment<Member2DLCSType> lcsAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector)
        {
            Rotation = Angle.Zero,
            X = Length.FromMeters(1),
            Y = Length.Zero,
            Z = Length.Zero,
        };
        private Length analysisEccZ = Length.Zero;
        private Length structuralEccZ = Length.Zero;
        /// <summary>
        /// True while the curves are generated rather than supplied; WithNodes and WithCurves clear
        /// it, and WithNumberOfCurves sets it again.
        /// </summary>
        private bool autoCurves = true;
        private IReadOnlyList<StructuralPointConnection> internalNodes = Array.Empty<StructuralPointConnection>();
        private Guid? parentId;

        protected override string NamePrefix => "S";

        protected override uint DefaultColor => (uint)Color.Yellow.ToArgb();

        protected override StructuralSurfaceMember CreateModel()
        {
            // The default is written back to the field, so it stays in place for later builds from
            // this builder.
            this.thickness ??= MemberThicknessBuilder<StructuralPointConnection>.Setup().WithThickness(1d).Build();

            // The check runs only for generated curves whose first start node differs from the
            // last end node; with supplied curves, short-circuiting means First and Last are never
            // called.
            if (autoCurves && curves.First().NodeStart != curves.Last().NodeEnd)
            {
                //we need to create the curves from node definition
                //inject nodes from first to last one   
                var lastCurve = curves.Last();
                // Except drops the last curve's end node and, being a set operation, any repeated
                // nodes too; the first curve's start node is then appended. For curves A-B, B-C,
                // C-D the last curve's nodes become C, A. The curve object in the list is changed
                // in place.
                var exceptList = lastCurve.Nodes.Cast<StructuralPointConnection>().Except(new[] { lastCurve.NodeEnd });
                var concatList = exceptList.Concat(new[] { curves.First().NodeStart });
                lastCurve.Nodes = concatList.ToList();
            }

            // Alignment, shape, behaviour and layer are fixed, with no setter in this builder;
            // Area is computed from the final curves, so it includes the closing change above.
            var member = new StructuralSurfaceMember(Id, Name, curves, material, thickness)
            {
                Alignment = Member2DAlignment.Centre,
                LCSAdjustment = lcsAdjustment,
                Shape = Member2DShape.Undefined,
                Type = type,
                Behaviour = Member2DBehaviour.LongTerm,
                Color = ObjectColor,
                AnalysisEccentricityZ = analysisEccZ,
                StructuralEccentricityZ = structuralEccZ,
                Layer = "surface layer",
                InternalNodes = internalNodes,
                Area = curves.CalculateArea(),
                ParentId = parentId
            };

            return member;
        }

        /// <param name="materialType">Type of the material</param>
        public StructuralSurfaceMemberBuilder WithMaterialTypeAndSpecification(MaterialType materialType, string specification = "S1")
        {
            // The specification string is used as both quality and name of the new material,
            // replacing any material set earlier.
            material = StructuralMaterialBuilder.Setup()
                .WithQuality(specification)
                .WithType(materialType)
                .WithName(specification)
                .Build();

            return this;
        }

        /// <param name="value">Some material</param>
        public StructuralSurfaceMemberBuilder WithMaterial(StructuralMaterial value)
        {
            material = value;
            return this;
        }

        /// <summary>
        /// Replaces any earlier curves and sets autoCurves again, so CreateModel checks the new
        /// curves and closes them if needed.
        /// </summary>
        public StructuralSurfaceMemberBuilder WithNumberOfCurves(int count)
        {
            //we are creating curve automatically
            curves = CurveBuilder<StructuralPointConnection>.QuickCreate(count,
                1);
            autoCurves = true;
            return this;
        }

        public StructuralSurfaceMemberBuilder WithLCSAdjustment(Member2DLCSType value,
            Length? coordinateX,
            Length? coordinateY,
            Length? coordinateZ,
            Angle? rotation = null)
        {
            // The coordinates are stored as given, nulls included; only the rotation falls back to
            // zero.
            this.lcsAdjustment = new LCSAdjustment<Member2DLCSType>(value)
            {
                X = coordinateX,
                Y = coordinateY,
                Z = coordinateZ,
                Rotation = rotation ?? Angle.Zero
            };
            return this;
        }

        public StructuralSurfaceMemberBuilder WithNodes(params StructuralPointConnection[] nodes)
        {
            var result = new List<Curve<StructuralPointConnection>>();

            // Each node starts a line to the next one and the last node links back to the first,
            // so n nodes give n curves. For A, B, C: i=0 gives A-B, i=1 gives B-C, and at i=2, 4 >
            // 3, so C-A. One node yields a curve from it to itself, and no nodes yield an empty
            // list.
            for (var i = 0; i < nodes.Length; i++)
            {
                var combinedNodes = i + 2 > nodes.Length
                    ? new[] { nodes.Last(), nodes.First() }
                    : nodes.Skip(i).Take(2).ToArray();

                result.Add(new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, combinedNodes));
            }

            this.curves = result;
            // The loop is already closed, so CreateModel must leave these curves alone.
            this.autoCurves = false;
            return this;
        }

        public StructuralSurfaceMemberBuilder WithCurves(params Curve<StructuralPointConnection>[] value)
        {
            this.curves = value;
            // The array is kept exactly as given; CreateModel neither checks nor closes it.
            this.autoCurves = false;
            return this;
        }

        public StructuralSurfaceMemberBuilder WithThickness(MemberThickness<StructuralPointConnection> value)
        {
            this.thickness = value;
            return this;
        }

        public StructuralSurfaceMemberBuilder WithThickness(Length value)
        {
            this.thickness = MemberThicknessBuilder<StructuralPointConnection>.Setup().WithThickness(value).Build();
            return this;
        }

        public StructuralSurfaceMemberBuilder WithType(Member2DType value)
        {
            this.type = new FlexibleEnum<Member2DType>(value);
            return this;
        }

        public StructuralSurfaceMemberBuilder WithType(string value)
        {
            this.type = new FlexibleEnum<Member2DType>(value);
            return this;
        }

        public StructuralSurfaceMemberBuilder AsRandomVariableThicknessSurface()
        {
            //create sub nodes     
            //create 4 nodes 
            StructuralPointConnection[] pointConnections = StructuralPointConnectionBuilder.QuickCreate(4, 1).ToArray();
            // Replaces any earlier curves with a closed four-sided loop 0-1-2-3-0 through four new
            // nodes; autoCurves is left unchanged.
            this.curves = new[]
            {
                //create 4 curves
                CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Line, pointConnections[0], pointConnections[1]).Build(),
                CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Line, pointConnections[1], pointConnections[2]).Build(),
                CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Line, pointConnections[2], pointConnections[3]).Build(),
                CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Line, pointConnections[3], pointConnections[0]).Build()
            };
            // The thickness varies, with the values 50, 100 and 150 attached to the first three
            // nodes; the fourth node is not passed.
            this.thickness = MemberThicknessBuilder<StructuralPointConnection>.Setup().WithThickness(50d, pointConnections[0], 100d, pointConnections[1], 150d, pointConnections[2]).Build();

            return this;
        }

        public StructuralSurfaceMemberBuilder WithInternalNodes(IReadOnlyList<StructuralPointConnection> value)
        {
            // Stored as given and handed unchanged to the member's InternalNodes.
            internalNodes = value;
            return this;
        }

        public StructuralSurfaceMemberBuilder WithParentId(Guid? parentId)
        {
            this.parentId = parentId;
            return this;
        }

        public StructuralSurfaceMemberBuilder WithEccentricities(Length analysisEccentricityZ, Length structuralEccentricityZ)
        {
            this.analysisEccZ = analysisEccentricityZ;
            this.structuralEccZ = structuralEccentricityZ;
            return this;
        }
    }
}
