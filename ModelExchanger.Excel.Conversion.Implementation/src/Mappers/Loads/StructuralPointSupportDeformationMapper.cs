/*
 * Converts point support deformations between the analysis model and their spreadsheet rows. On
 * import, the load case and point support are looked up by name. The deformation direction then
 * decides whether the translation or the rotation value is required and passed on. Export copies
 * the fields back directly, writing referenced objects by name.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.Excel.DataAccess.Models.Loads;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    public sealed class StructuralPointSupportDeformationMapper : ObjectMapperForTypeBase<StructuralPointSupportDeformation, ExcelStructuralPointSupportDeformation>
    {
        private readonly IReferenceDictionary referenceDictionary;

        public StructuralPointSupportDeformationMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        public override StructuralPointSupportDeformation MapToAdm(ExcelStructuralPointSupportDeformation excelObject)
        {
            // Both lookups run before the direction is checked, so they happen even for a row
            // whose direction is later rejected.
            var loadCase = referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase);
            var pointSupport = referenceDictionary.GetReferenceObject<AnalysisDataModel.StructuralElements.StructuralPointSupport>(excelObject.PointSupport);
            // Direction is already an enum in the row, so no string parsing is needed, only a null
            // check.
            DeformationDirection direction = Guard.IsNotNull(excelObject.Direction, nameof(excelObject.Direction)).Value;

            // Translational directions use Translation and rotational ones use Rotation; the other
            // column is not read. Example: Direction Ry with Rotation set and Translation empty
            // builds a valid deformation.
            switch (direction)
            {
                case DeformationDirection.X:
                case DeformationDirection.Y:
                case DeformationDirection.Z:
                    return new StructuralPointSupportDeformation(
                        excelObject.Id,
                        excelObject.Name,
                        loadCase,
                        pointSupport,
                        direction,
                        Guard.IsNotNull(excelObject.Translation, nameof(excelObject.Translation)).Value);
                case DeformationDirection.Rx:
                case DeformationDirection.Ry:
                case DeformationDirection.Rz:
                    return new StructuralPointSupportDeformation(
                        excelObject.Id,
                        excelObject.Name,
                        loadCase,
                        pointSupport,
                        direction,
                        Guard.IsNotNull(excelObject.Rotation, nameof(excelObject.Rotation)).Value);
                default:
                    throw new ModelExchangerException("Unsupported DeformationDirection");
            }
        }

        /// <summary>
        /// Both Translation and Rotation are copied as they are, so the row shows whichever value
        /// the model object holds alongside the unused one.
        /// </summary>
        public override ExcelStructuralPointSupportDeformation MapToExcel(StructuralPointSupportDeformation analysisObject)
        {
            return new ExcelStructuralPointSupportDeformation
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                PointSupport = analysisObject.PointSupport.Name,
                Direction = analysisObject.Direction,
                Translation = analysisObject.Translation,
                Rotation = analysisObject.Rotation,
                LoadCase = analysisObject.LoadCase.Name
            };
        }
    }
}
