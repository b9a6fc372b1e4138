/*
 * Builds a StructuralCurveMemberRib, a curve member tied to a surface, for tests from replaceable
 * defaults. CreateModel always makes one straight line through the two stored nodes, and attaches
 * the stored cross-section and host surface. The rib width state is split into two pairs: lengths,
 * used when the effective width is Width, and plain numbers, used otherwise. WithEffectiveWidth
 * and WithWidth both clear parts of that state, and WithWidth reads the current effective width
 * and position. The order of calls therefore decides which widths survive: set the effective width
 * and the position first, and the widths last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.DataBuilders.Libraries;
using ModelExchanger.AnalysisDataModel.DataBuilders.Results.OneD;
using ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Results.OneD;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public sealed class StructuralCurveMemberRibBuilder : BuilderBase<StructuralCurveMemberRib, StructuralCurveMemberRibBuilder>
    {
        protected override string NamePrefix => "RB";
        /// <summary>
        /// End nodes of the single line curve; unlike the curve member builder there is no way to
        /// supply curves directly.
        /// </summary>
        private StructuralPointConnection[] nodes = StructuralPointConnectionBuilder.Setup().QuickBuild(2, 1).ToArray();
        /// <summary>
        /// Host surface for the rib, built once per builder with the name "S4" unless WithSurface
        /// replaces it.
        /// </summary>
        private StructuralSurfaceMember structuralSurfaceMember = StructuralSurfaceMemberBuilder.Setup().WithName("S4").Build();
        private StructuralCrossSection crossSection = StructuralCrossSectionBuilder.Create();
        private RibAlignment alignment;
        private RibWidth effectiveWidth = RibWidth.Width;
        /// <summary>
        /// Left at the enum default until WithPosition is called; WithWidth switches on this value
        /// to decide which side receives a width.
        /// </summary>
        private RibShape position;
        /// <summary>
        /// Unitless width values, kept only when the effective width is not Width; both start as
        /// null.
        /// </summary>
        private double? widthLeft;
        private double? widthRight;
        /// <summary>
        /// Width lengths used in Width mode; both default to 500 mm, which stays in place as long
        /// as neither WithWidth nor a NumberOfThickness call clears them.
        /// </summary>
        private Length? widthLeftLength = Length.FromMillimeters(500);
        private Length? widthRightLength = Length.FromMillimeters(500);
        private Length eccentricityEz = Length.Zero;
        private IReadOnlyList<StructuralPointConnection> internalNodes = new StructuralPointConnection[0];
        private IReadOnlyCollection<Result1DBase> results;
        private System.Guid? parentId;

        /// <summary>
        /// The same left and right values feed both the "for check" and the "for forces" widths, so
        /// the two cannot differ in a built rib.
        /// </summary>
        protected override StructuralCurveMemberRib CreateModel()
        {
            var curvesToUse = new[]
            {
                CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Line, nodes).Build()
            };

            // As in the curve member builder, the default (internal forces only) is stored in the
            // field and reused by later builds.
            if (results == null)
            {
                results = new List<Result1DBase>
                {
                    InternalForces1DBuilder.CreateWithName(Name)
                };
            }

            var member = new StructuralCurveMemberRib(Id, Name, curvesToUse, crossSection, structuralSurfaceMember)
            {
                Behaviour = CurveBehaviour.Standard,
                Layer = "Layer2",
                Length = curvesToUse.CalculateLength(),
                Color = ObjectColor,
                Alignment = alignment,
                EffectiveWidth = effectiveWidth,
                Position = position,
                TypeOfConnection = TypeOfConnection.UserDefinedEccentricity,
                WidthLeftForCheck = widthLeft,
                WidthLeftForCheckLength = widthLeftLength,
                WidthLeftForForces = widthLeft,
                WidthLeftForForcesLength = widthLeftLength,
                WidthRightForCheck = widthRight,
                WidthRightForCheckLength = widthRightLength,
                WidthRightForForces = widthRight,
                WidthRightForForcesLength = widthRightLength,
                EccentricityEz = eccentricityEz,
                Results = results,
                BucklingLength = "Default",
                InternalNodes = internalNodes,
                ParentId = parentId
            };
            return member;
        }

        public StructuralCurveMemberRibBuilder WithNodes(params StructuralPointConnection[] values)
        {
            nodes = values;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithSurface(StructuralSurfaceMember value)
        {
            structuralSurfaceMember = value;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithCrossSection(StructuralCrossSection value)
        {
            crossSection = value;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithAlignment(RibAlignment value)
        {
            alignment = value;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithEffectiveWidth(RibWidth value)
        {
            effectiveWidth = value;
            // Keeps only the width pair matching the new mode: any mode other than
            // NumberOfThickness drops the numeric widths, and NumberOfThickness drops the length
            // widths, including the 500 mm defaults.
            if (value != RibWidth.NumberOfThickness)
            {
                widthLeft = null;
                widthRight = null;
            }
            else
            {
                widthLeftLength = null;
                widthRightLength = null;
            }
            return this;
        }

        public StructuralCurveMemberRibBuilder WithPosition(RibShape value)
        {
            position = value;
            return this;
        }

        /// <summary>
        /// All four width fields are reset first, so widths from earlier calls never leak through.
        /// In Width mode the values are taken as millimetres and turned into lengths; otherwise
        /// they are stored as plain numbers. The position decides the sides: LRight puts value on
        /// both sides, LLeft only on the right, TSym only on the left, and TNonSym or Automatic put
        /// value on the left and value2 on the right. For example, in Width mode with TNonSym,
        /// WithWidth(300, 400) gives 300 mm left and 400 mm right. A null value leaves its side
        /// null.
        /// </summary>
        public StructuralCurveMemberRibBuilder WithWidth(double? value, double? value2 = null)
        {
            widthRight = null;
            widthLeft = null;
            widthRightLength = null;
            widthLeftLength = null;
            if (effectiveWidth == RibWidth.Width)
            {
                switch (position)
                {
                    case RibShape.LRight:
                        widthRightLength = value.HasValue ? Length.FromMillimeters(value.Value) : (Length?) null;
                        widthLeftLength = value.HasValue ? Length.FromMillimeters(value.Value) : (Length?) null;
                        break;
                    case RibShape.LLeft:
                        widthRightLength = value.HasValue ? Length.FromMillimeters(value.Value) : (Length?) null;
                        break;
                    case RibShape.TSym:
                        widthLeftLength = value.HasValue ? Length.FromMillimeters(value.Value) : (Length?) null;
                        break;
                    case RibShape.TNonSym:
                    case RibShape.Automatic:
                        widthLeftLength = value.HasValue ? Length.FromMillimeters(value.Value) : (Length?) null;
                        widthRightLength = value2.HasValue ? Length.FromMillimeters(value2.Value) : (Length?) null;
                        break;
                    default:
                        // Reached for any position outside the five listed shapes, including an
                        // undefined enum value.
                        throw new ArgumentOutOfRangeException();
                }
            }
            else
            {
                // Same side mapping as above, but the values are stored without a unit.
                switch (position)
                {
                    case RibShape.LRight:
                        widthRight = value;
                        widthLeft = value;
                        break;
                    case RibShape.LLeft:
                        widthRight = value;
                        break;
                    case RibShape.TSym:
                        widthLeft = value;
                        break;
                    case RibShape.TNonSym:
                    case RibShape.Automatic:
                        widthLeft = value;
                        widthRight = value2;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
            return this;
        }

        /// <summary>
        /// A non-null collection replaces the default internal-forces result.
        /// </summary>
        public StructuralCurveMemberRibBuilder WithResults(IReadOnlyCollection<Result1DBase> results)
        {
            this.results = results;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithEccentricityEz(Length value)
        {
            eccentricityEz = value;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithInternalNodes(IReadOnlyList<StructuralPointConnection> value)
        {
            internalNodes = value;
            return this;
        }

        public StructuralCurveMemberRibBuilder WithParentId(System.Guid? parentId)
        {
            this.parentId = parentId;
            return this;
        }
    }
}
