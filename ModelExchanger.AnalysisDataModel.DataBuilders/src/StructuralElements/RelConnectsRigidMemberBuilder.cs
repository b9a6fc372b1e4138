/*
 * Creates RelConnectsRigidMember objects for one of nine pairings of nodes, beams, surface edges
 * given by index, and internal curve edges. Each AsConnectionBetween method resets every endpoint
 * field through SetProperties, stores only the ones its pairing needs, and records the pairing in
 * connectionType. CreateModel then picks the matching constructor overload from that value. Only
 * the last AsConnectionBetween call counts. With no such call, the pairing is node to edge, using
 * a generated node and surface and edge index 0.
 */
using System;
using ModelExchanger.AnalysisDataModel.Enums;
using GarveNor.DataBuilders;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.StructuralElements
{
    public sealed class RelConnectsRigidMemberBuilder : BuilderBase<RelConnectsRigidMember, RelConnectsRigidMemberBuilder>
    {
        #region Default objects

        /// <summary>
        /// Defaults to NodeAndEdge, the first enum member, so CreateModel works before any
        /// AsConnectionBetween call.
        /// </summary>
        private ConnectionType connectionType;

        /// <summary>
        /// These initializers only apply until the first AsConnectionBetween call, which sets every
        /// field its pairing does not use to null.
        /// </summary>
        private StructuralPointConnection node = BuilderBase<StructuralPointConnection, StructuralPointConnectionBuilder>.Create();
        private StructuralSurfaceMember surface1 = BuilderBase<StructuralSurfaceMember, StructuralSurfaceMemberBuilder>.Create();
        private StructuralCurveEdge internalEdge1 = null;


        private StructuralSurfaceMember surface2 = null;
        /// <summary>
        /// Index fields start at 0, but SetProperties sets an unused index to -1.
        /// </summary>
        private int edge2;
        private StructuralCurveEdge internalEdge2 = null;

        private StructuralCurveMember beam1 = null;
        private StructuralCurveMember beam2 = null;

        private int edge1;

        #endregion

        #region Public Inherited properties

        protected override string NamePrefix
        {
            get { return "RM"; }
        }

        #endregion


        /// <summary>
        /// The switch reads only the fields of the recorded pairing. For example, after
        /// AsConnectionBetweenTwoBeams it uses beam1 and beam2 and ignores node, which
        /// SetProperties has set to null.
        /// </summary>
        protected override RelConnectsRigidMember CreateModel()
        {
            switch (connectionType)
            {
                case ConnectionType.NodeAndEdge:
                   return new RelConnectsRigidMember(Id, Name, node,surface1,edge1);
                case ConnectionType.NodeAndInternalEdge:
                    return new RelConnectsRigidMember(Id, Name, node, surface1, internalEdge1);
                case ConnectionType.NodeAndBeam:
                    return new RelConnectsRigidMember(Id, Name, node, beam1);
                case ConnectionType.BeamAndEdge:
                    return new RelConnectsRigidMember(Id, Name, beam1, surface1, edge1);
                case ConnectionType.BeamAndInternalEdge:
                    return new RelConnectsRigidMember(Id, Name, beam1, surface1, internalEdge1);
                case ConnectionType.EdgeAndInternalEdge:
                    return new RelConnectsRigidMember(Id, Name, surface1, edge1, surface2, internalEdge2);
                case ConnectionType.TwoEdges:
                    return new RelConnectsRigidMember(Id, Name, surface1, edge1, surface2, edge2);
                case ConnectionType.TwoInternalEdges:
                    return new RelConnectsRigidMember(Id, Name, surface1, internalEdge1, surface2, internalEdge2);
                case ConnectionType.TwoBeams:
                    return new RelConnectsRigidMember(Id, Name, beam1, beam2);
                default:
                    // Reached only by a connectionType value outside the nine cases, which the
                    // public methods never store.
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Every parameter defaults to null, so each call overwrites all nine fields and no value
        /// from an earlier AsConnectionBetween call carries into a later pairing.
        /// </summary>
        private void SetProperties(
            StructuralPointConnection node = null, 
            StructuralSurfaceMember surface1 = null,
            int? edge1 = null, StructuralCurveEdge internalEdge1 = null,
            StructuralSurfaceMember surface2 = null,
            int? edge2 = null,
            StructuralCurveEdge internalEdge2 = null,
            StructuralCurveMember beam1 = null,
            StructuralCurveMember beam2 = null
            )
        {
            this.node = node;
            this.surface1 = surface1;
            // A missing index becomes -1. For example, AsConnectionBetweenTwoBeams leaves edge1
            // and edge2 at -1.
            this.edge1 = edge1 ?? -1;
            this.internalEdge1 = internalEdge1;

            this.surface2 = surface2;
            this.edge2 = edge2 ?? -1;
            this.internalEdge2 = internalEdge2;

            this.beam1 = beam1;
            this.beam2 = beam2;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenNodeAndEdge(StructuralPointConnection node,
            StructuralSurfaceMember surface, int edge)
        {
            SetProperties(node: node,surface1:surface,edge1:edge);
            connectionType = ConnectionType.NodeAndEdge;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenNodeAndInternalEdge(StructuralPointConnection node, StructuralCurveEdge internalEdge)
        {
            // The surface is read from the internal edge's Member2D, so edge and surface come from
            // the same object, and a null internalEdge throws here.
            SetProperties(node: node, surface1: internalEdge.Member2D, internalEdge1: internalEdge);
            connectionType = ConnectionType.NodeAndInternalEdge;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenNodeAndBeam(StructuralPointConnection node, StructuralCurveMember beam)
        {
            // A node-to-beam pairing needs no surface, so surface1 ends up null.
            SetProperties(node: node,beam1: beam);
            connectionType = ConnectionType.NodeAndBeam;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenBeamAndEdge(StructuralCurveMember beam, StructuralSurfaceMember surface, int edge)
        {
            SetProperties(surface1: surface,edge1: edge,beam1: beam);
            connectionType = ConnectionType.BeamAndEdge;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenBeamAndInternalEdge(StructuralCurveMember beam, StructuralCurveEdge internalEdge)
        {
            SetProperties(surface1: internalEdge.Member2D, internalEdge1: internalEdge, beam1: beam);
            connectionType = ConnectionType.BeamAndInternalEdge;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenEdgeAndInternalEdge(
            StructuralSurfaceMember surface, int edge, StructuralCurveEdge internalEdge)
        {
            // The first side is an edge by index on surface, and the second is an internal edge
            // whose own Member2D fills surface2.
            SetProperties(surface1: surface,edge1: edge, surface2: internalEdge.Member2D, internalEdge2: internalEdge);
            connectionType = ConnectionType.EdgeAndInternalEdge;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenTwoEdges(
            StructuralSurfaceMember surface1, int edge1, StructuralSurfaceMember surface2, int edge2)
        {
            SetProperties(surface1: surface1,edge1: edge1, surface2: surface2,edge2: edge2);
            connectionType = ConnectionType.TwoEdges;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenTwoInternalEdges(
            StructuralCurveEdge internalEdge1, StructuralCurveEdge internalEdge2)
        {
            // Each internal edge brings its own surface, filling surface1 and surface2 in argument
            // order.
            SetProperties(surface1: internalEdge1.Member2D,internalEdge1: internalEdge1, surface2: internalEdge2.Member2D, internalEdge2: internalEdge2);
            connectionType = ConnectionType.TwoInternalEdges;
            return this;
        }

        public RelConnectsRigidMemberBuilder AsConnectionBetweenTwoBeams(StructuralCurveMember beam1, StructuralCurveMember beam2)
        {
            SetProperties(beam1: beam1,beam2: beam2);
            connectionType = ConnectionType.TwoBeams;
            return this;
        }

        /// <summary>
        /// Private tag for the most recently chosen pairing. Member order matters because the first
        /// member is the default.
        /// </summary>
        private enum ConnectionType
        {
            NodeAndEdge,
            NodeAndInternalEdge,
            NodeAndBeam,
            BeamAndEdge,
            BeamAndInternalEdge,
            EdgeAndInternalEdge,
            TwoEdges,
            TwoInternalEdges,
            TwoBeams
        }
    }
}
