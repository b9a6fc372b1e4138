/*
 * Converts point moment loads between the analysis model and their spreadsheet rows, in both
 * directions. On import, the ForceAction text decides whether the moment sits on a beam or on a
 * node. Names in the row are resolved to model objects through the reference dictionary, and enum
 * texts are parsed by the enum mappers. The shared fields (coordinate system, load type,
 * direction) are then set on whichever object was built. On export, the common fields are written
 * first, and the object's runtime reference type then decides which extra columns are filled.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using EnumAnalysis = ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.AnalysisDataModel.Loads;
using UnitsNet;


namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    public class StructuralPointMomentMapper : ObjectMapperForTypeBase<StructuralPointLoadBase<Torque, EnumAnalysis.MomentDirection>, ExcelStructuralPointMoment>
    {
        /// <summary>
        /// Turns names stored in the row (load case, member, node) into model objects that must
        /// already be registered, so those objects have to be imported before any moment that
        /// refers to them.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly IEnumMapper enumMapper;

        public StructuralPointMomentMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Builds the model object in two stages: a branch-specific constructor call, then
        /// AssignBaseAdmProperties for the fields both kinds share. Each required text or value
        /// goes through Guard.IsNotNull with its column name before .Value is read.
        /// </summary>
        public override StructuralPointLoadBase<Torque, EnumAnalysis.MomentDirection> MapToAdm(ExcelStructuralPointMoment excelObject)
        {
            StructuralPointLoadBase<Torque, EnumAnalysis.MomentDirection> analysisObject;

            // The ForceAction string selects the generic reference type. Only OnBeam and OnNode
            // are handled; any other parsed value reaches the default branch.
            switch (Guard.IsNotNull(enumMapper.StringToEnum<EnumAnalysis.PointForceAction?>(excelObject.ForceAction), nameof(excelObject.ForceAction)).Value)
            {
                case EnumAnalysis.PointForceAction.OnBeam:
                    // CoordinateDefinition is parsed again for each position field. Absolute fills
                    // only AbsolutePositionX and AbsoluteDeltaX, and Relative fills only the
                    // Relative ones. Example: with Relative, PositionX 0.5 becomes
                    // RelativePositionX 0.5 and AbsolutePositionX stays null. Any other definition
                    // leaves all four null.
                    analysisObject = new StructuralPointMoment<PointStructuralReferenceOnBeam>(
                        excelObject.Id,
                        excelObject.Name,
                        EnumAnalysis.PointForceAction.OnBeam,
                        Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                        referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase),
                        new PointStructuralReferenceOnBeam(
                            referenceDictionary.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralCurveMember>(excelObject.ReferenceMember))
                        {
                            Origin = Guard.IsNotNull(enumMapper.StringToEnum<EnumAnalysis.Origin?>(excelObject.Origin), nameof(excelObject.Origin)).Value,
                            CoordinateDefinition = Guard.IsNotNull(enumMapper.StringToEnum<EnumAnalysis.CoordinateDefinition?>(excelObject.CoordinateDefinition), nameof(excelObject.CoordinateDefinition)).Value,
                            AbsolutePositionX = enumMapper.StringToEnum<EnumAnalysis.CoordinateDefinition?>(excelObject.CoordinateDefinition) == EnumAnalysis.CoordinateDefinition.Absolute
                                ? (Length?)excelObject.PositionX
                                : null,
                            RelativePositionX = enumMapper.StringToEnum<EnumAnalysis.CoordinateDefinition?>(excelObject.CoordinateDefinition) == EnumAnalysis.CoordinateDefinition.Relative
                                ? (double?)excelObject.PositionX
                                : null,
                            Repeat = Guard.IsNotNull(excelObject.Repeat, nameof(excelObject.Repeat)).Value,
                            AbsoluteDeltaX = enumMapper.StringToEnum<EnumAnalysis.CoordinateDefinition?>(excelObject.CoordinateDefinition) == EnumAnalysis.CoordinateDefinition.Absolute
                                ? (Length?)excelObject.DeltaX
                                : null,
                            RelativeDeltaX = enumMapper.StringToEnum<EnumAnalysis.CoordinateDefinition?>(excelObject.CoordinateDefinition) == EnumAnalysis.CoordinateDefinition.Relative
                                ? (double?)excelObject.DeltaX
                                : null,
                        });
                    break;
                // A node reference needs only ReferenceNode. Any beam columns in the row (Origin,
                // PositionX, Repeat, DeltaX) are ignored here.
                case EnumAnalysis.PointForceAction.OnNode:
                    analysisObject = new StructuralPointMoment<PointStructuralReferenceOnPoint>(excelObject.Id,
                        excelObject.Name,
                        EnumAnalysis.PointForceAction.OnNode,
                        Guard.IsNotNull(excelObject.Value, nameof(excelObject.Value)).Value,
                        referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase),
                        new PointStructuralReferenceOnPoint(referenceDictionary.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralPointConnection>(excelObject.ReferenceNode)));
                    break;
                default:
                    throw new ModelExchangerException("Unsupported PointForceAction.");
            }
            // Reached only from the two supported branches, so the shared properties are never set
            // on an object that was not built.
            return AssignBaseAdmProperties(analysisObject, excelObject);
        }

        /// <summary>
        /// CoordinateSystem and Direction are required. Type goes through the flexible enum mapper
        /// without a null guard, so whatever that mapper returns is stored as is.
        /// </summary>
        private StructuralPointLoadBase<Torque, EnumAnalysis.MomentDirection> AssignBaseAdmProperties(StructuralPointLoadBase<Torque, EnumAnalysis.MomentDirection> analysisObject, ExcelStructuralPointMoment excelObject)
        {
            analysisObject.CoordinateSystem = Guard.IsNotNull(enumMapper.StringToEnum<EnumAnalysis.CoordinateSystem?>(excelObject.CoordinateSystem), nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.Type = flexibleEnumMapper.MapToAdm<EnumAnalysis.ActionLoadType>(excelObject.Type);
            analysisObject.Direction = Guard.IsNotNull(enumMapper.StringToEnum<EnumAnalysis.MomentDirection?>(excelObject.Direction), nameof(excelObject.Direction)).Value;
            return analysisObject;
        }

        /// <summary>
        /// Load case and references are written by their Name, the same strings MapToAdm later
        /// passes to the reference dictionary, so a row can be read back into the model.
        /// </summary>
        public override ExcelStructuralPointMoment MapToExcel(StructuralPointLoadBase<Torque, EnumAnalysis.MomentDirection> analysisObject)
        {
            var excelObject = new ExcelStructuralPointMoment
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                ForceAction = enumMapper.EnumToString(analysisObject.ForceAction),
                Value = analysisObject.Value,
                LoadCase = analysisObject.LoadCase.Name,
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem)
            };

            // Dispatches on the concrete generic type rather than on ForceAction. A
            // StructuralPointLoadBase of any other subtype throws, even after the common columns
            // have been filled.
            switch (analysisObject)
            {
                case StructuralPointMoment<PointStructuralReferenceOnPoint> momentOnPoint:
                    AssignOnPointSpecificExcelProperties(excelObject, momentOnPoint);
                    break;
                case StructuralPointMoment<PointStructuralReferenceOnBeam> momentOnBeam:
                    AssignOnBeamSpecificExcelProperties(excelObject, momentOnBeam);
                    break;
                default:
                    throw new ModelExchangerException("Unsupported PointForceAction.");
            }

            return excelObject;
        }

        private static void AssignOnPointSpecificExcelProperties(ExcelStructuralPointMoment excelObject, StructuralPointMoment<PointStructuralReferenceOnPoint> momentOnPoint)
        {
            excelObject.ReferenceNode = momentOnPoint.StructuralReference.ReferenceNode.Name;
        }

        /// <summary>
        /// Writes beam position data into the shared PositionX and DeltaX columns, and
        /// CoordinateDefinition records which meaning they carry.
        /// </summary>
        private void AssignOnBeamSpecificExcelProperties(ExcelStructuralPointMoment excelObject, StructuralPointMoment<PointStructuralReferenceOnBeam> momentOnBeam)
        {                   
            excelObject.ReferenceMember = momentOnBeam.StructuralReference.ReferenceMember.Name;                    
            excelObject.Origin = enumMapper.EnumToString(momentOnBeam.StructuralReference.Origin);
            excelObject.CoordinateDefinition = enumMapper.EnumToString(momentOnBeam.StructuralReference.CoordinateDefinition);
            // Absolute exports the absolute length, and every other definition exports the
            // relative value. Example: Relative with RelativePositionX 0.25 writes 0.25.
            excelObject.PositionX = momentOnBeam.StructuralReference.CoordinateDefinition == EnumAnalysis.CoordinateDefinition.Absolute
                ? momentOnBeam.StructuralReference.AbsolutePositionX
                : momentOnBeam.StructuralReference.RelativePositionX;
            excelObject.Repeat = momentOnBeam.StructuralReference.Repeat;
            excelObject.DeltaX = momentOnBeam.StructuralReference.CoordinateDefinition == EnumAnalysis.CoordinateDefinition.Absolute
                ? momentOnBeam.StructuralReference.AbsoluteDeltaX
                : momentOnBeam.StructuralReference.RelativeDeltaX;
        }
    }
}
