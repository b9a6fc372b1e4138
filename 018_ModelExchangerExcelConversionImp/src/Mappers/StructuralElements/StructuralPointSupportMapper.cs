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
        private readonly IReferenceDictionary referenceDictionary;

        public StructuralPointSupportMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        /// <summary>
        /// Boundary condition decides what the support hangs on: a single line support refers to a
        /// curve member by name, any other type to a node by name.
        /// </summary>
        public override StructuralPointSupport MapToAdm(ExcelStructuralPointSupport excelObject)
        {
            StructuralPointSupport structuralPointSupport;
            // Guard also returns the value, so a missing boundary condition fails here before any
            // reference is looked up.
            if (Guard.IsNotNull(excelObject.BoundaryCondition, nameof(excelObject.BoundaryCondition)) !=
                ExcelStructuralPointSupportType.SingleLineSupport)
            {
                structuralPointSupport = new StructuralPointSupport(excelObject.Id, excelObject.Name,
                    referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelObject.Node));
            }
            else
            {
                structuralPointSupport = new StructuralPointSupport(excelObject.Id, excelObject.Name,
                    referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member))
                {
                    Origin = Guard.IsNotNull(excelObject.Origin, nameof(excelObject.Origin)).ConvertTo<Origin>(),
                    CoordinateDefinition = Guard.IsNotNull(excelObject.CoordinateDefinition, nameof(excelObject.CoordinateDefinition)).ConvertTo<CoordinateDefinition>(),
                    AbsolutePositionX = excelObject.CoordinateDefinition == ExcelCoordinateDefinition.Absolute ? (Length?)Guard.IsNotNull(excelObject.PositionX, nameof(excelObject.PositionX)) : default,
                    RelativePositionX = excelObject.CoordinateDefinition == ExcelCoordinateDefinition.Relative ? (double?)Guard.IsNotNull(excelObject.PositionX, nameof(excelObject.PositionX)) : default
                };
            }

            // An empty coordinate system cell falls back to the model's default value instead of
            // failing.
            structuralPointSupport.CoordinateSystem = excelObject.CoordinateSystem?.ConvertTo<CoordinateSystem>() ??
                                                      default;

            // Each of the six degrees of freedom needs its constraint type, while stiffness may
            // stay empty.
            structuralPointSupport.TranslationX = new Constraint<ForcePerLength?>(Guard.IsNotNull(excelObject.TranslationXType, nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness);
            structuralPointSupport.TranslationY = new Constraint<ForcePerLength?>(Guard.IsNotNull(excelObject.TranslationYType, nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness);
            structuralPointSupport.TranslationZ = new Constraint<ForcePerLength?>(Guard.IsNotNull(excelObject.TranslationZType, nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness);
            structuralPointSupport.RotationX = new Constraint<RotationalStiffness?>(Guard.IsNotNull(excelObject.RotationXType, nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness);
            structuralPointSupport.RotationY = new Constraint<RotationalStiffness?>(Guard.IsNotNull(excelObject.RotationYType, nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness);
            structuralPointSupport.RotationZ = new Constraint<RotationalStiffness?>(Guard.IsNotNull(excelObject.RotationZType, nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness);
            return structuralPointSupport;
        }

        public override ExcelStructuralPointSupport MapToExcel(StructuralPointSupport analysisObject)
        {
            return new ExcelStructuralPointSupport
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = analysisObject.Type,
                BoundaryCondition = analysisObject.BoundaryCondition,
                Node = analysisObject.Node?.Name,
                Member = analysisObject.Member?.Name,
                CoordinateSystem = analysisObject.CoordinateSystem?.ConvertTo<ExcelCoordinateSystem>(),
                Origin = analysisObject.Origin?.ConvertTo<ExcelOrigin>(),
                CoordinateDefinition = analysisObject.CoordinateDefinition?.ConvertTo<ExcelCoordinateDefinition>(),
                PositionX = analysisObject.CoordinateDefinition == CoordinateDefinition.Relative ? (object)analysisObject.RelativePositionX : analysisObject.AbsolutePositionX,
                TranslationXType = analysisObject.TranslationX.Type,
                TranslationXStiffness = analysisObject.TranslationX.Stiffness,
                TranslationYType = analysisObject.TranslationY.Type,
                TranslationYStiffness = analysisObject.TranslationY.Stiffness,
                TranslationZType = analysisObject.TranslationZ.Type,
                TranslationZStiffness = analysisObject.TranslationZ.Stiffness,
                RotationXType = analysisObject.RotationX.Type,
                RotationXStiffness = analysisObject.RotationX.Stiffness,
                RotationYType = analysisObject.RotationY.Type,
                RotationYStiffness = analysisObject.RotationY.Stiffness,
                RotationZType = analysisObject.RotationZ.Type,
                RotationZStiffness = analysisObject.RotationZ.Stiffness
            };
        }
    }
}
