/*
 * Shared size settings, each a UnitsNet Length, that drawings read for line and beam thickness,
 * node cubes, supports, arrows, hinges and rib height differences.
 */
using UnitsNet;

namespace ModelExchanger.BimPlus.Drawings.Contracts
{
	public interface IGlobalDrawingParameters
	{
		Length LineThickness { get; }
		Length BeamThickness { get; }
		Length NodeCubeSize { get; }
		Length SupportSize { get; }
		Length SupportBase { get; }
		Length SupportSpread { get; }
		Length ArrowWidth { get; }
		Length ArrowHeight { get; }
		Length ArrowTailThickness { get; }
		Length ArrowSpread { get; }
		Length HingeSize { get; }
		Length HingeSpread { get; }
		Length RibHeightDifference { get; }
	}
}
