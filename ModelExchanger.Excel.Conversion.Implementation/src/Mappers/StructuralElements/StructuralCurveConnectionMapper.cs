/*
 * Converts a curve connection between a spreadsheet row and the analysis model object, in both
 * directions. On import, the owner is picked from the Member or MemberRib cell through the
 * reference dictionary. Two helper methods then fill the six constraints and the coordinate
 * settings. Each helper turns cell strings into enums through the enum mapper and rejects missing
 * required values with a guard. Export writes both owner names, the constraint and coordinate
 * enums as strings, and whichever pair of start and end points the coordinate definition selects.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using System;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a curve connection, which hangs either on a curve member or on a member rib, between
    /// its spreadsheet row and the analysis model.
    /// </summary>
    public sealed class StructuralCurveConnectionMapper : ObjectMapperForTypeBase<StructuralCurveConnection, ExcelStructuralCurveConnection>
    {
        /// <summary>
        /// Resolves the Member or MemberRib cell, a name, to the curve member or member rib object
        /// on import.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts between cell strings and the enum values for constraint types, coordinate
        /// system, definition and origin, and for the connection type on export.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Stores both collaborators as given, with no null checks.
        /// </summary>
        public StructuralCurveConnectionMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Runs in a fixed order: the owner is chosen and the object constructed, then the
        /// constraints are set, then the coordinates, and the parent id is copied last. A failed
        /// guard in either helper throws, so no partly filled object is returned.
        /// </summary>
        public override StructuralCurveConnection MapToAdm(ExcelStructuralCurveConnection excelObject)
        {
            // Member takes precedence over MemberRib. A row with both filled links only to the
            // member, and MemberRib is looked up only when Member is null.
            StructuralCurveConnection analysisObject = excelObject.Member != null
                ? new StructuralCurveConnection(excelObject.Id, excelObject.Name, referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member))
                : new StructuralCurveConnection(excelObject.Id, excelObject.Name, referenceDictionary.GetReferenceObject<StructuralCurveMemberRib>(excelObject.MemberRib));

            // The constraints and coordinates are applied after construction so that the chosen
            // constructor decides which owner reference is set.
            AssignStructuralCurveConnectionConstraints(analysisObject, excelObject);
            // Inside this helper the definition is set before the four point properties that
            // depend on it. That inner order is what matters here, since the two helper calls set
            // separate properties.
            AssignStructuralCurveConnectionCoordinates(analysisObject, excelObject);

            // Copied unchanged, with no lookup.
            analysisObject.ParentId = excelObject.ParentId;

            return analysisObject;
        }

        /// <summary>
        /// Each axis needs a constraint type, and a missing type throws through the guard. The
        /// stiffness is passed through and may be null.
        /// </summary>
        private void AssignStructuralCurveConnectionConstraints(StructuralCurveConnection analysisObject, ExcelStructuralCurveConnection excelObject)
        {
            // For example, a TranslationXType cell that the enum mapper turns into null throws
            // with the name TranslationXType. A null TranslationXStiffness, by contrast, is simply
            // kept as a null stiffness.
            analysisObject.TranslationX = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness);
            analysisObject.TranslationY = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness);
            analysisObject.TranslationZ = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness);
            // The rotation axes use a rotational stiffness per length in place of the pressure
            // used for the translations.
            analysisObject.RotationX = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness);
            analysisObject.RotationY = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness);
            analysisObject.RotationZ = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness);
        }

        /// <summary>
        /// All three of coordinate system, definition and origin are required. The start and end
        /// points are optional cells, and how they are read depends on the definition.
        /// </summary>
        private void AssignStructuralCurveConnectionCoordinates(StructuralCurveConnection analysisObject, ExcelStructuralCurveConnection excelObject)
        {
            // Each of the three enum cells is converted and then guarded, so a null result throws
            // with that cell's name before any point is set.
            analysisObject.CoordinateSystem = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.CoordinateSystem?>(excelObject.CoordinateSystem), nameof(excelObject.CoordinateSystem)).Value;
            analysisObject.CoordinateDefinition = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition?>(excelObject.CoordinateDefinition), nameof(excelObject.CoordinateDefinition)).Value;
            analysisObject.Origin = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.Origin?>(excelObject.Origin), nameof(excelObject.Origin)).Value;

            // The definition is read back from the model object assigned just above. This line
            // therefore depends on the CoordinateDefinition assignment coming first.
            analysisObject.StartPointAbsolute = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute ? (Length?)excelObject.StartPoint : null;
            // When the definition is Absolute, the start cell becomes a Length and the relative
            // property stays null. When it is Relative, the same cell is read as a plain ratio and
            // the absolute property stays null.
            analysisObject.StartPointRelative = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative ? (double?)excelObject.StartPoint : null;
            analysisObject.EndPointAbsolute = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute ? (Length?)excelObject.EndPoint : null;
            analysisObject.EndPointRelative = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative ? (double?)excelObject.EndPoint : null;
        }

        /// <summary>
        /// Both owner names are written with null-conditional access. A connection on a member
        /// therefore leaves MemberRib null, and one on a rib leaves Member null. On re-import, the
        /// null Member cell makes MapToAdm fall through to the rib lookup. The start and end cells
        /// take the absolute values when the definition is Absolute and the relative values
        /// otherwise, boxed to object so both fit one cell.
        /// </summary>
        public override ExcelStructuralCurveConnection MapToExcel(StructuralCurveConnection analysisObject)
        {
            var excelObject = new ExcelStructuralCurveConnection
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = enumMapper.EnumToString(analysisObject.Type),
                Member = analysisObject.Member?.Name,
                MemberRib = analysisObject.MemberRib?.Name,
                TranslationXType = enumMapper.EnumToString(analysisObject.TranslationX.Type),
                TranslationXStiffness = analysisObject.TranslationX.Stiffness,
                TranslationYType = enumMapper.EnumToString(analysisObject.TranslationY.Type),
                TranslationYStiffness = analysisObject.TranslationY.Stiffness,
                TranslationZType = enumMapper.EnumToString(analysisObject.TranslationZ.Type),
                TranslationZStiffness = analysisObject.TranslationZ.Stiffness,
                RotationXType = enumMapper.EnumToString(analysisObject.RotationX.Type),
                RotationXStiffness = analysisObject.RotationX.Stiffness,
                RotationYType = enumMapper.EnumToString(analysisObject.RotationY.Type),
                RotationYStiffness = analysisObject.RotationY.Stiffness,
                RotationZType = enumMapper.EnumToString(analysisObject.RotationZ.Type),
                RotationZStiffness = analysisObject.RotationZ.Stiffness,
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem),
                CoordinateDefinition = enumMapper.EnumToString(analysisObject.CoordinateDefinition),
                Origin = enumMapper.EnumToString(analysisObject.Origin),
                StartPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute ? (object)analysisObject.StartPointAbsolute : analysisObject.StartPointRelative,
                EndPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute ? (object)analysisObject.EndPointAbsolute : analysisObject.EndPointRelative,
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }
    }
}
