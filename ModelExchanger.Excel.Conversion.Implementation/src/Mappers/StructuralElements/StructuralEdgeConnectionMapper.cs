/*
 * Converts a structural edge connection between its spreadsheet row and the analysis model.
 * MapToAdm resolves the 2D member by name and shifts the 1-based edge number to a 0-based index.
 * It then fills the six constraints and the coordinate settings from enum text, and every type and
 * coordinate enum is required. MapToExcel refuses any connection whose boundary condition is not
 * OnEdge, because a row can only name a 2D member; otherwise it writes each value back and turns
 * the index into a 1-based number again. In both directions the coordinate definition decides
 * whether the start and end cells are treated as lengths or as plain numbers.
 */
namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;
    using GarveNor.Mappers;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
    using UnitsNet;

    /// <summary>
    /// Holds no state of its own beyond the two injected services, which are only read.
    /// </summary>
    public sealed class StructuralEdgeConnectionMapper : ObjectMapperForTypeBase<StructuralEdgeConnection, ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection>
    {
        /// <summary>
        /// Used only by MapToAdm, to turn the Member2D name into a surface member.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts enum values to and from their cell text, in both directions.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        public StructuralEdgeConnectionMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// For example, an Edge cell of 3 gives index 2, and an empty cell gives -1, which
        /// MapToExcel turns back into an empty cell.
        /// </summary>
        public override StructuralEdgeConnection MapToAdm(ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection excelObject)
        {
            // Edges are numbered from 1 in the Excel sheet and from 0 in the data model.
            var edge = excelObject.Edge == null ? -1 : (int)excelObject.Edge - 1;

            // The workbook has no boundary condition, region, opening or internal edge columns, so
            // every row is a connection on an edge of the 2D member it names.
            StructuralEdgeConnection admObject = new StructuralEdgeConnection(
                        excelObject.Id,
                        excelObject.Name,
                        this.referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                        edge);

            // Constraints are filled before the coordinates, so a row with an empty constraint
            // type fails before any of its coordinate cells are read.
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
            // Each line maps the type text to a nullable enum and passes it through
            // Guard.IsNotNull with the column name for the error. It then unwraps the enum with
            // Value and takes the stiffness cell as it is, null included.
            analysisObject.TranslationX = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness);
            analysisObject.TranslationY = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness);
            analysisObject.TranslationZ = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness);
            // Rotations carry their stiffness as RotationalStiffnessPerLength, while the three
            // translations above use Pressure.
            analysisObject.RotationX = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness);
            analysisObject.RotationY = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness);
            analysisObject.RotationZ = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness);
        }

        /// <summary>
        /// CoordinateDefinition is assigned before the points because the point assignments below
        /// depend on it.
        /// </summary>
        private void AssignStructuralEdgeConnectionCoordinates(StructuralEdgeConnection analysisObject, ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection excelObject)
        {
            // The coordinate system, definition and origin are required in the same way as the
            // constraint types.
            analysisObject.CoordinateSystem = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem?>(excelObject.CoordinateSystem), nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.CoordinateDefinition = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition?>(excelObject.CoordinateDefinition), nameof(excelObject.CoordinateDefinition)).Value;
            analysisObject.Origin = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.Origin?>(excelObject.Origin), nameof(excelObject.Origin)).Value;

            // Only the pair matching the coordinate definition is filled: Absolute reads the sheet
            // values as lengths, Relative as plain numbers; the other pair stays null.
            analysisObject.StartPointAbsolute = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (Length?)excelObject.StartPoint : null;
            // A definition that is neither Absolute nor Relative leaves all four point properties
            // null.
            analysisObject.StartPointRelative = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? (double?)excelObject.StartPoint : null;
            analysisObject.EndPointAbsolute = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (Length?)excelObject.EndPoint : null;
            analysisObject.EndPointRelative = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? (double?)excelObject.EndPoint : null;
        }

        /// <summary>
        /// The boundary condition is checked before the row object is created, so an unsupported
        /// connection produces no partial row.
        /// </summary>
        public override ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection MapToExcel(StructuralEdgeConnection analysisObject)
        {
            // The workbook names only the 2D member of an edge connection, not a region, opening
            // or internal edge.
            if (analysisObject.BoundaryCondition != ModelExchanger.AnalysisDataModel.Enums.StructuralEdgeConnectionType.OnEdge)
            {
                // The message names both the boundary condition and the connection, so the failing
                // element can be found in the model.
                throw new ExcelObjectMapperException($"The workbook has no column for the {analysisObject.BoundaryCondition} reference of edge connection {analysisObject.Name}.");
            }

            var excelEdgeConnection = new ModelExchanger.Excel.DataAccess.Models.StructuralElements.ExcelStructuralEdgeConnection();

            excelEdgeConnection.Id = analysisObject.Id;
            excelEdgeConnection.Name = analysisObject.Name;
            excelEdgeConnection.Type = enumMapper.EnumToString(analysisObject.Type);
            // A connection without a 2D member writes an empty Member2D cell here instead of
            // failing.
            excelEdgeConnection.Member2D = analysisObject.Member2D?.Name;
            // Converts the 0-based model index back to the 1-based sheet number; -1 gives an empty
            // cell.
            excelEdgeConnection.Edge = analysisObject.Edge == -1 ? (int?)null : analysisObject.Edge + 1;
            // Each constraint writes its type as text and its stiffness unchanged, the reverse of
            // AssignStructuralEdgeConnectionConstraints.
            excelEdgeConnection.TranslationXType = enumMapper.EnumToString(analysisObject.TranslationX.Type);
            excelEdgeConnection.TranslationXStiffness = analysisObject.TranslationX.Stiffness;
            excelEdgeConnection.TranslationYType = enumMapper.EnumToString(analysisObject.TranslationY.Type);
            excelEdgeConnection.TranslationYStiffness = analysisObject.TranslationY.Stiffness;
            excelEdgeConnection.TranslationZType = enumMapper.EnumToString(analysisObject.TranslationZ.Type);
            excelEdgeConnection.TranslationZStiffness = analysisObject.TranslationZ.Stiffness;
            excelEdgeConnection.RotationXType = enumMapper.EnumToString(analysisObject.RotationX.Type);
            excelEdgeConnection.RotationXStiffness = analysisObject.RotationX.Stiffness;
            excelEdgeConnection.RotationYType = enumMapper.EnumToString(analysisObject.RotationY.Type);
            excelEdgeConnection.RotationYStiffness = analysisObject.RotationY.Stiffness;
            excelEdgeConnection.RotationZType = enumMapper.EnumToString(analysisObject.RotationZ.Type);
            excelEdgeConnection.RotationZStiffness = analysisObject.RotationZ.Stiffness;
            // These three cells must come back non-empty, because MapToAdm guards all three when
            // the row is read.
            excelEdgeConnection.CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem);
            excelEdgeConnection.CoordinateDefinition = enumMapper.EnumToString(analysisObject.CoordinateDefinition);
            excelEdgeConnection.Origin = enumMapper.EnumToString(analysisObject.Origin);

            // Any definition other than Absolute writes the relative values, mirroring how
            // MapToAdm reads them.
            excelEdgeConnection.StartPoint = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute
                ? (object)analysisObject.StartPointAbsolute
                : analysisObject.StartPointRelative;
            // For example, a Relative connection writes EndPointRelative, and it does so even when
            // that value is null, which leaves the cell empty.
            excelEdgeConnection.EndPoint = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute
                ? (object)analysisObject.EndPointAbsolute
                : analysisObject.EndPointRelative;
            excelEdgeConnection.ParentId = analysisObject.ParentId;

            return excelEdgeConnection;
        }
    }
}
