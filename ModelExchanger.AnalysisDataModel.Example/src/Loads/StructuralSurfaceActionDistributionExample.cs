/*
 * Builds three load panels, FL1 to FL3, each outlined by a closed loop of curves joining named
 * nodes and each using a different distribution type. CreateAnalysisObjects indexes the model's
 * nodes and curve members by name once and hands the dictionaries to one helper per panel. Those
 * helpers use CreateLineCurve for straight edges. Each curve starts at the node where the previous
 * one ended, and the last curve returns to the first node, so the boundary closes.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Example.Loads
{
    public sealed class StructuralSurfaceActionDistributionExample : BaseExample<StructuralSurfaceActionDistribution>
    {
        protected override IReadOnlyCollection<StructuralSurfaceActionDistribution> CreateAnalysisObjects(AnalysisModel model)
        {
            // Node names must be unique and non-null, or ToDictionary throws.
            var nodeDictionary =
                model.OfType<StructuralPointConnection>()
                     .ToDictionary(node => node.Name);

            // Despite the lambda parameter name, this holds curve members keyed by name. Only FL3
            // reads from it.
            var beamDictionary =
                model.OfType<StructuralCurveMember>()
                     .ToDictionary(node => node.Name);

            // The panels are built in array order, and a failed name lookup in any helper throws,
            // so no partial array is returned.
            return new[]
                   {
                       CreateStructuralSurfaceActionDistributionWithTypeNodes(nodeDictionary),

                       CreateStructuralSurfaceActionDistributionWithTypeEdges(nodeDictionary),

                       CreateStructuralSurfaceActionDistributionWithTypeBeamsAndEdges(
                           nodeDictionary,
                           beamDictionary)
                   };
        }

        /// <summary>
        /// FL3 uses two-way distribution to edges and 1D members. Its boundary is two lines, a
        /// three-point arc and a closing line.
        /// </summary>
        private StructuralSurfaceActionDistribution CreateStructuralSurfaceActionDistributionWithTypeBeamsAndEdges(
            Dictionary<string, StructuralPointConnection> nodeDictionary,
            Dictionary<string, StructuralCurveMember> beamDictionary)
        {
            // The arc is defined by three nodes, N117, N118 and N119, so it starts where the
            // second line ends and ends where the closing line starts.
            return new StructuralSurfaceActionDistribution(
                       Guid.NewGuid(),
                       "FL3",
                       SurfaceActionDistributionType.TwoWayDistribution,
                       new[]
                       {
                           CreateLineCurve(nodeDictionary, "N115", "N116"),
                           CreateLineCurve(nodeDictionary, "N116", "N117"),
                           new Curve<StructuralPointConnection>(
                               CurveGeometricalShape.Arc3P,
                               new[]
                               {
                                   nodeDictionary["N117"], nodeDictionary["N118"], nodeDictionary["N119"]
                               }),
                           CreateLineCurve(nodeDictionary, "N119", "N115")
                       },
                       SurfaceActionDistributionTo.EdgesAnd1DMembers)
                   {
                       // Members1D lists beams B46 and B47, the members used by the
                       // EdgesAnd1DMembers target. LCSAdjustment uses SameAsMembers1D with X and Y
                       // of 10 m and Z of 0 m.
                       Layer = "Load panel",
                       LCSAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.SameAsMembers1D)
                                       {
                                           X = Length.FromMeters(10),
                                           Y = Length.FromMeters(10),
                                           Z = Length.FromMeters(0)
                                       },
                       Members1D = new[]
                                   {
                                       beamDictionary["B46"],
                                       beamDictionary["B47"]
                                   }
                   };
        }

        /// <summary>
        /// FL2 uses one-way distribution to nodes, visiting the corners in the order N111, N112,
        /// N114, N113 and back to N111.
        /// </summary>
        private StructuralSurfaceActionDistribution CreateStructuralSurfaceActionDistributionWithTypeEdges(
            Dictionary<string, StructuralPointConnection> nodeDictionary)
        {
            return new StructuralSurfaceActionDistribution(
                       Guid.NewGuid(),
                       "FL2",
                       SurfaceActionDistributionType.OneWayDistribution,
                       new[]
                       {
                           CreateLineCurve(nodeDictionary, "N111", "N112"),
                           CreateLineCurve(nodeDictionary, "N112", "N114"),
                           CreateLineCurve(nodeDictionary, "N114", "N113"),
                           CreateLineCurve(nodeDictionary, "N113", "N111")
                       },
                       SurfaceActionDistributionTo.Nodes)
                   {
                       // The local axes use XByVector with a 45 degree rotation, X and Y of 1 m
                       // and Z of 0 m.
                       LCSAdjustment = new LCSAdjustment<Member2DLCSType>(Member2DLCSType.XByVector)
                                       {
                                           Rotation = Angle.FromDegrees(45),
                                           X = Length.FromMeters(1),
                                           Y = Length.FromMeters(1),
                                           Z = Length.FromMeters(0)
                                       }
                   };
        }

        /// <summary>
        /// FL1 uses no distribution and targets edges and 1D members, over the loop N107 to N110
        /// and back to N107. It sets no Members1D and no LCS adjustment.
        /// </summary>
        private static StructuralSurfaceActionDistribution CreateStructuralSurfaceActionDistributionWithTypeNodes(
            Dictionary<string, StructuralPointConnection> nodeDictionary)
        {
            return new StructuralSurfaceActionDistribution(
                       Guid.NewGuid(),
                       "FL1",
                       SurfaceActionDistributionType.NoDistribution,
                       new[]
                       {
                           CreateLineCurve(nodeDictionary, "N107", "N108"),
                           CreateLineCurve(nodeDictionary, "N108", "N109"),
                           CreateLineCurve(nodeDictionary, "N109", "N110"),
                           CreateLineCurve(nodeDictionary, "N110", "N107")
                       },
                       SurfaceActionDistributionTo.EdgesAnd1DMembers)
                   {
                       Layer = "Load Panel"
                   };
        }

        /// <summary>
        /// Returns a straight two-node curve from the begin node to the end node. It throws
        /// KeyNotFoundException if either name is missing from the dictionary.
        /// </summary>
        private static Curve<StructuralPointConnection> CreateLineCurve(
            Dictionary<string, StructuralPointConnection> nodeDictionary,
            string nameOfBeginNode,
            string nameOfEndNode)
        {
            return new Curve<StructuralPointConnection>(
                CurveGeometricalShape.Line,
                new[]
                {
                    nodeDictionary[nameOfBeginNode],
                    nodeDictionary[nameOfEndNode]
                });
        }
    }
}
