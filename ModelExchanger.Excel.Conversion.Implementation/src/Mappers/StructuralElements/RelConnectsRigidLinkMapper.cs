/*
 * Converts a rigid link between structural point connections to and from its spreadsheet row.
 * MapToAdm turns the row's string cells into enums through the enum mapper and resolves node names
 * through the reference dictionary. MapToExcel goes the other way, writing enum values and node
 * names back as strings. The mapper keeps no state besides the two injected services, so calls can
 * come in either direction and in any order, as long as the referenced nodes are registered in the
 * dictionary before a row is imported.
 */
using GarveNor.CodeContracts;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Helpers;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
using System.Linq;
using UnitsNet;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// Maps a rigid link between nodes into its spreadsheet row, carrying the hinge position and
    /// the six constraints.
    /// </summary>
    public sealed class RelConnectsRigidLinkMapper : ObjectMapperForTypeBase<RelConnectsRigidLink, ExcelRelConnectsRigidLink>
    {
        /// <summary>
        /// Used only by MapToAdm, to turn node names into StructuralPointConnection objects.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Used in both directions to convert the hinge position and the six constraint types
        /// between text and enum values.
        /// </summary>
        private readonly IEnumMapper enumMapper;
        /// <summary>
        /// Stores both services as given; nothing is resolved or converted until a map method is
        /// called.
        /// </summary>
        public RelConnectsRigidLinkMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }

        /// <summary>
        /// The nodes are looked up by name in the order the row lists them; each constraint needs
        /// its type, while stiffness and resistance may stay empty.
        /// </summary>
        public override RelConnectsRigidLink MapToAdm(ExcelRelConnectsRigidLink excelObject)
        {
            // The dictionary's lookup is passed as a method group, so the helper resolves the
            // Nodes cell through the reference dictionary. The hinge position is converted
            // straight to the non-nullable HingesPosition enum with no guard. Each constraint type
            // is read as a nullable ConstraintType and passed through Guard.IsNotNull with its
            // field name, such as TranslationXType, before .Value is taken. Stiffness and
            // resistance are nullable in Constraint and are copied unchanged.
            return new RelConnectsRigidLink(excelObject.Id, excelObject.Name,
                ExcelNodesHelper.GetNodesToCore(excelObject.Nodes, referenceDictionary.GetReferenceObject<StructuralPointConnection>))
            {
                HingesPosition = enumMapper.StringToEnum<HingesPosition>(excelObject.HingesPosition),
                TranslationX = new Constraint<ForcePerLength?, Force?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value, excelObject.TranslationXStiffness, excelObject.TranslationXResistance),
                TranslationY = new Constraint<ForcePerLength?, Force?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value, excelObject.TranslationYStiffness, excelObject.TranslationYResistance),
                TranslationZ = new Constraint<ForcePerLength?, Force?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value, excelObject.TranslationZStiffness, excelObject.TranslationZResistance),
                RotationX = new Constraint<RotationalStiffness?, Torque?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value, excelObject.RotationXStiffness, excelObject.RotationXResistance),
                RotationY = new Constraint<RotationalStiffness?, Torque?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value, excelObject.RotationYStiffness, excelObject.RotationYResistance),
                RotationZ = new Constraint<RotationalStiffness?, Torque?>(Guard.IsNotNull(enumMapper.StringToEnum<ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value, excelObject.RotationZStiffness, excelObject.RotationZResistance)
            };
        }

        /// <summary>
        /// Nodes are written by name in the order the model holds them. An empty node collection
        /// gives an empty array, and every constraint must be set, because its type, stiffness and
        /// resistance are read directly.
        /// </summary>
        public override ExcelRelConnectsRigidLink MapToExcel(RelConnectsRigidLink analysisObject)
        {
            // Node names are joined with semicolons into the single Nodes cell, the same
            // one-string form that MapToAdm passes to the helper. For example, nodes N1 and N2
            // give "N1;N2", and an empty node collection gives an empty string. Every type goes
            // through EnumToString, which produces the text that StringToEnum reads back on
            // import.
            return new ExcelRelConnectsRigidLink
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Nodes = string.Join(";", analysisObject.Nodes.Select(node => node.Name)),
                HingesPosition = enumMapper.EnumToString(analysisObject.HingesPosition),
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
                RotationZResistance = analysisObject.RotationZ.Resistance
            };
        }
    }
}
