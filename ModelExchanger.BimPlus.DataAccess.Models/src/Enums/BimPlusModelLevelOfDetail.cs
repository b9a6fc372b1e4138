/*
 * Names model levels of detail; each value is its LOD number, so casting
 * LOD350ConstructionDocumentation gives 350.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusModelLevelOfDetail
    {
        LOD100ConceptDesign = 100,
        LOD200SchematicDesign = 200,
        LOD300DetailedDesign = 300,
        LOD350ConstructionDocumentation = 350,
        LOD400FabricationAndAssembly = 400,
        LOD500AsBuilt = 500,
    }
}
