/*
 * Defines project enums for kind, status and type, each with Undefined as zero, so an unset field
 * reads Undefined.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Enums
{
    public enum BimPlusProjectKind
    {
        Undefined,
        NewBuilding,
        BuildingAlteration,
        Annex,
        Demolition,
        Operation,
    }

    /// <summary>
    /// Explicit numbers fix each status's integer, from 1 through 6.
    /// </summary>
    public enum BimPlusProjectStatus
    {
        Undefined = 0,
        InPlanningStage = 1,
        InApproval = 2,
        UnderConstruction = 3,
        InFinalAcceptance = 4,
        InOperation = 5,
        Completed = 6,
    }

    public enum BimPlusProjectType
    {
        Undefined = 0,
        Architecture = 1,
        Engineering = 2,
        Infrastructure = 3,
    }
}
