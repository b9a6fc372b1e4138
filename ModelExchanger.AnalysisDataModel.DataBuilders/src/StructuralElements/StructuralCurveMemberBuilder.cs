/*
 * Assembles a test StructuralCurveMember from defaults that each With method can replace, with
 * CreateModel turning the stored fields into the member. Geometry comes either from explicit
 * curves or, when none are given, from a single straight line through the stored nodes. Results
 * default to an internal-forces and a deformation result named after the member. The first default
 * results list is stored back into the builder, so later builds from the same builder reuse that
 * list.
 */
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
    public sealed class StructuralCurveMemberBuilder : BuilderBase<StructuralCurveMember, StructuralCurveMemberBuilder>
    {
        protected override string NamePrefix => "B";
        protected override uint DefaultColor => (uint) Color.Gray.ToArgb();
        /// <summary>
        /// Default end nodes for the generated line; WithNodes replaces them.
        /// </summary>
        private StructuralPointConnection[] nodes = StructuralPointConnectionBuilder.Setup().QuickBuild(2, 1).ToArray();
        /// <summary>
        /// Null means "derive one line curve from nodes"; only WithCurves sets it and only
        /// WithNodes clears it.
        /// </summary>
        private IEnumerable<Curve<StructuralPointConnection>> curves;
        /// <summary>
        /// Default local axis orientation by the Y vector, with Y set to 1 m and the other offsets
        /// and the rotation zero.
        /// </summary>
        private LCSAdjustment<CurveLCSType> lcsAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorY)
        {
            Rotation = Angle.Zero,
            X = Length.Zero,
            Y = Length.FromMeters(1),
            Z = Length.Zero
        };

        private StructuralCrossSection crossSection = StructuralCrossSectionBuilder.Create();
        /// <summary>
        /// Wrapped in FlexibleEnum so a type can be given either as a Member1DType value or as a
        /// free string (see the two WithType overloads).
        /// </summary>
        private FlexibleEnum<Member1DType> type = new FlexibleEnum<Member1DType>(Member1DType.Beam);
        private StructuralCurveMemberVarying arbitraryDefinition;
        private string bucklingLength = "Default";
        private Length eccentricityEz = Length.FromMillimeters(20);
        private Length eccentricityEy = Length.FromMillimeters(50.214);

        /// <summary>
        /// Begin and end eccentricities for both the analysis and the structural model default to
        /// zero, so a member built without the eccentricity methods has no offsets.
        /// </summary>
        private Length analysisEccYBegin = Length.Zero;
        private Length analysisEccYEnd = Length.Zero;
        private Length analysisEccZBegin = Length.Zero;
        private Length analysisEccZEnd = Length.Zero;
        private Length structuralEccYBegin = Length.Zero;
        private Length structuralEccYEnd = Length.Zero;
        private Length structuralEccZBegin = Length.Zero;
        private Length structuralEccZEnd = Length.Zero;

        private IReadOnlyList<StructuralPointConnection> internalNodes = new StructuralPointConnection[0];
        private IReadOnlyList<Result1DBase> results;

        private System.Guid? parentId;

        /// <summary>
        /// Explicit curves win over nodes: if WithCurves was called, the nodes field is ignored
        /// here even if it was set.
        /// </summary>
        protected override StructuralCurveMember CreateModel()
        {
            var curvesToUse = curves ?? new[]
            {
                CurveBuilder<StructuralPointConnection>.Setup().WithNodes(CurveGeometricalShape.Line, nodes).Build()
            };

            // The default list is written into the field, not a local, so it is created with the
            // Name of the first build and then kept for every later build.
            if (results == null)
            {
                results = new List<Result1DBase>
                {
                    InternalForces1DBuilder.CreateWithName(Name),
                    Deformation1DBuilder.CreateWithName(Name)
                };
            }

            // The curve sequence is materialised with ToArray, and Length is computed from the
            // same curves, so the stored length always matches the geometry passed in. Behaviour,
            // layer and system line are fixed values that no With method changes.
            var member = new StructuralCurveMember(Id, Name, curvesToUse.ToArray(), crossSection)
            {
                LCSAdjustment = lcsAdjustment,
                Type = type,
                Behaviour = CurveBehaviour.Standard,
                Layer = "Layer2",
                Length = curvesToUse.CalculateLength(),
                Color = ObjectColor,
                BucklingLength = bucklingLength,
                SystemLine = CurveAlignment.Centre,
                AnalysisEccentricityYBegin = analysisEccYBegin,
                AnalysisEccentricityYEnd = analysisEccYEnd,
                AnalysisEccentricityZBegin = analysisEccZBegin,
                AnalysisEccentricityZEnd = analysisEccZEnd,
                StructuralEccentricityYBegin = structuralEccYBegin,
                StructuralEccentricityYEnd = structuralEccYEnd,
                StructuralEccentricityZBegin = structuralEccZBegin,
                StructuralEccentricityZEnd = structuralEccZEnd,
                Results = results,
                InternalNodes = internalNodes,
                ArbitraryDefinition = arbitraryDefinition,
                ParentId = parentId
            };

            return member;
        }

        public StructuralCurveMemberBuilder WithNodes(params StructuralPointConnection[] values)
        {
            // Clearing curves makes the new nodes take effect even after an earlier WithCurves
            // call; calling WithCurves afterwards overrides them again.
            nodes = values;
            curves = null;
            return this;
        }

        public StructuralCurveMemberBuilder WithCurves(params Curve<StructuralPointConnection>[] values)
        {
            // Does not touch nodes; any nodes set before remain stored but go unused while curves
            // is non-null.
            curves = values;
            return this;
        }

        public StructuralCurveMemberBuilder WithLCSAdjustment(LCSAdjustment<CurveLCSType> adjustment)
        {
            lcsAdjustment = adjustment;
            return this;
        }

        public StructuralCurveMemberBuilder WithCrossSection(StructuralCrossSection value)
        {
            crossSection = value;
            return this;
        }

        /// <summary>
        /// A non-null list here suppresses the default results in CreateModel.
        /// </summary>
        public StructuralCurveMemberBuilder WithResults(IReadOnlyList<Result1DBase> value)
        {
            results = value;
            return this;
        }
        
        public StructuralCurveMemberBuilder WithType(Member1DType value)
        {
            type = new FlexibleEnum<Member1DType>(value);
            return this;
        }

        public StructuralCurveMemberBuilder WithType(string other)
        {
            // Keeps a type name that need not match any Member1DType member.
            type = new FlexibleEnum<Member1DType>(other);
            return this;
        }

        public StructuralCurveMemberBuilder WithBucklingLength(string value)
        {
            bucklingLength = value;
            return this;
        }

        public StructuralCurveMemberBuilder WithInternalNodes(IReadOnlyList<StructuralPointConnection> value)
        {
            internalNodes = value;
            return this;
        }

        public StructuralCurveMemberBuilder WithArbitraryDefinition(StructuralCurveMemberVarying definition)
        {
            arbitraryDefinition = definition;
            return this;
        }

        public StructuralCurveMemberBuilder WithParentId(System.Guid? parentId)
        {
            this.parentId = parentId;
            return this;
        }

        /// <summary>
        /// Shorthand for constant eccentricities along the member: ez is used for Z begin and end,
        /// ey for Y begin and end, e.g. (10 mm, 5 mm) gives Z 10/10 mm and Y 5/5 mm.
        /// </summary>
        public StructuralCurveMemberBuilder WithAnalysisEccentricities(Length ez, Length ey)
        {
            return WithAnalysisEccentricities(ez, ez, ey, ey);
        }

        /// <summary>
        /// Parameters come in Z-then-Y order, while the assignments below are in Y-then-Z order;
        /// callers must follow the parameter order.
        /// </summary>
        public StructuralCurveMemberBuilder WithAnalysisEccentricities(Length zBegin, Length zEnd, Length yBegin, Length yEnd)
        {
            analysisEccYBegin = yBegin;
            analysisEccYEnd = yEnd;
            analysisEccZBegin = zBegin;
            analysisEccZEnd = zEnd;
            return this;
        }

        /// <summary>
        /// Same parameter order as the analysis variant; it sets only the structural eccentricities
        /// and leaves the analysis ones as they are.
        /// </summary>
        public StructuralCurveMemberBuilder WithStructuralEccentricities(Length zBegin, Length zEnd, Length yBegin, Length yEnd)
        {
            structuralEccYBegin = yBegin;
            structuralEccYEnd = yEnd;
            structuralEccZBegin = zBegin;
            structuralEccZEnd = zEnd;
            return this;
        }
    }
}
