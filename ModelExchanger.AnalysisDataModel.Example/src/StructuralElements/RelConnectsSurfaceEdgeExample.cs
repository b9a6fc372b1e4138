/*
 * Adds three surface edge relations, L1, L2 and L3, all on the surface member S8, each with
 * RotationX free and no stiffness value. They differ in the integer passed to the constructor (3,
 * 0 and 2), and only L2 sets its span explicitly, in absolute lengths.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.StructuralElements
{
    /// <summary>
    /// Example.
    /// </summary>
    public sealed class RelConnectsSurfaceEdgeExample : BaseExample<RelConnectsSurfaceEdge>
    {
        /// <summary>
        /// S8 must already be in the model; House runs StructuralSurfaceMemberExample before this
        /// example.
        /// </summary>
        protected override IReadOnlyCollection<RelConnectsSurfaceEdge> CreateAnalysisObjects(AnalysisModel model)
        {
            // A repeated surface name throws in ToDictionary, and a missing S8 throws
            // KeyNotFoundException.
            var structuralSurface = model.OfType<StructuralSurfaceMember>().ToDictionary(x => x.Name, x => x);

            // L2 switches CoordinateDefinition to Absolute and sets both relative points to null,
            // so its span is given only as 0 to 20 cm. L1 and L3 keep the constructor's coordinate
            // settings.
            return [
                new RelConnectsSurfaceEdge(
                    Guid.NewGuid(),
                    "L1",
                    structuralSurface["S8"],
                    3)
                {
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, null),
                },
                new RelConnectsSurfaceEdge(
                    Guid.NewGuid(),
                    "L2",
                    structuralSurface["S8"],
                    0)
                {
                    CoordinateDefinition = CoordinateDefinition.Absolute,
                    StartPointRelative = null,
                    StartPointAbsolute = Length.Zero,
                    EndPointRelative = null,
                    EndPointAbsolute = Length.FromCentimeters(20),
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, null),
                },
                new RelConnectsSurfaceEdge(
                    Guid.NewGuid(),
                    "L3",
                    structuralSurface["S8"],
                    2)
                {
                    RotationX = new Constraint<RotationalStiffnessPerLength?>(ConstraintType.Free, null),
                }
                ];
        }
    }
}
