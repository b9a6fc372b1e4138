using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Contracts.Mappers;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System.Linq;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a rigid link between nodes into its spreadsheet row, carrying the hinge position and
    /// the six constraints.
    /// </summary>
    public sealed class RelConnectsRigidLinkMapper : ObjectMapperForTypeBase<RelConnectsRigidLink, ExcelRelConnectsRigidLink>
    {
        private readonly IReferenceDictionary referenceDictionary;
        public RelConnectsRigidLinkMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        /// <summary>
        /// Nodes are written by name in the order the model holds them. An empty node collection
        /// gives an empty array, and every constraint must be set, because its type, stiffness and
        /// resistance are read directly.
        /// </summary>
        public override ExcelRelConnectsRigidLink MapToExcel(RelConnectsRigidLink analysisObject)
        {
            return new ExcelRelConnectsRigidLink
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Nodes = analysisObject.Nodes.Select(node => node.Name).ToArray(),
                HingesPosition = analysisObject.HingesPosition,
                TranslationXType = analysisObject.TranslationX.Type,
                TranslationXStiffness = analysisObject.TranslationX.Stiffness,
                TranslationXResistance = analysisObject.TranslationX.Resistance,
                TranslationYType = analysisObject.TranslationY.Type,
                TranslationYStiffness = analysisObject.TranslationY.Stiffness,
                TranslationYResistance = analysisObject.TranslationY.Resistance,
                TranslationZType = analysisObject.TranslationZ.Type,
                TranslationZStiffness = analysisObject.TranslationZ.Stiffness,
                TranslationZResistance = analysisObject.TranslationZ.Resistance,
                RotationXType = analysisObject.RotationX.Type,
                RotationXStiffness = analysisObject.RotationX.Stiffness,
                RotationXResistance = analysisObject.RotationX.Resistance,
                RotationYType = analysisObject.RotationY.Type,
                RotationYStiffness = analysisObject.RotationY.Stiffness,
                RotationYResistance = analysisObject.RotationY.Resistance,
                RotationZType = analysisObject.RotationZ.Type,
                RotationZStiffness = analysisObject.RotationZ.Stiffness,
                RotationZResistance = analysisObject.RotationZ.Resistance
            };
        }
    }
}
