using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a hinge on a beam end between a spreadsheet row and the analysis model. Each of the six
    /// directions has a type and a stiffness but no resistance.
    /// </summary>
    public sealed class RelConnectsStructuralMemberMapper :
        ObjectMapperForTypeBase<RelConnectsStructuralMember, ExcelRelConnectsStructuralMember>
    {
        private readonly IReferenceDictionary referenceDictionary;
        
        public RelConnectsStructuralMemberMapper(IReferenceDictionary referenceDictionary)
        {
            this.referenceDictionary = referenceDictionary;
        }

        public override RelConnectsStructuralMember MapToAdm(ExcelRelConnectsStructuralMember excelObject)
        {
            // The member is resolved through the reference dictionary by the name in the row, so
            // the beam must already be registered there before this row is mapped.
            return new RelConnectsStructuralMember(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member))
            {
                Position = Guard.IsNotNull(excelObject.Position, nameof(excelObject.Position)).Value,
                TranslationX = new Constraint<UnitsNet.ForcePerLength?>(
                    Guard.IsNotNull(excelObject.TranslationXType, nameof(excelObject.TranslationXType)).Value,
                    excelObject.TranslationXStiffness),
                TranslationY = new Constraint<UnitsNet.ForcePerLength?>(
                    Guard.IsNotNull(excelObject.TranslationYType, nameof(excelObject.TranslationYType)).Value,
                    excelObject.TranslationYStiffness),
                TranslationZ = new Constraint<UnitsNet.ForcePerLength?>(
                    Guard.IsNotNull(excelObject.TranslationZType, nameof(excelObject.TranslationZType)).Value,
                    excelObject.TranslationZStiffness),
                RotationX = new Constraint<UnitsNet.RotationalStiffness?>(
                    Guard.IsNotNull(excelObject.RotationXType, nameof(excelObject.RotationXType)).Value,
                    excelObject.RotationXStiffness),
                RotationY = new Constraint<UnitsNet.RotationalStiffness?>(
                    Guard.IsNotNull(excelObject.RotationYType, nameof(excelObject.RotationYType)).Value,
                    excelObject.RotationYStiffness),
                RotationZ = new Constraint<UnitsNet.RotationalStiffness?>(
                    Guard.IsNotNull(excelObject.RotationZType, nameof(excelObject.RotationZType)).Value,
                    excelObject.RotationZStiffness),
                ParentId = excelObject.ParentId
            };
        }

        public override ExcelRelConnectsStructuralMember MapToExcel(RelConnectsStructuralMember analysisObject)
        {
            var excelRelConnectsStructuralMember = new ExcelRelConnectsStructuralMember
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Member = analysisObject.Member.Name,
                Position = analysisObject.Position,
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
                RotationZStiffness = analysisObject.RotationZ.Stiffness,
                ParentId = analysisObject.ParentId
            };

            return excelRelConnectsStructuralMember;
        }
    }
}
