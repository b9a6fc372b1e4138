/*
 * Converts point force loads between spreadsheet rows and analysis-model objects, in both
 * directions. On import, the force action text decides whether the load sits on a beam or on a
 * node; the matching reference is built, the direction vector is copied, and then the coordinate
 * system, type and direction are set. On export, the shared columns are written first, and then
 * the runtime reference type decides whether the node name or the beam position columns are
 * filled. Load cases, members and nodes are written as names and resolved again through the
 * reference dictionary, so those objects must be resolvable by name before a row is imported.
 */
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using System;
using ModelExchanger.Excel.DataAccess.Models;
using PointForceAction = ModelExchanger.AnalysisDataModel.Enums.PointForceAction;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    public sealed class StructuralPointActionMapper : ObjectMapperForTypeBase<StructuralPointLoadBase<UnitsNet.Force, ActionDirection>, ExcelStructuralPointAction>
    {
        /// <summary>
        /// Resolves the load case, member and node names from the sheet into model objects that
        /// were already mapped.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly IEnumMapper enumMapper;

        public StructuralPointActionMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// The force action column is required: a null parse result cannot get past the IsNotNull
        /// check and Value on a null nullable throws. Any value other than OnBeam or OnNode ends in
        /// the default branch.
        /// </summary>
        public override StructuralPointLoadBase<UnitsNet.Force, ActionDirection> MapToAdm(ExcelStructuralPointAction excelObject)
        {
            StructuralPointLoadBase<UnitsNet.Force, ActionDirection> analysisLoad;
            switch (enumMapper.StringToEnum<PointForceAction?>(excelObject.ForceAction).IsNotNull(nameof(excelObject.ForceAction)).Value)
            {
                case PointForceAction.OnBeam:
                    // PositionX and DeltaX each fill only the absolute or the relative slot chosen
                    // by CoordinateDefinition, and the other slot stays null. For example,
                    // Relative with Repeat 3, PositionX 0.25 and DeltaX 0.1 gives
                    // RelativePositionX 0.25 and RelativeDeltaX 0.1. With Repeat 1 both delta
                    // slots are null, so any DeltaX cell is ignored. An empty Value becomes zero
                    // force, which matches the empty cell that export writes for Vector loads.
                    analysisLoad = AssignDirectionVectors(new StructuralPointAction<PointStructuralReferenceOnBeam>(
                            id: excelObject.Id,
                            name: excelObject.Name,
                            value: excelObject.Value ?? UnitsNet.Force.Zero,
                            loadCase: referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase),
                            forceAction: PointForceAction.OnBeam,
                            reference: new PointStructuralReferenceOnBeam(referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.ReferenceMember))
                            {
                                Origin = enumMapper.StringToEnum<Origin?>(excelObject.Origin).IsNotNull(nameof(excelObject.Origin)).Value,
                                CoordinateDefinition = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition).IsNotNull(nameof(excelObject.CoordinateDefinition)).Value,
                                AbsolutePositionX = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition) == CoordinateDefinition.Absolute ? (UnitsNet.Length?)excelObject.PositionX : null,
                                RelativePositionX = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition) == CoordinateDefinition.Relative ? (double?)excelObject.PositionX : null,
                                Repeat = excelObject.Repeat.IsNotNull(nameof(excelObject.Repeat)).Value,
                                AbsoluteDeltaX = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition) == CoordinateDefinition.Absolute && excelObject.Repeat > 1 ? (UnitsNet.Length?)excelObject.DeltaX : null,
                                RelativeDeltaX = enumMapper.StringToEnum<CoordinateDefinition?>(excelObject.CoordinateDefinition) == CoordinateDefinition.Relative && excelObject.Repeat > 1 ? (double?)excelObject.DeltaX : null,
                            }
                        ), excelObject);
                    break;
                case PointForceAction.OnNode:
                    // A node load carries only the resolved node, so the beam position columns of
                    // the row are not read.
                    analysisLoad = AssignDirectionVectors(new StructuralPointAction<PointStructuralReferenceOnPoint>(
                            id: excelObject.Id,
                            name: excelObject.Name,
                            value: excelObject.Value ?? UnitsNet.Force.Zero,
                            loadCase: referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase),
                            forceAction: PointForceAction.OnNode,
                            reference: new PointStructuralReferenceOnPoint(referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelObject.ReferenceNode)
                            )
                        ), excelObject);
                    break;
                default:
                    throw new ModelExchangerException("Unsupported PointForceAction.");
            }

            // Runs after the switch so that both branches share one path for the coordinate
            // system, type and direction. Each of these is required except Type, which goes
            // through the flexible mapper.
            return AssignBaseAdmProperties(analysisLoad, excelObject);
        }

        /// <summary>
        /// Copies all three components whatever the direction is. Export writes them back only for
        /// Vector loads, so a non-vector row's vector values may not survive a round trip.
        /// </summary>
        private static StructuralPointAction<TPointStructuralReference> AssignDirectionVectors<TPointStructuralReference>(StructuralPointAction<TPointStructuralReference> action, ExcelStructuralPointAction excelObject) where TPointStructuralReference : class, IPointStructuralReference
        {
            action.DirectionVectorX = excelObject.DirectionVector.X;
            action.DirectionVectorY = excelObject.DirectionVector.Y;
            action.DirectionVectorZ = excelObject.DirectionVector.Z;
            return action;
        }

        /// <summary>
        /// Returns the same instance it was given, so the caller can return the result directly.
        /// </summary>
        private StructuralPointLoadBase<UnitsNet.Force, ActionDirection> AssignBaseAdmProperties(StructuralPointLoadBase<UnitsNet.Force, ActionDirection> analysisObject, ExcelStructuralPointAction excelObject)
        {
            analysisObject.CoordinateSystem = enumMapper.StringToEnum<CoordinateSystem?>(excelObject.CoordinateSystem).IsNotNull(nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.Type = flexibleEnumMapper.MapToAdm<ModelExchanger.AnalysisDataModel.Enums.ActionLoadType>(excelObject.Type);
            analysisObject.Direction = enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction).IsNotNull(nameof(excelObject.Direction)).Value;
            return analysisObject;
        }


        /// <summary>
        /// A Vector direction writes no force value, as the direction vector carries the load, so
        /// the sheet cell is left empty for that direction.
        /// </summary>
        public override ExcelStructuralPointAction MapToExcel(StructuralPointLoadBase<UnitsNet.Force, ActionDirection> analysisObject)
        {
            var excelObject = new ExcelStructuralPointAction
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                ForceAction = enumMapper.EnumToString(analysisObject.ForceAction),
                Value = analysisObject.Direction == ActionDirection.Vector ? default(UnitsNet.Force?) : analysisObject.Value,
                LoadCase = analysisObject.LoadCase.Name,
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem),
            };

            // The runtime reference type, not the ForceAction property, chooses the branch. The
            // shared columns are already filled before an unsupported type throws.
            if (analysisObject is StructuralPointAction<PointStructuralReferenceOnPoint> actionOnPoint)
            {
                AssignOnPointSpecificExcelProperties(excelObject, actionOnPoint);
            }
            else if (analysisObject is StructuralPointAction<PointStructuralReferenceOnBeam> actionOnBeam)
            {
                AssignOnBeamSpecificExcelProperties(excelObject, actionOnBeam);
            }
            else
            {
                throw new ModelExchangerException("Unsupported PointForceAction.");
            }

            return excelObject;
        }

        private static void AssignOnPointSpecificExcelProperties(ExcelStructuralPointAction excelObject, StructuralPointAction<PointStructuralReferenceOnPoint> actionOnPoint)
        {
            // Writes the node's name, which the import reads back through the reference
            // dictionary.
            excelObject.ReferenceNode = actionOnPoint.StructuralReference.ReferenceNode.Name;
            AssignExcelDirectionVectors(excelObject, actionOnPoint);
        }

        private void AssignOnBeamSpecificExcelProperties(ExcelStructuralPointAction excelObject, StructuralPointAction<PointStructuralReferenceOnBeam> actionOnBeam)
        {
            excelObject.ReferenceMember = actionOnBeam.StructuralReference.ReferenceMember.Name;
            excelObject.Origin = enumMapper.EnumToString(actionOnBeam.StructuralReference.Origin);
            excelObject.CoordinateDefinition = enumMapper.EnumToString(actionOnBeam.StructuralReference.CoordinateDefinition);
            // Any CoordinateDefinition other than Absolute reads the relative slot. The object
            // cast gives both branches one type, so the cell receives either a length or a plain
            // number.
            excelObject.PositionX = actionOnBeam.StructuralReference.CoordinateDefinition == CoordinateDefinition.Absolute ? (object)actionOnBeam.StructuralReference.AbsolutePositionX : actionOnBeam.StructuralReference.RelativePositionX;
            excelObject.Repeat = actionOnBeam.StructuralReference.Repeat;
            // When Repeat was at most 1 on import, both delta slots are null, so the exported
            // DeltaX cell is null too.
            excelObject.DeltaX = actionOnBeam.StructuralReference.CoordinateDefinition == CoordinateDefinition.Absolute ? (object)actionOnBeam.StructuralReference.AbsoluteDeltaX : actionOnBeam.StructuralReference.RelativeDeltaX;
            AssignExcelDirectionVectors(excelObject, actionOnBeam);
        }

        private static void AssignExcelDirectionVectors<TPointStructuralReference>(ExcelStructuralPointAction excelObject, StructuralPointAction<TPointStructuralReference> action) where TPointStructuralReference: class, IPointStructuralReference
        {
            // For every other direction, the DirectionVector cells keep whatever the new
            // ExcelStructuralPointAction started with.
            if (action.Direction == ActionDirection.Vector)
            {
                excelObject.DirectionVector.X = action.DirectionVectorX;
                excelObject.DirectionVector.Y = action.DirectionVectorY;
                excelObject.DirectionVector.Z = action.DirectionVectorZ;
            }
        }
    }
}
