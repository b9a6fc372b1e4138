/*
 * Converts a surface edge connection between a spreadsheet row and the analysis model object, in
 * both directions. On import, the surface member is resolved by name through the reference
 * dictionary. The edge index is shifted by a base taken from the mapper context. Each constraint,
 * coordinate definition and origin cell becomes an enum through the enum mapper. The start and end
 * cells are then split into absolute or relative properties. Export reverses these steps and
 * writes whichever point pair the coordinate definition selects into shared cells.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.Excel.Conversion.Implementation.Mappers.Shared;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a surface edge connection between its spreadsheet row and the analysis model. Each
    /// constraint type, the coordinate definition and the origin must be present on import, while
    /// stiffness values may stay null.
    /// </summary>
    public sealed class RelConnectsSurfaceEdgeMapper : ObjectMapperForTypeBase<RelConnectsSurfaceEdge, ExcelRelConnectsSurfaceEdge>
    {
        /// <summary>
        /// Resolves the Member2D cell, a member name, to the surface member object on import.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Supplies the flag that decides whether edge indexes in the sheet start at zero or at
        /// one.
        /// </summary>
        private readonly IMapperContext mapperContext;
        /// <summary>
        /// Converts between cell strings and the enum values for constraint types, coordinate
        /// definition and origin, in both directions.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        /// <summary>
        /// Stores the three collaborators as given; the constructor does not check them for null.
        /// </summary>
        public RelConnectsSurfaceEdgeMapper(
            IReferenceDictionary referenceDictionary,
            IMapperContext mapperContext, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.mapperContext = mapperContext;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Builds the model object from its constructor arguments first and then sets each property
        /// in order. The coordinate definition has to be assigned before the four point properties,
        /// because they read it back from the model object rather than from the row.
        /// </summary>
        public override RelConnectsSurfaceEdge MapToAdm(ExcelRelConnectsSurfaceEdge excelObject)
        {
            // The Edge cell must hold a value, or the guard rejects the row; the index base is
            // then subtracted. For example, an Edge cell of 3 becomes 2 when the context says
            // indexes are one-based, and stays 3 when they are zero-based.
            var analysisObject = new RelConnectsSurfaceEdge(
                excelObject.Id,
                excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(excelObject.Member2D),
                Guard.IsNotNull(excelObject.Edge, nameof(excelObject.Edge)).Value - GetIndexBase());
            // For each of the six axes, the type string goes through the enum mapper into a
            // nullable enum, and the guard rejects a null result, naming the cell. The stiffness
            // is passed through unchanged, so it may stay null.
            analysisObject.TranslationX = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness);
            analysisObject.TranslationY = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness);
            analysisObject.TranslationZ = new Constraint<Pressure?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness);
            // Rotational constraints carry a rotational stiffness per length, while the three
            // translations above carry a pressure.
            analysisObject.RotationX = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness);
            analysisObject.RotationY = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness);
            analysisObject.RotationZ = new Constraint<RotationalStiffnessPerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness);
            // Coordinate definition and origin are both required and are guarded the same way as
            // the constraint types.
            analysisObject.CoordinateDefinition = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition?>(excelObject.CoordinateDefinition), nameof(excelObject.CoordinateDefinition)).Value;
            analysisObject.Origin = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.Origin?>(excelObject.Origin), nameof(excelObject.Origin)).Value;
            // The sheet's StartPoint and EndPoint cells hold either a length or a ratio, depending
            // on the coordinate definition. Only the matching absolute or relative property is
            // filled, and the other one is set to null.
            analysisObject.StartPointAbsolute = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (Length?)excelObject.StartPoint : null;
            analysisObject.StartPointRelative = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? (double?)excelObject.StartPoint : null;
            analysisObject.EndPointAbsolute = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? (Length?)excelObject.EndPoint : null;
            analysisObject.EndPointRelative = analysisObject.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? (double?)excelObject.EndPoint : null;
            analysisObject.ParentId = excelObject.ParentId;
            return analysisObject;
        }

        /// <summary>
        /// Export writes the model edge index as it stands, without adding the index base back. A
        /// row imported from one-based indexes therefore comes back one lower.
        /// </summary>
        public override ExcelRelConnectsSurfaceEdge MapToExcel(RelConnectsSurfaceEdge analysisObject)
        {
            // Member2D is read without a null check, so the model object must have a surface
            // member. The start and end cells take the absolute lengths when the definition is
            // Absolute and the relative values in any other case. The cast to object lets either a
            // Length? or a double? fill the same cell.
            var excelObject = new ExcelRelConnectsSurfaceEdge
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Member2D = analysisObject.Member2D.Name,
                Edge = analysisObject.Edge,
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
                CoordinateDefinition = enumMapper.EnumToString(analysisObject.CoordinateDefinition),
                Origin = enumMapper.EnumToString(analysisObject.Origin),
                StartPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute ? (object)analysisObject.StartPointAbsolute : analysisObject.StartPointRelative,
                EndPoint = analysisObject.CoordinateDefinition == CoordinateDefinition.Absolute ? (object)analysisObject.EndPointAbsolute : analysisObject.EndPointRelative,
                ParentId = analysisObject.ParentId
            };
            return excelObject;
        }

        /// <summary>
        /// Returns 0 when the context says edge indexes are zero-based and 1 otherwise, and is
        /// subtracted on import.
        /// </summary>
        private int GetIndexBase() => mapperContext.AreRelConnectsSurfaceEdgeEdgeIndexesZeroBased ? 0 : 1;
    }
}
