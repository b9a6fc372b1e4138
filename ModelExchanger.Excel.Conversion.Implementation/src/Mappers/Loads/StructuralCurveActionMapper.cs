/*
 * Converts curve loads between the analysis model and workbook rows, in both directions. MapToAdm
 * looks up the load case and the referenced member, rib or surface edge by the names the row
 * stores. It then builds a StructuralCurveAction closed over the matching reference type and fills
 * the fields every variant shares from the enum columns. MapToExcel fills the shared columns
 * first, then switches on the runtime reference type to write the member, rib or edge names. Both
 * directions reject actions on subregion or opening edges, drop the scalar Value1 for a Vector
 * direction, and store coordinates as relative or absolute according to CoordinateDefinition.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    ///     Mapper between adm and excel StructuralCurveAction.
    /// </summary>
    public sealed class StructuralCurveActionMapper : ObjectMapperForTypeBase<StructuralCurveActionAbstract<ActionDirection, ForcePerLength>, ExcelStructuralCurveAction>
    {
        /// <summary>
        /// Looks up model objects of a requested type by the names the workbook stores: the load
        /// case, member, rib, surface member and internal edge.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts the Type column to ActionLoadType and back.
        /// </summary>
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        /// <summary>
        /// Converts the other enum columns, such as ForceAction, Direction and Location, between
        /// strings and enum values in both directions.
        /// </summary>
        private readonly IEnumMapper enumMapper;


        /// <summary>
        /// Only stores the collaborators; no mapping happens until MapToAdm or MapToExcel is
        /// called.
        /// </summary>
        public StructuralCurveActionMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }
        /// <summary>
        /// Builds the variant first, because its constructor needs the structural reference. It
        /// then applies the shared properties to whichever variant was built.
        /// </summary>
        public override StructuralCurveActionAbstract<ActionDirection, ForcePerLength> MapToAdm(ExcelStructuralCurveAction excelObject)
        {
            // The row stores the load case by name, as MapToExcel writes LoadCase.Name.
            var loadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase);
            // A Vector direction carries its magnitude in the direction vectors, so the scalar
            // value becomes zero and Value1 may be empty. For any other direction Value1 must be
            // present, because reading .Value on an empty nullable fails. MapToExcel writes Value1
            // as empty for Vector, so a round trip turns it into zero.
            var value = enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction) == ActionDirection.Vector ? ForcePerLength.Zero : excelObject.Value1.IsNotNull("Value").Value;
            StructuralCurveActionAbstract<ActionDirection, ForcePerLength> structuralCurveAction;
            // ForceAction must be present. Its parsed value selects the reference type the action
            // is closed over.
            switch (enumMapper.StringToEnum<CurveForceAction?>(excelObject.ForceAction.IsNotNull("ForceAction")))
            {
                // Beam actions reference the curve member named in the Member column.
                case CurveForceAction.Beam:
                        structuralCurveAction = AssignCommonAdmProperties(
                            new StructuralCurveAction<CurveStructuralReferenceOnBeam>(
                                excelObject.Id,excelObject.Name,
                                CurveForceAction.Beam,value,loadCase,
                                new CurveStructuralReferenceOnBeam(referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member))),
                                excelObject);
                    break;
                // Rib actions reference the rib named in the MemberRib column.
                case CurveForceAction.Rib:
                        structuralCurveAction = AssignCommonAdmProperties(
                            new StructuralCurveAction<CurveStructuralReferenceOnRib>(
                                excelObject.Id,excelObject.Name,
                                CurveForceAction.Rib,value,loadCase,
                                new CurveStructuralReferenceOnRib(referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib))),
                                excelObject);
                    break;
                // Without an InternalEdge name, the edge is picked by number. The workbook counts
                // from 1 and the model from 0, so Edge 3 becomes index 2. This guarded case must
                // stay above the plain Edge case, which would otherwise take every edge action.
                case CurveForceAction.Edge when excelObject.InternalEdge == null:
                        structuralCurveAction = AssignCommonAdmProperties(
                            new StructuralCurveAction<CurveStructuralReferenceOnEdge>(
                                excelObject.Id,excelObject.Name,
                                CurveForceAction.Edge, value,loadCase, 
                                new CurveStructuralReferenceOnEdge(referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),excelObject.Edge.IsNotNull("Edge").Value - 1)),
                                excelObject);
                    break;
                // Otherwise the edge is the named StructuralCurveEdge inside the surface member,
                // and the Edge number is not read.
                case CurveForceAction.Edge:
                        structuralCurveAction = AssignCommonAdmProperties(
                            new StructuralCurveAction<CurveStructuralReferenceOnEdge>(
                                excelObject.Id,excelObject.Name,
                                CurveForceAction.Edge, value,loadCase, 
                                new CurveStructuralReferenceOnEdge(referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),referenceDictionary.GetReferenceObject<StructuralCurveEdge>(excelObject.InternalEdge))),
                                excelObject);
                    break;
                // The workbook has no column naming the subregion or the opening, so these actions
                // cannot be read back.
                case CurveForceAction.SubregionEdge:
                case CurveForceAction.OpeningEdge:
                    // Both subregion and opening edge values end here before any member lookup, so
                    // such rows fail early.
                    throw new ExcelObjectMapperException($"The workbook has no column for the subregion or opening of a curve action on a {excelObject.ForceAction}.");
                // Reached for any ForceAction not handled above; the message shows the raw
                // workbook text.
                default:
                var message = $"Unsupported ExcelCurveForceAction enum value: {excelObject.ForceAction}";
                throw new ModelExchangerException(message);
            }
            // Runs after the switch for every variant, since these fields live on the abstract
            // base type.
            AssignAbstractAdmProperties(structuralCurveAction, excelObject);
            return structuralCurveAction;
        }

        /// <summary>
        /// Returns the same action it receives, so it can wrap the constructor call inline. Both
        /// direction vectors are copied component by component, and both eccentricities are
        /// required.
        /// </summary>
        private static StructuralCurveAction<TCurveStructuralReference> AssignCommonAdmProperties<TCurveStructuralReference> (
            StructuralCurveAction<TCurveStructuralReference> action, ExcelStructuralCurveAction excelObject) where TCurveStructuralReference : class, ICurveStructuralReference
        {
            action.DirectionVectorX = excelObject.DirectionVector.X;
            action.DirectionVectorY = excelObject.DirectionVector.Y;
            action.DirectionVectorZ = excelObject.DirectionVector.Z;
            action.DirectionVectorX2 = excelObject.DirectionVector2.X;
            action.DirectionVectorY2 = excelObject.DirectionVector2.Y;
            action.DirectionVectorZ2 = excelObject.DirectionVector2.Z;
            action.EccentricityEy = excelObject.EccentricityEy.IsNotNull("EccentricityEy").Value;
            action.EccentricityEz = excelObject.EccentricityEz.IsNotNull("EccentricityEz").Value;
            return action;
        }

        /// <summary>
        /// Every enum column here except Type is required; Type goes through the flexible mapper
        /// instead. Value2 is copied as it is, with no check.
        /// </summary>
        private void AssignAbstractAdmProperties(StructuralCurveActionAbstract<ActionDirection, ForcePerLength> action, ExcelStructuralCurveAction excelObject)
        {
            action.Type = flexibleEnumMapper.MapToAdm<ActionLoadType>(excelObject.Type);
            action.Distribution = enumMapper.StringToEnum<CurveDistribution?>(excelObject.Distribution).IsNotNull("Distribution").Value;
            action.Direction = enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction).IsNotNull("Direction").Value;
            action.Value2 = excelObject.Value2;
            action.CoordinateSystem = enumMapper.StringToEnum<CoordinateSystem?>(excelObject.CoordinateSystem).IsNotNull("CoordinateSystem").Value;
            action.Location = enumMapper.StringToEnum<Location?>(excelObject.Location).IsNotNull("Location").Value;
            action.Origin = enumMapper.StringToEnum<Origin?>(excelObject.Origin).IsNotNull("Origin").Value;
            action.Extent = enumMapper.StringToEnum<ExtentOfForceOnBeam?>(excelObject.Extent).IsNotNull("Extent").Value;
            // Coordinates depend on CoordinateDefinition, so they are handled together after the
            // other enums.
            AssignAdmCoordinates(action, excelObject);
            action.ParentId = excelObject.ParentId;
        }

        /// <summary>
        /// Fills exactly one pair of start and end points and leaves the other pair null, so the
        /// model never holds both relative and absolute positions for one action.
        /// </summary>
        private void AssignAdmCoordinates(StructuralCurveActionAbstract<ActionDirection, ForcePerLength> action, ExcelStructuralCurveAction excelObject)
        {
            // An empty CoordinateDefinition falls back to the enum default.
            action.CoordinateDefinition = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition) ?? default(CoordinateDefinition);
            // The same StartPoint and EndPoint cells hold a plain number when the definition is
            // Relative and a Length otherwise, matching what GetBaseExcelStructuralCurveAction
            // writes. For example, Relative with StartPoint 0.25 sets StartPointRelative to 0.25
            // and StartPointAbsolute to null.
            var relative = action.CoordinateDefinition == CoordinateDefinition.Relative;
            action.StartPointRelative = relative ? (double?)excelObject.StartPoint : (double?) null;
            action.EndPointRelative = relative ? (double?)excelObject.EndPoint : (double?)null;
            action.StartPointAbsolute = relative ? (Length?)null : (Length?)excelObject.StartPoint;
            action.EndPointAbsolute = relative ? (Length?)null : (Length?)excelObject.EndPoint;
        }

        /// <summary>
        /// Fills the columns common to all variants first, then adds the reference columns that
        /// depend on the action's runtime type.
        /// </summary>
        public override ExcelStructuralCurveAction MapToExcel(StructuralCurveActionAbstract<ActionDirection, ForcePerLength> analysisObject)
        {
            return AssignSpecificExcelProperties(analysisObject, GetBaseExcelStructuralCurveAction(analysisObject));
        }

        /// <summary>
        /// Copies the base-type fields. LoadCase is written by name so MapToAdm can look it up
        /// again.
        /// </summary>
        private ExcelStructuralCurveAction GetBaseExcelStructuralCurveAction(StructuralCurveActionAbstract<ActionDirection, ForcePerLength> analysisObject)
        {
            // Value1 is left empty for a Vector direction. The start and end points take the
            // relative or absolute pair according to CoordinateDefinition, boxed as object so one
            // cell can hold either a number or a Length.
            var excelObject = new ExcelStructuralCurveAction()
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                ForceAction = enumMapper.EnumToString(analysisObject.ForceAction),
                Distribution = enumMapper.EnumToString(analysisObject.Distribution),
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                Value1 = analysisObject.Direction == ActionDirection.Vector ? (ForcePerLength?) null : analysisObject.Value1,
                Value2 = analysisObject.Value2,
                LoadCase = analysisObject.LoadCase.Name,
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem),
                Location = enumMapper.EnumToString(analysisObject.Location),
                CoordinateDefinition = enumMapper.EnumToString(analysisObject.CoordinateDefinition),
                Origin = enumMapper.EnumToString(analysisObject.Origin),
                Extent = enumMapper.EnumToString(analysisObject.Extent),
                StartPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative ? (object)analysisObject.StartPointRelative : (object)analysisObject.StartPointAbsolute,
                EndPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative ? (object)analysisObject.EndPointRelative : (object)analysisObject.EndPointAbsolute,
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }

        /// <summary>
        /// Switches on the closed generic type of the action. Each case matches a distinct
        /// reference type, so their order does not change the result. Any other reference type is
        /// rejected.
        /// </summary>
        private static ExcelStructuralCurveAction AssignSpecificExcelProperties(StructuralCurveActionAbstract<ActionDirection, ForcePerLength> analysisObject, ExcelStructuralCurveAction excelObject)
        {
            switch (analysisObject)
            {
                case StructuralCurveAction<CurveStructuralReferenceOnBeam> actionOnBeam:
                    return AssignOnBeamExcelProperties(actionOnBeam, excelObject);
                case StructuralCurveAction<CurveStructuralReferenceOnRib> actionOnRib:
                    return AssignOnRibExcelProperties(actionOnRib, excelObject);
                case StructuralCurveAction<CurveStructuralReferenceOnEdge> actionOnEdge:
                    return AssignOnEdgeExcelProperties(actionOnEdge, excelObject);
                case StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge> actionOnSubRegionEdge:
                    return AssignOnSubregionEdgeExcelProperties(actionOnSubRegionEdge, excelObject);
                case StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge> actionOnOpeningEdge:
                    return AssignOnOpeningEdgeExcelProperties(actionOnOpeningEdge, excelObject);
                default:
                    throw new ModelExchangerException("Unsupported StructuralReference");
            }
        }

        /// <summary>
        /// Writes the referenced curve member's name into Member, the column MapToAdm reads for
        /// Beam actions.
        /// </summary>
        private static ExcelStructuralCurveAction AssignOnBeamExcelProperties(StructuralCurveAction<CurveStructuralReferenceOnBeam> actionOnBeam,
            ExcelStructuralCurveAction excelObject)
        {
            AssignCommonSpecificExcelProperties(excelObject, actionOnBeam);
            excelObject.Member = actionOnBeam.StructuralReference.ReferenceMember.Name;
            return excelObject;
        }

        /// <summary>
        /// Writes the rib's name into MemberRib, the column MapToAdm reads for Rib actions.
        /// </summary>
        private static ExcelStructuralCurveAction AssignOnRibExcelProperties(StructuralCurveAction<CurveStructuralReferenceOnRib> actionOnRib,
            ExcelStructuralCurveAction excelObject)
        {
            AssignCommonSpecificExcelProperties(excelObject, actionOnRib);
            excelObject.MemberRib = actionOnRib.StructuralReference.ReferenceMember.Name;
            return excelObject;
        }

        /// <summary>
        /// Writes the surface member name, plus either the edge number or the internal edge name.
        /// </summary>
        private static ExcelStructuralCurveAction AssignOnEdgeExcelProperties(StructuralCurveAction<CurveStructuralReferenceOnEdge> actionOnEdge,
            ExcelStructuralCurveAction excelObject)
        {
            AssignCommonSpecificExcelProperties(excelObject, actionOnEdge);
            excelObject.Member2D = actionOnEdge.StructuralReference.Member2D.Name;
            // A value of -1 marks an edge given by InternalEdge rather than by number, so the
            // column stays empty. Otherwise the 0-based index is shifted to the 1-based workbook
            // number; for example, index 0 becomes 1.
            excelObject.Edge = actionOnEdge.StructuralReference.Edge != -1 ? (int?)actionOnEdge.StructuralReference.Edge + 1 : null;
            // Left empty for numbered edges, which is what sends MapToAdm down the numbered-edge
            // branch on the way back.
            excelObject.InternalEdge = actionOnEdge.StructuralReference.InternalEdge?.Name;
            return excelObject;
        }

        /// <summary>
        /// Reached from AssignSpecificExcelProperties for subregion-edge actions and never returns
        /// a row, so one such action stops the whole MapToExcel call.
        /// </summary>
        private static ExcelStructuralCurveAction AssignOnSubregionEdgeExcelProperties(StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge> actionOnSubRegionEdge,
            ExcelStructuralCurveAction excelObject)
        {
            // The workbook has no column naming the subregion, so the action cannot be written.
            throw new ExcelObjectMapperException($"The workbook has no column for the subregion of curve action {actionOnSubRegionEdge.Name}.");
        }

        /// <summary>
        /// Reached from AssignSpecificExcelProperties for opening-edge actions and never returns a
        /// row, so one such action stops the whole MapToExcel call.
        /// </summary>
        private static ExcelStructuralCurveAction AssignOnOpeningEdgeExcelProperties(StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge> actionOnOpeningEdge,
            ExcelStructuralCurveAction excelObject)
        {
            // The workbook has no column naming the opening, so the action cannot be written.
            throw new ExcelObjectMapperException($"The workbook has no column for the opening of curve action {actionOnOpeningEdge.Name}.");
        }

        /// <summary>
        /// Shared by the beam, rib and edge variants as the reverse of AssignCommonAdmProperties.
        /// It builds new vector objects from the six components and copies both eccentricities.
        /// </summary>
        private static void AssignCommonSpecificExcelProperties<TCurveStructuralReference>(ExcelStructuralCurveAction eAction,
            StructuralCurveAction<TCurveStructuralReference> action) where TCurveStructuralReference : class, ICurveStructuralReference
        {
            eAction.DirectionVector = new ExcelLoadDirectionVector<ForcePerLength>() {X = action.DirectionVectorX, Y = action.DirectionVectorY, Z = action.DirectionVectorZ};
            eAction.DirectionVector2 = new ExcelLoadDirectionVector<ForcePerLength>() {X = action.DirectionVectorX2, Y = action.DirectionVectorY2, Z = action.DirectionVectorZ2};
            eAction.EccentricityEy = action.EccentricityEy;
            eAction.EccentricityEz = action.EccentricityEz;
        }
    }
}
