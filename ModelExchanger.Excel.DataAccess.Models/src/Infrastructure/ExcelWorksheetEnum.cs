/*
 * Numbers each worksheet kind of the model workbook from 1 to 39. The kinds are grouped as model
 * information, materials and sections, members, supports and connections, storeys, loads and proxy
 * elements. Explicit values keep each member's number fixed if members are added or reordered.
 */
namespace ModelExchanger.Excel.DataAccess.Models.Infrastructure {
    public enum ExcelWorksheetEnum {
        /// <summary>
        /// Model data and description take the first two numbers.
        /// </summary>
        ModelData = 1,
        ModelDescription = 2,
        ExcelStructuralMaterial = 3,
        ExcelStructuralCrossSection = 4,
        ExcelCompositeShapeDef = 5,
        ExcelStructuralPointConnection = 6,
        ExcelStructuralCurveMember = 7,
        ExcelStructuralCurveMemberVarying = 8,
        ExcelStructuralCurveMemberRib = 9,
        ExcelStructuralCurveEdge = 10,
        ExcelStructuralSurfaceMember = 11,
        ExcelStructuralSurfaceMemberOpening = 12,
        ExcelStructuralSurfaceMemberRegion = 13,
        ExcelStructuralSurfaceMemberVarying = 14,
        ExcelStructuralPointSupport = 15,
        ExcelStructuralEdgeConnection = 16,
        ExcelStructuralCurveConnection = 17,
        ExcelStructuralSurfaceConnection = 18,
        ExcelRelConnectsStructuralMember = 19,
        ExcelRelConnectsRigidLink = 20,
        ExcelRelConnectsRigidMember = 21,
        ExcelRelConnectsSurfaceEdge = 22,
        ExcelRelConnectsRigidCross = 23,
        ExcelStructuralStorey = 24,
        /// <summary>
        /// Load group, case and combination take 25 to 27, ahead of the action and moment sheets at
        /// 28 to 36.
        /// </summary>
        ExcelStructuralLoadGroup = 25,
        ExcelStructuralLoadCase = 26,
        ExcelStructuralLoadCombination = 27,
        ExcelStructuralPointAction = 28,
        ExcelStructuralPointActionFree = 29,
        ExcelStructuralCurveAction = 30,
        ExcelStructuralCurveActionFree = 31,
        ExcelStructuralSurfaceAction = 32,
        ExcelStructuralSurfaceActionFree = 33,
        ExcelStructuralSurfaceActionThermal = 34,
        ExcelStructuralPointMoment = 35,
        ExcelStructuralCurveMoment = 36,
        /// <summary>
        /// Proxy element sheets close the list at 37 to 39.
        /// </summary>
        ExcelStructuralProxyElement = 37,
        ExcelStructuralProxyElementVertex = 38,
        ExcelStructuralProxyElementFace = 39,
    }
}
