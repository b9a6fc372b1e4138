namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;
    using GarveNor.Mappers;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
    using UnitsNet;

    public sealed class StructuralEdgeConnectionMapper : ObjectMapperForTypeBase<StructuralEdgeConnection, ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection>
    {
        private readonly IReferenceDictionary referenceDictionary;

        public StructuralEdgeConnectionMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        public override StructuralEdgeConnection MapToAdm(ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection excelObject)
        {
            // Edges are numbered from 1 in the Excel sheet and from 0 in the data model.
            var edge = excelObject.Edge == null ? -1 : (int)excelObject.Edge - 1;

            StructuralEdgeConnection admObject;
            // The boundary condition selects which reference column is resolved. Only the Internal
            // case omits the edge index, because it references a curve edge directly.
            switch (Guard.IsNotNull(excelObject.BoundaryCondition, nameof(excelObject.BoundaryCondition)))
            {
                case SAF.DataAccess.Models.Enums.ExcelStructuralEdgeConnectionType.Member:
                    admObject = new StructuralEdgeConnection(
                        excelObject.Id,
                        excelObject.Name,
                        this.referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                        edge);
                    break;
                case SAF.DataAccess.Models.Enums.ExcelStructuralEdgeConnectionType.MemberRegion:
                    admObject = new StructuralEdgeConnection(
                        excelObject.Id,
                        excelObject.Name,
                        this.referenceDictionary.GetReferenceObject<StructuralSurfaceMemberRegion>(excelObject.Member2DRegion),
                        edge);
                    break;
                case SAF.DataAccess.Models.Enums.ExcelStructuralEdgeConnectionType.MemberOpening:
                    admObject = new StructuralEdgeConnection(
                        excelObject.Id,
                        excelObject.Name,
                        this.referenceDictionary.GetReferenceObject<StructuralSurfaceMemberOpening>(excelObject.Member2DOpening),
                        edge);
                    break;
                case SAF.DataAccess.Models.Enums.ExcelStructuralEdgeConnectionType.Internal:
                    admObject = new StructuralEdgeConnection(
                        excelObject.Id,
                        excelObject.Name,
                        this.referenceDictionary.GetReferenceObject<StructuralCurveEdge>(excelObject.InternalEdge));
                    break;
                default:
                throw new ModelExchangerException("Unsupported StructuralEdgeConnectionType.");
            }

            this.AssignStructuralEdgeConnectionConstraints(admObject, excelObject);

            this.AssignStructuralEdgeConnectionCoordinates(admObject, excelObject);
            admObject.ParentId = excelObject.ParentId;
            return admObject;
        }

        /// <summary>
        /// All six constraint types are required and fail the Guard when empty. Stiffness values
        /// may be null and are passed through unchanged.
        /// </summary>
        private void AssignStructuralEdgeConnectionConstraints(StructuralEdgeConnection analysisObject, ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection excelObject)
        {
            analysisObject.TranslationX = new Constraint<Pressure?>(Guard.IsNotNull(excelObject.TranslationXType, nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness);
            analysisObject.TranslationY = new Constraint<Pressure?>(Guard.IsNotNull(excelObject.TranslationYType, nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness);
            analysisObject.TranslationZ = new Constraint<Pressure?>(Guard.IsNotNull(excelObject.TranslationZType, nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness);
            analysisObject.RotationX = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(excelObject.RotationXType, nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness);
            analysisObject.RotationY = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(excelObject.RotationYType, nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness);
            analysisObject.RotationZ = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(excelObject.RotationZType, nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness);
        }

        /// <summary>
        /// CoordinateDefinition is assigned before the points because the point assignments below
        /// depend on it.
        /// </summary>
        private void AssignStructuralEdgeConnectionCoordinates(StructuralEdgeConnection analysisObject, ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection excelObject)
        {
            analysisObject.CoordinateSystem = Guard.IsNotNull(excelObject.CoordinateSystem, nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.CoordinateDefinition = Guard.IsNotNull(excelObject.CoordinateDefinition, nameof(excelObject.CoordinateDefinition)).Value;
            analysisObject.Origin = Guard.IsNotNull(excelObject.Origin, nameof(excelObject.Origin)).Value;

            // Only the pair matching the coordinate definition is filled: Absolute reads the sheet
            // values as lengths, Relative as plain numbers; the other pair stays null.
            analysisObject.StartPointAbsolute = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (Length?)excelObject.StartPoint : null;
            analysisObject.StartPointRelative = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? (double?)excelObject.StartPoint : null;
            analysisObject.EndPointAbsolute = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (Length?)excelObject.EndPoint : null;
            analysisObject.EndPointRelative = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? (double?)excelObject.EndPoint : null;
        }

        public override ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection MapToExcel(StructuralEdgeConnection analysisObject)
        {
            var excelEdgeConnection = new ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection();

            excelEdgeConnection.Id = analysisObject.Id;
            excelEdgeConnection.Name = analysisObject.Name;
            excelEdgeConnection.Type = analysisObject.Type;
            excelEdgeConnection.BoundaryCondition = analysisObject.BoundaryCondition;
            excelEdgeConnection.Member2D = analysisObject.Member2D?.Name;
            excelEdgeConnection.Member2DRegion = analysisObject.Member2DRegion?.Name;
            excelEdgeConnection.Member2DOpening = analysisObject.Member2DOpening?.Name;
            // Converts the 0-based model index back to the 1-based sheet number; -1 gives an empty
            // cell.
            excelEdgeConnection.Edge = analysisObject.Edge == -1 ? (int?)null : analysisObject.Edge + 1;
            excelEdgeConnection.InternalEdge = analysisObject.InternalEdge?.Name;
            excelEdgeConnection.TranslationXType = analysisObject.TranslationX.Type;
            excelEdgeConnection.TranslationXStiffness = analysisObject.TranslationX.Stiffness;
            excelEdgeConnection.TranslationYType = analysisObject.TranslationY.Type;
            excelEdgeConnection.TranslationYStiffness = analysisObject.TranslationY.Stiffness;
            excelEdgeConnection.TranslationZType = analysisObject.TranslationZ.Type;
            excelEdgeConnection.TranslationZStiffness = analysisObject.TranslationZ.Stiffness;
            excelEdgeConnection.RotationXType = analysisObject.RotationX.Type;
            excelEdgeConnection.RotationXStiffness = analysisObject.RotationX.Stiffness;
            excelEdgeConnection.RotationYType = analysisObject.RotationY.Type;
            excelEdgeConnection.RotationYStiffness = analysisObject.RotationY.Stiffness;
            excelEdgeConnection.RotationZType = analysisObject.RotationZ.Type;
            excelEdgeConnection.RotationZStiffness = analysisObject.RotationZ.Stiffness;
            excelEdgeConnection.CoordinateSystem = analysisObject.CoordinateSystem;
            excelEdgeConnection.CoordinateDefinition = analysisObject.CoordinateDefinition;
            excelEdgeConnection.Origin = analysisObject.Origin;

            // Any definition other than Absolute writes the relative values, mirroring how
            // MapToAdm reads them.
            excelEdgeConnection.StartPoint = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute
                ? (object)analysisObject.StartPointAbsolute
                : analysisObject.StartPointRelative;
            excelEdgeConnection.EndPoint = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute
                ? (object)analysisObject.EndPointAbsolute
                : analysisObject.EndPointRelative;
            excelEdgeConnection.ParentId = analysisObject.ParentId;

            return excelEdgeConnection;
        }
    }
}
