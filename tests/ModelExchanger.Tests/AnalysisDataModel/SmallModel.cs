/*
 * Each object is built from the objects created before it, so Items lists every object after the
 * ones it refers to. Every id comes from Guid.NewGuid, so two instances never share an id. The
 * properties expose the pieces that tests most often reference directly.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Libraries;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.Tests.AnalysisDataModel
{
    /// <summary>A small model built by hand: material, cross-section, two nodes, a beam, a load case and two loads.</summary>
    public sealed class SmallModel
    {
        /// <summary>
        /// beamLength sets the X of the end node in meters. The default of 5 gives a 5 m beam
        /// running along X from the origin.
        /// </summary>
        public SmallModel(double beamLength = 5d)
        {
            Material = new StructuralMaterial(Guid.NewGuid(), "C25/30", MaterialType.Concrete, "C25/30");
            // The rectangle's two dimensions are passed in this order: 0.3 m, then 0.5 m.
            CrossSection = new StructuralParametricCrossSection(Guid.NewGuid(), "R1", Material, ProfileLibraryId.Rectangle, new[] { Length.FromMeters(0.3), Length.FromMeters(0.5) });
            Start = Node("N1", 0d);
            End = Node("N2", beamLength);
            Beam = new StructuralCurveMember(Guid.NewGuid(), "B1", new[] { new Curve<StructuralPointConnection>(CurveGeometricalShape.Line, new[] { Start, End }) }, CrossSection);
            var loadGroup = new StructuralLoadGroup(Guid.NewGuid(), "LG1", LoadGroupType.Permanent);
            var loadCase = new StructuralLoadCase(Guid.NewGuid(), "LC1", ActionType.Permanent, loadGroup, LoadCaseType.Standard);
            // The two loads are created inline and can be reached only through Items. The point
            // force of -10 kN acts on the End node, and the line load of -5 kN/m acts on the whole
            // beam.
            Items = new List<IAnalysisObject>
            {
                Material, CrossSection, Start, End, Beam, loadGroup, loadCase,
                new StructuralPointAction<PointStructuralReferenceOnPoint>(Guid.NewGuid(), "F1", Force.FromKilonewtons(-10), loadCase, PointForceAction.OnNode, new PointStructuralReferenceOnPoint(End)),
                new StructuralCurveAction<CurveStructuralReferenceOnBeam>(Guid.NewGuid(), "LF1", CurveForceAction.Beam, ForcePerLength.FromKilonewtonsPerMeter(-5), loadCase, new CurveStructuralReferenceOnBeam(Beam))
            };
        }

        /// <summary>
        /// Public so that tests can add further nodes. Y and Z are always zero, so every node made
        /// here lies on the X axis.
        /// </summary>
        public static StructuralPointConnection Node(string name, double x) =>
            new StructuralPointConnection(Guid.NewGuid(), name, Length.FromMeters(x), Length.Zero, Length.Zero);

        public StructuralMaterial Material { get; }
        public StructuralParametricCrossSection CrossSection { get; }
        public StructuralPointConnection Start { get; }
        public StructuralPointConnection End { get; }
        public StructuralCurveMember Beam { get; }
        public List<IAnalysisObject> Items { get; }
    }
}
