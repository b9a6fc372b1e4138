/*
 * Carries two points, named master and slave, and a colour for drawing a rigid link, all stored
 * unchecked.
 */
using Infrastructure.Geometry;
using System;

namespace ModelExchanger.BimPlus.Drawings.Contracts.StructuralElements
{
    public class RelConnectsRigidLinkDrawingParameters : IDrawingParameters
    {
        public RelConnectsRigidLinkDrawingParameters(Point masterPoint, Point slavePoint, UInt32 color)
        {
            MasterPoint = masterPoint;
            SlavePoint = slavePoint;
            Color = color;
        }

        public Point MasterPoint { get; }

        public Point SlavePoint { get; }

        public UInt32 Color { get; }
    }
}
