/*
 * Converts a rigid-cross connection between two curve members back and forth between its
 * analysis-model object and its spreadsheet row. Reading looks up the two members in the reference
 * dictionary by the text stored in the row. Writing stores the members' names, so a row produced
 * by MapToExcel is looked up by name when it is read back. Constraint types go through the enum
 * mapper as strings in both directions, while stiffness and resistance values are copied
 * unchanged.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// The two generic arguments pair the analysis type RelConnectsRigidCross with its row type
    /// ExcelRelConnectsRigidCross for the base mapper.
    /// </summary>
    public sealed class RelConnectsRigidCrossMapper : ObjectMapperForTypeBase<RelConnectsRigidCross, ExcelRelConnectsRigidCross>
    {
        /// <summary>
        /// Used only by MapToAdm, to turn the two member entries of a row into
        /// StructuralCurveMember objects.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Used in both directions, to turn the constraint type columns into ConstraintType values
        /// and back, and to write the connection Type.
        /// </summary>
        private readonly IEnumMapper enumMapper;
        public RelConnectsRigidCrossMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// Members must hold at least two entries, or the indexing below throws; only entries 0 and
        /// 1 are read, as the first and second member arguments in that order.
        /// </summary>
        public override RelConnectsRigidCross MapToAdm(ExcelRelConnectsRigidCross excelObject)
        {
            // For each constraint, StringToEnum gives a nullable ConstraintType, which is passed
            // to Guard.IsNotNull with the property's name before .Value unwraps it. Stiffness and
            // resistance may be null and are passed through unchanged. The three translations use
            // ForcePerLength stiffness with Force resistance, and the three rotations use
            // RotationalStiffness with Torque.
            return new RelConnectsRigidCross(excelObject.Id, excelObject.Name, 
                referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Members[0]), referenceDictionary.GetReferenceObject<StructuralCurveMember>(excelObject.Members[1]))
            {
                TranslationX = new Constraint<ForcePerLength?, Force?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value,
                excelObject.TranslationXStiffness, excelObject.TranslationXResistance),
                TranslationY = new Constraint<ForcePerLength?, Force?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value,
                excelObject.TranslationYStiffness, excelObject.TranslationYResistance),
                TranslationZ = new Constraint<ForcePerLength?, Force?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value,
                excelObject.TranslationZStiffness, excelObject.TranslationZResistance),
                RotationX = new Constraint<RotationalStiffness?, Torque?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value,
                excelObject.RotationXStiffness, excelObject.RotationXResistance),
                RotationY = new Constraint<RotationalStiffness?, Torque?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value,
                excelObject.RotationYStiffness, excelObject.RotationYResistance),
                RotationZ = new Constraint<RotationalStiffness?, Torque?>(Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value,
                excelObject.RotationZStiffness, excelObject.RotationZResistance),
                ParentId = excelObject.ParentId
            };
        }

        /// <summary>
        /// Member1DMaster's name is written first and Member1DSlave's second, which matches the
        /// index order that MapToAdm reads.
        /// </summary>
        public override ExcelRelConnectsRigidCross MapToExcel(RelConnectsRigidCross analysisObject)
        {
            // Each of the six constraints is split into a type string column and separate
            // stiffness and resistance columns. The rows are grouped in the same order as the
            // constraints in MapToAdm.
            return new ExcelRelConnectsRigidCross
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Members = new[] { analysisObject.Member1DMaster.Name, analysisObject.Member1DSlave.Name },
                Type = enumMapper.EnumToString(analysisObject.Type),
                TranslationXType = enumMapper.EnumToString(analysisObject.TranslationX.Type),
                TranslationXStiffness = analysisObject.TranslationX.Stiffness,
                TranslationXResistance = analysisObject.TranslationX.Resistance,
                TranslationYType = enumMapper.EnumToString(analysisObject.TranslationY.Type),
                TranslationYStiffness = analysisObject.TranslationY.Stiffness,
                TranslationYResistance = analysisObject.TranslationY.Resistance,
                TranslationZType = enumMapper.EnumToString(analysisObject.TranslationZ.Type),
                TranslationZStiffness = analysisObject.TranslationZ.Stiffness,
                TranslationZResistance = analysisObject.TranslationZ.Resistance,
                RotationXType = enumMapper.EnumToString(analysisObject.RotationX.Type),
                RotationXStiffness = analysisObject.RotationX.Stiffness,
                RotationXResistance = analysisObject.RotationX.Resistance,
                RotationYType = enumMapper.EnumToString(analysisObject.RotationY.Type),
                RotationYStiffness = analysisObject.RotationY.Stiffness,
                RotationYResistance = analysisObject.RotationY.Resistance,
                RotationZType = enumMapper.EnumToString(analysisObject.RotationZ.Type),
                RotationZStiffness = analysisObject.RotationZ.Stiffness,
                RotationZResistance = analysisObject.RotationZ.Resistance,
                ParentId = analysisObject.ParentId
            };
        }
    }
}
