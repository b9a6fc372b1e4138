/*
 * Converts curve moments, actions measured as torque per length, between workbook rows and
 * analysis model objects in both directions. MapToAdm reads the ForceAction column to choose which
 * reference to build: a beam member, a rib or a 2D member edge. It resolves every referenced name
 * through the shared reference dictionary, then fills the shared settings and finally the start
 * and end coordinates. MapToExcel does the reverse: it writes the columns shared by every
 * reference type, then switches on the runtime reference type to fill the member, rib or edge
 * columns. Names link the two directions, so referenced objects must be imported before the
 * moments that use them.
 */
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.Enums;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// The generic arguments fix the model side to moment actions with a MomentDirection and
    /// TorquePerLength values, and the workbook side to one curve moment row.
    /// </summary>
    public sealed class StructuralCurveMomentMapper : ObjectMapperForTypeBase<StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength>, ExcelStructuralCurveMoment>
    {
        /// <summary>
        /// Only MapToAdm uses this. It turns workbook names for the load case, member, rib, 2D
        /// member and internal edge into model objects that were imported earlier.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Maps only the load Type, in both directions; every other enum goes through enumMapper.
        /// </summary>
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Stores the three services for both mapping directions; the mapper keeps no per-row
        /// state.
        /// </summary>
        public StructuralCurveMomentMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        public override StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> MapToAdm(ExcelStructuralCurveMoment excelObject)
        {
            // A load case is looked up by the name in the row, so that case must already be
            // registered in the reference dictionary before moments are mapped.
            var loadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase);
            // Value1, ForceAction and the fields in AssignAbstractAdmProperties are required and
            // throw when empty; Value2 and ParentId may stay null.
            var value1 = excelObject.Value1.IsNotNull(nameof(excelObject.Value1)).Value;

            StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> action;

            // StringToEnum returns a nullable value; a null result matches none of the cases
            // below, so it lands in default and throws.
            switch (enumMapper.StringToEnum<CurveForceAction?>(excelObject.ForceAction.IsNotNull(nameof(excelObject.ForceAction))))
            {
                case CurveForceAction.Beam:
                    // Beam moments read only the Member column for their reference; MemberRib,
                    // Member2D and the edge columns are ignored here.
                    action = new StructuralCurveMoment<CurveStructuralReferenceOnBeam>(
                        excelObject.Id,
                        excelObject.Name,
                        CurveForceAction.Beam,
                        value1,
                        loadCase,
                        new CurveStructuralReferenceOnBeam(referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member)));
                    break;

                case CurveForceAction.Rib:
                    // Rib moments resolve the MemberRib column as a StructuralCurveMemberRib.
                    action = new StructuralCurveMoment<CurveStructuralReferenceOnRib>(
                        excelObject.Id,
                        excelObject.Name,
                        CurveForceAction.Rib,
                        value1,
                        loadCase,
                        new CurveStructuralReferenceOnRib(referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib)));
                    break;

                // This guarded case must stay above the plain Edge case, because the first
                // matching case wins. Rows without an internal edge name come here, and rows that
                // name one fall through to the next case. The Edge column counts from one and the
                // model counts from zero, e.g. workbook edge 3 becomes index 2;
                // AssignOnEdgeExcelProperties adds the 1 back on export.
                case CurveForceAction.Edge when excelObject.InternalEdge == null:
                    action = new StructuralCurveMoment<CurveStructuralReferenceOnEdge>(
                        excelObject.Id,
                        excelObject.Name,
                        CurveForceAction.Edge,
                        value1,
                        loadCase,
                        new CurveStructuralReferenceOnEdge(
                            referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                            excelObject.Edge.IsNotNull(nameof(excelObject.Edge)).Value - 1));
                    break;

                // Reached only by Edge rows that name an internal edge; that edge is resolved by
                // name and the Edge number column is not read.
                case CurveForceAction.Edge:
                    action = new StructuralCurveMoment<CurveStructuralReferenceOnEdge>(
                        excelObject.Id,
                        excelObject.Name,
                        CurveForceAction.Edge,
                        value1,
                        loadCase,
                        new CurveStructuralReferenceOnEdge(
                            referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                            referenceDictionary.GetReferenceObject<StructuralCurveEdge>(excelObject.InternalEdge)));
                    break;

                // The workbook has no column naming the subregion or the opening, so these moments
                // cannot be read back.
                case CurveForceAction.SubregionEdge:
                case CurveForceAction.OpeningEdge:
                    throw new ExcelObjectMapperException($"The workbook has no column for the subregion or opening of a curve moment on a {excelObject.ForceAction}.");

                default:
                    // Rows with a force action this mapper does not handle stop the import rather
                    // than being skipped.
                    throw new ModelExchangerException($"Unsupported ExcelCurveForceAction enum value: {excelObject.ForceAction}");
            }

            // Runs once after the switch so every reference type gets the same shared settings; it
            // is reached only when a case built an action, since the other cases throw.
            AssignAbstractAdmProperties(action, excelObject);

            return action;
        }

        /// <summary>
        /// Copies the settings shared by all reference types onto the action already built. Type
        /// goes through the flexible mapper without a null check, while the six fixed enums below
        /// are each required.
        /// </summary>
        private void AssignAbstractAdmProperties(StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> action, ExcelStructuralCurveMoment excelObject)
        {
            action.Type = flexibleEnumMapper.MapToAdm<ActionLoadType>(excelObject.Type);
            action.Distribution = enumMapper.StringToEnum<CurveDistribution?>(excelObject.Distribution).IsNotNull(nameof(excelObject.Distribution)).Value;
            action.Direction = enumMapper.StringToEnum<MomentDirection?>(excelObject.Direction).IsNotNull(nameof(excelObject.Direction)).Value;
            action.Value2 = excelObject.Value2;
            action.CoordinateSystem = enumMapper.StringToEnum<CoordinateSystem?>(excelObject.CoordinateSystem).IsNotNull(nameof(excelObject.CoordinateSystem)).Value;
            action.Location = enumMapper.StringToEnum<Location?>(excelObject.Location).IsNotNull(nameof(excelObject.Location)).Value;
            action.Origin = enumMapper.StringToEnum<Origin?>(excelObject.Origin).IsNotNull(nameof(excelObject.Origin)).Value;
            action.Extent = enumMapper.StringToEnum<ExtentOfForceOnBeam?>(excelObject.Extent).IsNotNull(nameof(excelObject.Extent)).Value;

            // Coordinates depend on CoordinateDefinition, so a separate step sets that property
            // first and then the points.
            AssignAdmCoordinates(action, excelObject);
            action.ParentId = excelObject.ParentId;
        }

        /// <summary>
        /// Stores the workbook's single StartPoint and EndPoint pair either as relative numbers or
        /// as absolute lengths, chosen by CoordinateDefinition.
        /// </summary>
        private void AssignAdmCoordinates(StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> action, ExcelStructuralCurveMoment excelObject)
        {
            // An empty CoordinateDefinition falls back to the enum's zero value.
            action.CoordinateDefinition = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition) ?? 0;

            // Computed once so that both pairs below follow the same choice; e.g. Relative fills
            // StartPointRelative and EndPointRelative and leaves both absolute points null.
            var isCoordinateDefinitionRelative = action.CoordinateDefinition == CoordinateDefinition.Relative;

            // Only the pair for the chosen definition is filled and the other stays null, so
            // MapToExcel can write StartPoint and EndPoint from one pair alone.
            action.StartPointRelative = isCoordinateDefinitionRelative ? (double?)excelObject.StartPoint : null;
            action.EndPointRelative = isCoordinateDefinitionRelative ? (double?)excelObject.EndPoint : null;

            // Any definition that is not Relative is read as absolute lengths, including the zero
            // fallback above.
            action.StartPointAbsolute = isCoordinateDefinitionRelative ? null : (UnitsNet.Length?)excelObject.StartPoint;
            action.EndPointAbsolute = isCoordinateDefinitionRelative ? null : (UnitsNet.Length?)excelObject.EndPoint;
        }

        public override ExcelStructuralCurveMoment MapToExcel(StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> analysisObject)
        {
            // The base row is built first and then completed with the reference columns for the
            // concrete reference type, which may also correct ForceAction.
            return AssignSpecificExcelProperties(analysisObject, GetBaseExcelStructuralCurveAction(analysisObject));
        }

        /// <summary>
        /// Builds a row with every column that does not depend on the reference type; Member,
        /// MemberRib, Member2D, Edge and InternalEdge stay unset until
        /// AssignSpecificExcelProperties runs.
        /// </summary>
        private ExcelStructuralCurveMoment GetBaseExcelStructuralCurveAction(StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> analysisObject)
        {
            // LoadCase is written as the case name, the key MapToAdm looks up on import.
            // StartPoint and EndPoint take the pair that matches CoordinateDefinition, mirroring
            // AssignAdmCoordinates; both are boxed to object, so a null point leaves a null value.
            return new ExcelStructuralCurveMoment
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                ForceAction = enumMapper.EnumToString(analysisObject.ForceAction),
                Distribution = enumMapper.EnumToString(analysisObject.Distribution),
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                Value1 = analysisObject.Value1,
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
        }

        /// <summary>
        /// Matches on the runtime type of the action rather than its ForceAction value, so the
        /// reference columns come from the reference object itself. Each handled branch fills the
        /// row it was given and returns that same instance.
        /// </summary>
        private static ExcelStructuralCurveMoment AssignSpecificExcelProperties(StructuralCurveActionAbstract<MomentDirection, UnitsNet.TorquePerLength> analysisObject, ExcelStructuralCurveMoment excelObject)
        {
            switch (analysisObject)
            {
                case StructuralCurveMoment<CurveStructuralReferenceOnBeam> actionOnBeam:
                    return AssignOnBeamExcelProperties(actionOnBeam, excelObject);

                case StructuralCurveMoment<CurveStructuralReferenceOnRib> actionOnRib:
                    return AssignOnRibExcelProperties(actionOnRib, excelObject);

                case StructuralCurveMoment<CurveStructuralReferenceOnEdge> actionOnEdge:
                    return AssignOnEdgeExcelProperties(actionOnEdge, excelObject);

                // Subregion and opening edge moments have no workbook columns, so the two branches
                // below always throw.
                case StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge> actionOnSubRegionEdge:
                    return AssignOnSubregionEdgeExcelProperties(actionOnSubRegionEdge, excelObject);

                case StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge> actionOnOpeningEdge:
                    return AssignOnOpeningEdgeExcelProperties(actionOnOpeningEdge, excelObject);

                // Only the five closed reference types built by MapToAdm are handled; any other
                // subtype throws.
                default:
                    throw new ModelExchangerException("Unsupported StructuralReference");
            }
        }

        /// <summary>
        /// Writes the member name to Member, the column MapToAdm resolves for beam moments.
        /// </summary>
        private static ExcelStructuralCurveMoment AssignOnBeamExcelProperties(StructuralCurveMoment<CurveStructuralReferenceOnBeam> actionOnBeam, ExcelStructuralCurveMoment excelObject)
        {
            excelObject.Member = actionOnBeam.StructuralReference.ReferenceMember.Name;

            return excelObject;
        }

        /// <summary>
        /// Writes the rib name to MemberRib, the column MapToAdm resolves for rib moments.
        /// </summary>
        private static ExcelStructuralCurveMoment AssignOnRibExcelProperties(StructuralCurveMoment<CurveStructuralReferenceOnRib> actionOnRib, ExcelStructuralCurveMoment excelObject)
        {
            excelObject.MemberRib = actionOnRib.StructuralReference.ReferenceMember.Name;

            return excelObject;
        }

        /// <summary>
        /// Member2D is always written. Edge and InternalEdge decide which Edge branch MapToAdm
        /// takes on import: a non-empty InternalEdge selects the internal edge case, otherwise the
        /// numbered edge is used.
        /// </summary>
        private static ExcelStructuralCurveMoment AssignOnEdgeExcelProperties(StructuralCurveMoment<CurveStructuralReferenceOnEdge> actionOnEdge, ExcelStructuralCurveMoment excelObject)
        {
            excelObject.Member2D = actionOnEdge.StructuralReference.Member2D.Name;
            // Edge -1 means no numbered edge, as when an internal edge is referenced, so the Edge
            // cell is left empty; any other index goes from zero-based to one-based, e.g. index 0
            // becomes edge 1.
            excelObject.Edge = actionOnEdge.StructuralReference.Edge == -1 ? (int?)null : actionOnEdge.StructuralReference.Edge + 1;
            // The null-conditional leaves InternalEdge null when no internal edge is referenced,
            // so importing the row again takes the numbered edge case.
            excelObject.InternalEdge = actionOnEdge.StructuralReference.InternalEdge?.Name;

            return excelObject;
        }

        private static ExcelStructuralCurveMoment AssignOnSubregionEdgeExcelProperties(StructuralCurveMoment<CurveStructuralReferenceOnSubregionEdge> actionOnSubRegionEdge, ExcelStructuralCurveMoment excelObject)
        {
            // The workbook has no column naming the subregion, so the moment cannot be written.
            throw new ExcelObjectMapperException($"The workbook has no column for the subregion of curve moment {actionOnSubRegionEdge.Name}.");
        }

        private static ExcelStructuralCurveMoment AssignOnOpeningEdgeExcelProperties(StructuralCurveMoment<CurveStructuralReferenceOnOpeningEdge> actionOnOpeningEdge, ExcelStructuralCurveMoment excelObject)
        {
            // The workbook has no column naming the opening, so the moment cannot be written.
            throw new ExcelObjectMapperException($"The workbook has no column for the opening of curve moment {actionOnOpeningEdge.Name}.");
        }
    }
}
