/*
 * Converts free point actions placed at X, Y, Z coordinates between the analysis model and
 * spreadsheet rows. Reading first resolves the required direction and the load case, then the
 * three coordinates. The direction decides which force columns are used: a scalar value for the
 * axis directions, or the three components of a direction vector for the vector case. The load
 * type is mapped last, with the flexible enum mapper. Writing copies every field and fills both
 * the scalar value and the vector columns whatever the direction.
 */
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;

using ModelExchanger.Excel.DataAccess.Models.Loads;
using ModelExchanger.Excel.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.Loads
{
    /// <summary>
    /// Object to object mapper for <see cref="StructuralPointActionFree"/> and <see cref="ExcelStructuralPointActionFree"/>.
    /// </summary>
    public sealed class StructuralPointActionFreeMapper : ObjectMapperForTypeBase<StructuralPointActionFree, ExcelStructuralPointActionFree>
    {
        private readonly IReferenceDictionary referenceDictionary;
        private readonly IFlexibleEnumMapper flexibleEnumMapper;
        private readonly IEnumMapper enumMapper;

        public StructuralPointActionFreeMapper(IReferenceDictionary referenceDictionary, IFlexibleEnumMapper flexibleEnumMapper, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.flexibleEnumMapper = flexibleEnumMapper;
            this.enumMapper = enumMapper;
        }

        /// <inheritdoc />
        public override StructuralPointActionFree MapToAdm(ExcelStructuralPointActionFree excelObject)
        {
            var direction = enumMapper.StringToEnum<ActionDirection?>(excelObject.Direction).IsNotNull(nameof(excelObject.Direction)).Value;
            var structuralLoadCase = this.referenceDictionary.GetReferenceObject<StructuralLoadCase>(excelObject.LoadCase);

            var x = excelObject.X.IsNotNull(nameof(excelObject.X)).Value;
            var y = excelObject.Y.IsNotNull(nameof(excelObject.Y)).Value;
            var z = excelObject.Z.IsNotNull(nameof(excelObject.Z)).Value;

            StructuralPointActionFree structuralPointActionFree;

            // Axis directions need only Value and set Direction on the new object. Vector reads
            // DirectionVector.X, Y and Z instead and leaves Value unread, so a row with direction
            // Vector and an empty Value is accepted. Any other direction stops the conversion with
            // a ModelExchangerException.
            switch (direction)
            {
                case ActionDirection.X:
                case ActionDirection.Y:
                case ActionDirection.Z:
                    structuralPointActionFree = new StructuralPointActionFree(excelObject.Id, excelObject.Name, structuralLoadCase, excelObject.Value.IsNotNull(nameof(excelObject.Value)).Value, x, y, z) { Direction = direction };
                    break;
                case ActionDirection.Vector:
                    structuralPointActionFree = new StructuralPointActionFree(excelObject.Id, excelObject.Name, structuralLoadCase, excelObject.DirectionVector.X.IsNotNull(nameof(excelObject.DirectionVector.X)).Value, excelObject.DirectionVector.Y.IsNotNull(nameof(excelObject.DirectionVector.Y)).Value, excelObject.DirectionVector.Z.IsNotNull(nameof(excelObject.DirectionVector.Z)).Value, x, y, z);
                    break;
                default:
                    throw new ModelExchangerException("Unsupported " + nameof(ActionDirection));
            }

            // Type is set after construction because neither constructor call takes it, so this
            // one assignment covers both branches.
            structuralPointActionFree.Type = this.flexibleEnumMapper.MapToAdm<ActionLoadType>(excelObject.Type);
            return structuralPointActionFree;
        }

        /// <inheritdoc />
        public override ExcelStructuralPointActionFree MapToExcel(StructuralPointActionFree analysisObject)
        {
            var excelObject = new ExcelStructuralPointActionFree
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Type = this.flexibleEnumMapper.MapToExcel(analysisObject.Type),
                Direction = enumMapper.EnumToString(analysisObject.Direction),
                Value = analysisObject.Value,
                DirectionVector = new ExcelLoadDirectionVector<UnitsNet.Force> { X = analysisObject.DirectionVectorX, Y = analysisObject.DirectionVectorY, Z = analysisObject.DirectionVectorZ },
                LoadCase = analysisObject.LoadCase.Name,
                X = analysisObject.X,
                Y = analysisObject.Y,
                Z = analysisObject.Z,
                CoordinateSystem = enumMapper.EnumToString(analysisObject.CoordinateSystem)
            };

            return excelObject;
        }
    }
}
