/*
 * Converts a point support between its workbook row and the analysis model. Reading resolves the
 * node by its name through the reference dictionary and rebuilds six constraints. Each constraint
 * is built from a type string, turned into ConstraintType by the enum mapper, plus an optional
 * stiffness. Writing turns each constraint back into a type string and stiffness pair, and stops
 * with ExcelObjectMapperException when the support has no node.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    public sealed class StructuralPointSupportMapper : ObjectMapperForTypeBase<StructuralPointSupport, ExcelStructuralPointSupport>
    {
        /// <summary>
        /// Used to turn the Node cell, which holds a node name as MapToExcel writes it, back into a
        /// StructuralPointConnection.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts support and constraint types between enum values and the strings stored in the
        /// workbook, in both directions, so reading and writing share one spelling.
        /// </summary>
        private readonly IEnumMapper enumMapper;

        public StructuralPointSupportMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// The workbook holds supports on nodes only (no boundary condition, member, coordinate
        /// system or position columns), so every row is a support on the node it names.
        /// </summary>
        public override StructuralPointSupport MapToAdm(ExcelStructuralPointSupport excelObject)
        {
            // Only the node is resolved here; the six constraints are assigned one by one
            // afterwards through the properties.
            StructuralPointSupport structuralPointSupport = new StructuralPointSupport(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelObject.Node));

            // Each of the six degrees of freedom needs its constraint type, while stiffness may
            // stay empty.
            structuralPointSupport.TranslationX = new Constraint<ForcePerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness);
            structuralPointSupport.TranslationY = new Constraint<ForcePerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness);
            structuralPointSupport.TranslationZ = new Constraint<ForcePerLength?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness);
            // Rotations carry RotationalStiffness instead of ForcePerLength, but the type check is
            // the same: a type string that maps to null fails the guard before .Value is read.
            structuralPointSupport.RotationX = new Constraint<RotationalStiffness?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness);
            structuralPointSupport.RotationY = new Constraint<RotationalStiffness?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness);
            structuralPointSupport.RotationZ = new Constraint<RotationalStiffness?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness);
            return structuralPointSupport;
        }

        /// <summary>
        /// Writes one row per support: every enum is turned into text by the same enum mapper that
        /// MapToAdm reads with, and each stiffness is copied as it is, null included.
        /// </summary>
        public override ExcelStructuralPointSupport MapToExcel(StructuralPointSupport analysisObject)
        {
            // The workbook has no column naming a member, so a support on a member is not written.
            if (analysisObject.Node == null)
            {
                // Thrown for any support whose Node is null, before any row is built, so no
                // partial row comes out.
                throw new ExcelObjectMapperException($"The workbook has no column for the member of point support {analysisObject.Name}.");
            }

            return new ExcelStructuralPointSupport
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = enumMapper.EnumToString(analysisObject.Type),
                Node = analysisObject.Node?.Name,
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
                RotationZStiffness = analysisObject.RotationZ.Stiffness
            };
        }
    }
}
