/*
 * Converts a beam-end hinge in both directions between a spreadsheet row and the analysis model.
 * MapToAdm looks up the beam by the name in the row and turns the position text and six
 * constraint-type texts into enums through the enum mapper. Stiffness values and ParentId are
 * copied unchanged. MapToExcel writes the beam's name and the same enum strings back, so reading
 * the row again finds the same beam by name.
 */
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
        /// <summary>
        /// MapToAdm uses this lookup only to turn the Member name into a StructuralCurveMember.
        /// MapToExcel never reads it, because it writes the name that this lookup will later
        /// resolve.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts Position and each ConstraintType between enum and text. MapToAdm reads back
        /// with StringToEnum the text that EnumToString writes in MapToExcel, so both directions
        /// must agree on the same spellings.
        /// </summary>
        private readonly IEnumMapper enumMapper;
        
        /// <summary>
        /// The dependencies are stored without null checks. A null argument shows up only as a
        /// NullReferenceException on the first mapping call that uses it.
        /// </summary>
        public RelConnectsStructuralMemberMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Position and all six constraint types are required. StringToEnum returns a nullable
        /// enum, and the guard rejects a null result before .Value is read. Stiffness stays
        /// nullable, so a row with a type but an empty stiffness cell maps to a constraint whose
        /// stiffness is null.
        /// </summary>
        public override RelConnectsStructuralMember MapToAdm(ExcelRelConnectsStructuralMember excelObject)
        {
            // The member is resolved through the reference dictionary by the name in the row, so
            // the beam must already be registered there before this row is mapped.
            return new RelConnectsStructuralMember(excelObject.Id, excelObject.Name,
                referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Member))
            {
                Position = Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.Position?>(excelObject.Position), nameof(excelObject.Position)).Value,
                TranslationX = new Constraint<UnitsNet.ForcePerLength?>(
                    Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value,
                    excelObject.TranslationXStiffness),
                TranslationY = new Constraint<UnitsNet.ForcePerLength?>(
                    Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value,
                    excelObject.TranslationYStiffness),
                TranslationZ = new Constraint<UnitsNet.ForcePerLength?>(
                    Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value,
                    excelObject.TranslationZStiffness),
                RotationX = new Constraint<UnitsNet.RotationalStiffness?>(
                    Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value,
                    excelObject.RotationXStiffness),
                RotationY = new Constraint<UnitsNet.RotationalStiffness?>(
                    Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value,
                    excelObject.RotationYStiffness),
                RotationZ = new Constraint<UnitsNet.RotationalStiffness?>(
                    Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value,
                    excelObject.RotationZStiffness),
                ParentId = excelObject.ParentId
            };
        }

        /// <summary>
        /// Member and each of the six constraints are dereferenced without checks. The model object
        /// must have all of them set, or this method throws a NullReferenceException.
        /// </summary>
        public override ExcelRelConnectsStructuralMember MapToExcel(RelConnectsStructuralMember analysisObject)
        {
            // Only the member's name is written. The object itself is restored by name through the
            // reference dictionary when the row is mapped back.
            var excelRelConnectsStructuralMember = new ExcelRelConnectsStructuralMember
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Member = analysisObject.Member.Name,
                Position = enumMapper.EnumToString(analysisObject.Position),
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
                ParentId = analysisObject.ParentId
            };

            return excelRelConnectsStructuralMember;
        }
    }
}
