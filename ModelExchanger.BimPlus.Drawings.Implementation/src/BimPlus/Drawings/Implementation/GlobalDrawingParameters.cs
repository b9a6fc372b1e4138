/*
 * Supplies the fixed sizes, as UnitsNet lengths, that the structural drawings read for arrows,
 * beams, lines, nodes, supports, hinges and ribs. Several values are derived from others, so
 * changing BeamThickness also rescales the node cube, arrows and supports.
 */
using ModelExchanger.BimPlus.Drawings.Contracts;
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Implementation
{
    public class GlobalDrawingParameters : IGlobalDrawingParameters
    {
        public Length ArrowHeight => 9 * NodeCubeSize;
        public Length ArrowTailThickness => Length.FromMeters(0.004);
        public Length ArrowWidth => NodeCubeSize;
        public Length ArrowSpread => Length.FromMeters(1);

        public Length BeamThickness => Length.FromMeters(0.03);

        public Length LineThickness => Length.FromMeters(0.005);

        /// <summary>
        /// With BeamThickness at 0.03 m this is 0.06 m, which makes ArrowHeight 9 × 0.06 = 0.54 m,
        /// ArrowWidth 0.06 m and SupportSize 0.12 m.
        /// </summary>
        public Length NodeCubeSize => 2 * BeamThickness;

        public Length SupportBase => Length.FromMeters(-0.08);
        public Length SupportSize => 2 * NodeCubeSize;
        public Length SupportSpread => Length.FromMeters(0.5);
        public Length HingeSize => Length.FromMeters(0.05);
        public Length HingeSpread => Length.FromMeters(1);
        public Length RibHeightDifference => Length.FromMillimeters(10);
    }
}
