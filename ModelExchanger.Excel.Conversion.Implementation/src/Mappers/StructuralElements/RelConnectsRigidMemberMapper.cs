/*
 * Converts rigid-member connections between the workbook row model and the analysis model, in both
 * directions. On the way in, MapToAdm first works out which kind of connection the row describes
 * from which reference cells are filled. It then resolves each reference through the injected
 * reference dictionary, calls the matching constructor, and fills the six translation and rotation
 * constraints through the enum mapper. On the way out, MapToExcel joins first and second
 * references with ';' and adds one to edge indices, the inverse of Split, SplitEdges and the minus
 * one on read. Both directions must keep the same separator, the same null for an empty cell and
 * the same edge numbering.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Mappers;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.Conversion.Implementation.Mappers.StructuralElements
{
    /// <summary>
    /// The base type pairs the analysis type with its workbook row type; this class supplies both
    /// mapping directions.
    /// </summary>
    public sealed class RelConnectsRigidMemberMapper :
        ObjectMapperForTypeBase<RelConnectsRigidMember, ExcelRelConnectsRigidMember>
    {
        /// <summary>
        /// Looks up analysis objects from the reference strings read out of the workbook cells;
        /// only MapToAdm uses it.
        /// </summary>
        private readonly IReferenceDictionary referenceDictionary;
        /// <summary>
        /// Converts constraint types and the relation type between their workbook text and enum
        /// forms, in both directions.
        /// </summary>
        private readonly IEnumMapper enumMapper;
        
        public RelConnectsRigidMemberMapper(IReferenceDictionary referenceDictionary, IEnumMapper enumMapper)
        {
            this.referenceDictionary = referenceDictionary;
            this.enumMapper = enumMapper;
        }
        
        /// <summary>
        /// The row is classified first, so that each case reads only the cells it needs. A row that
        /// fits no case throws ModelExchangerException before any reference is resolved.
        /// </summary>
        public override RelConnectsRigidMember MapToAdm(ExcelRelConnectsRigidMember excelObject)
        {
            RelConnectsRigidMember obj;

            var connectionExcel = DetermineBetweenWhichEntitiesTheConnectionLies(excelObject);
            switch (connectionExcel)
            {
                // Workbook edge numbers are one-based and the model's are zero-based, so one is
                // subtracted: an Edges cell of "3" gives edge index 2. GetEdges adds the one back
                // when writing.
                case ConnectionBetween.Node_Edge:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelObject.Node),
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        Guard.IsNotNull(SplitEdges(excelObject.Edges)[0], "SplitEdges(excelObject.Edges)[0]").Value-1);
                    break;
                // An internal edge is resolved as an object through the dictionary, unlike a plain
                // edge, which is passed as an index.
                case ConnectionBetween.Node_InternalEdge:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelObject.Node),
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        referenceDictionary.GetReferenceObject<StructuralCurveEdge>(Split(excelObject.InternalEdges)[0]));
                    break;
                case ConnectionBetween.Node_Beam:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralPointConnection>(excelObject.Node),
                        referenceDictionary.GetReferenceObject<StructuralCurveMember>(Split(excelObject.Members1D)[0]));
                    break;
                // Uses the same edge shift as Node_Edge, with the beam taking the place of the
                // node.
                case ConnectionBetween.Beam_Edge:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralCurveMember>(Split(excelObject.Members1D)[0]),
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        Guard.IsNotNull(SplitEdges(excelObject.Edges)[0], "SplitEdges(excelObject.Edges)[0]").Value-1);
                    break;
                case ConnectionBetween.Beam_InternalEdge:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralCurveMember>(Split(excelObject.Members1D)[0]),
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        referenceDictionary.GetReferenceObject<StructuralCurveEdge>(Split(excelObject.InternalEdges)[0]));
                    break;
                // Members2D[0] pairs with Edges[0], and Members2D[1] with Edges[1]. With Members2D
                // "S1;S2" and Edges "1;4", edge 0 goes on S1 and edge 3 on S2.
                case ConnectionBetween.TwoEdges:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        Guard.IsNotNull(SplitEdges(excelObject.Edges)[0], "SplitEdges(excelObject.Edges)[0]").Value-1,
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[1]),
                        Guard.IsNotNull(SplitEdges(excelObject.Edges)[1], "SplitEdges(excelObject.Edges)[1]").Value-1);
                    break;
                case ConnectionBetween.TwoInternalEdges:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        referenceDictionary.GetReferenceObject<StructuralCurveEdge>(Split(excelObject.InternalEdges)[0]),
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[1]),
                        referenceDictionary.GetReferenceObject<StructuralCurveEdge>(Split(excelObject.InternalEdges)[1]));
                    break;
                // The first surface owns the edge and the second owns the internal edge, so the
                // order of the cells decides which surface gets which. Only the first entry of
                // each edge cell is read.
                case ConnectionBetween.Edge_InternalEdge:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[0]),
                        Guard.IsNotNull(SplitEdges(excelObject.Edges)[0], "SplitEdges(excelObject.Edges)[0]").Value-1,
                        referenceDictionary.GetReferenceObject<StructuralSurfaceMember>(Split(excelObject.Members2D)[1]),
                        referenceDictionary.GetReferenceObject<StructuralCurveEdge>(Split(excelObject.InternalEdges)[0]));
                    break;
                // Classification has already checked that Members1D holds exactly two entries, so
                // index 1 exists here.
                case ConnectionBetween.TwoBeams:
                    obj = new RelConnectsRigidMember(excelObject.Id, excelObject.Name,
                        referenceDictionary.GetReferenceObject<StructuralCurveMember>(Split(excelObject.Members1D)[0]),
                        referenceDictionary.GetReferenceObject<StructuralCurveMember>(Split(excelObject.Members1D)[1]));
                    break;
                // Every enum value has a case, so this catches only a value outside them. It also
                // lets the compiler see obj as assigned on every path after the switch.
                default:
                    throw new ModelExchangerException("Unsupported Connection for RelConnectsRigidMember.");
            }

            // Each constraint takes its type from text through the enum mapper. The nullable
            // result passes Guard.IsNotNull with the cell's name before .Value is read, while
            // stiffness and resistance are passed on as read, nullable.
            obj.TranslationX = new Constraint<UnitsNet.Pressure?, UnitsNet.ForcePerLength?>(
                Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationXType), nameof(excelObject.TranslationXType)).Value,
                excelObject.TranslationXStiffness, excelObject.TranslationXResistance);
            obj.TranslationY = new Constraint<UnitsNet.Pressure?, UnitsNet.ForcePerLength?>(
                Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationYType), nameof(excelObject.TranslationYType)).Value,
                excelObject.TranslationYStiffness, excelObject.TranslationYResistance);
            obj.TranslationZ = new Constraint<UnitsNet.Pressure?, UnitsNet.ForcePerLength?>(
                Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.TranslationZType), nameof(excelObject.TranslationZType)).Value,
                excelObject.TranslationZStiffness, excelObject.TranslationZResistance);
            // Rotations use rotational stiffness per length and torque per length, where
            // translations use pressure and force per length.
            obj.RotationX = new Constraint<UnitsNet.RotationalStiffnessPerLength?, UnitsNet.TorquePerLength?>(
                Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationXType), nameof(excelObject.RotationXType)).Value,
                excelObject.RotationXStiffness, excelObject.RotationXResistance);
            obj.RotationY = new Constraint<UnitsNet.RotationalStiffnessPerLength?, UnitsNet.TorquePerLength?>(
                Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationYType), nameof(excelObject.RotationYType)).Value,
                excelObject.RotationYStiffness, excelObject.RotationYResistance);
            obj.RotationZ = new Constraint<UnitsNet.RotationalStiffnessPerLength?, UnitsNet.TorquePerLength?>(
                Guard.IsNotNull(enumMapper.StringToEnum<ModelExchanger.AnalysisDataModel.Enums.ConstraintType?>(excelObject.RotationZType), nameof(excelObject.RotationZType)).Value,
                excelObject.RotationZStiffness, excelObject.RotationZResistance);

            return obj;
        }

        /// <summary>
        /// Names the kinds of connection a row can describe, by the two things joined. It is
        /// private because only the classification methods and the switch in MapToAdm use it.
        /// </summary>
        private enum ConnectionBetween
        {
            Node_Edge,
            Node_InternalEdge,
            Node_Beam,
            Beam_Edge,
            Beam_InternalEdge,
            TwoEdges,
            TwoInternalEdges,
            Edge_InternalEdge,
            TwoBeams
        }

        /// <summary>
        /// The order of precedence is Node, then Members1D, then Members2D. A row with both a node
        /// and two beams is therefore node-based and never reaches the beam-pair case. A row with
        /// neither falls to the Member2D path, which throws unless Members2D holds exactly two
        /// entries.
        /// </summary>
        private ConnectionBetween DetermineBetweenWhichEntitiesTheConnectionLies(ExcelRelConnectsRigidMember excelObject)
        {
            if (excelObject.Node != null)
            {
                return DetermineNodeBasedConnection(excelObject);
            }

            if (Split(excelObject.Members1D) != null)
            {
                return DetermineMember1DBasedConnection(excelObject);
            }

            return DetermineMember2DBasedConnection(excelObject);
        }

        private ConnectionBetween DetermineMember2DBasedConnection(ExcelRelConnectsRigidMember excelObject)
        {
            // The || short-circuits, so index 1 is read only once the count is known to be two.
            // With a single entry, the count check alone raises the exception.
            if (Split(excelObject.Members2D)?.Count() != 2 || !NullCheckObjects(Split(excelObject.Members2D)?[0], Split(excelObject.Members2D)?[1]))
            {
                throw new ModelExchangerException("Invalid Connection for RelConnectsRigidMember: Should be 2 Members in Member2DBasedConnection.");
            }

            // Two edges win over two internal edges when both cells hold two entries. A different
            // count, such as three edges, skips this case rather than failing.
            if (SplitEdges(excelObject.Edges)?.Count() == 2)
            {
                if (NullCheckObjects(SplitEdges(excelObject.Edges)?[0], SplitEdges(excelObject.Edges)?[1]))
                {
                    return ConnectionBetween.TwoEdges;
                }
            }

            if (Split(excelObject.InternalEdges)?.Count() == 2)
            {
                if (NullCheckObjects(Split(excelObject.InternalEdges)?[0], Split(excelObject.InternalEdges)?[1]))
                {
                    return ConnectionBetween.TwoInternalEdges;
                }
            }

            // This is reached when neither edge cell holds exactly two entries, and the first
            // entry of each is enough: Edges "2" with InternalEdges "E1" gives Edge_InternalEdge.
            // Split never returns an empty array for a non-blank cell, so index 0 exists once the
            // array is non-null.
            if (NullCheckObjects(SplitEdges(excelObject.Edges)?[0], Split(excelObject.InternalEdges)?[0]))
            {
                return ConnectionBetween.Edge_InternalEdge;
            }

            throw new ModelExchangerException("Invalid Connection for RelConnectsRigidMember.");
        }

        private ConnectionBetween DetermineMember1DBasedConnection(ExcelRelConnectsRigidMember excelObject)
        {
            // Members1D is known to be non-null here. Edges are tried before internal edges, so a
            // row with a beam, a surface and both edge cells is classified as Beam_Edge.
            if (NullCheckObjects(Split(excelObject.Members1D)?[0], Split(excelObject.Members2D)?[0], SplitEdges(excelObject.Edges)?[0]))
            {
                return ConnectionBetween.Beam_Edge;
            }

            if (NullCheckObjects(Split(excelObject.Members1D)?[0], Split(excelObject.Members2D)?[0], Split(excelObject.InternalEdges)?[0]))
            {
                return ConnectionBetween.Beam_InternalEdge;
            }

            // This is reached only when Members2D is empty or both edge cells are. Members1D
            // "B1;B2" without a surface gives TwoBeams, while a single beam with no surface
            // throws.
            if (Split(excelObject.Members1D)?.Count() == 2)
            {
                if (NullCheckObjects(Split(excelObject.Members1D)?[0], Split(excelObject.Members1D)?[1]))
                {
                    return ConnectionBetween.TwoBeams;
                }
            }

            throw new ModelExchangerException("Invalid Connection for RelConnectsRigidMember.");
        }

        private ConnectionBetween DetermineNodeBasedConnection(ExcelRelConnectsRigidMember excelObject)
        {
            // Edges are tried before internal edges, as in the beam case. A node with a surface
            // but no edge cells, and a beam listed, falls through both surface checks to
            // Node_Beam. Entries beyond the first are ignored in every node case.
            if (NullCheckObjects(Split(excelObject.Members2D)?[0], SplitEdges(excelObject.Edges)?[0]))
            {
                return ConnectionBetween.Node_Edge;
            }

            if (NullCheckObjects(Split(excelObject.Members2D)?[0], Split(excelObject.InternalEdges)?[0]))
            {
                return ConnectionBetween.Node_InternalEdge;
            }

            if (NullCheckObjects(Split(excelObject.Members1D)?[0]))
            {
                return ConnectionBetween.Node_Beam;
            }

            throw new ModelExchangerException("Invalid Connection for RelConnectsRigidMember.");
        }

        /// <summary>
        /// The workbook lists several references in one cell, separated by ';'; an empty cell
        /// gives null, as no reference of that kind.
        /// </summary>
        private static string[] Split(string references)
        {
            // Entries are trimmed, so "S1; S2" gives S1 and S2, matching the names without spaces
            // that MapToExcel writes.
            return string.IsNullOrWhiteSpace(references) ? null : references.Split(';').Select(reference => reference.Trim()).ToArray();
        }

        private static int?[] SplitEdges(string edges)
        {
            // Each trimmed entry goes through int.Parse, which throws FormatException on text that
            // is not an integer. The cast to int? lets callers use the same null-conditional
            // indexing and NullCheckObjects as for strings.
            return Split(edges)?.Select(edge => (int?)int.Parse(edge)).ToArray();
        }

        ///<summary>Utility method that checks if any of the supplied objects are null.
        ///</summary>
        ///<returns> Returns false if any at least one of the objects is null, true otherwise</returns>
        private bool NullCheckObjects(params object[] objects)
        {
            // Returns at the first null it finds; called with no arguments, it returns true.
            foreach (var element in objects)
            {
                if (element == null)
                {
                    return false;
                }
            }

            return true;
        }
        
        /// <summary>
        /// Each pair of first and second references becomes one ';'-joined cell. An empty pair
        /// becomes null, so that Split reads it back as an absent reference.
        /// </summary>
        public override ExcelRelConnectsRigidMember MapToExcel(RelConnectsRigidMember analysisObject)
        {
            var member2Ds = GetReferenceStringArray(analysisObject.Member2DFirst, analysisObject.Member2DSecond);
            // The edges are converted separately because they are zero-based indices, not named
            // references.
            var edges = GetEdges(analysisObject.EdgeFirst, analysisObject.EdgeSecond);
            var internalEdges = GetReferenceStringArray(analysisObject.InternalEdgeFirst, analysisObject.InternalEdgeSecond);
            var member1Ds = GetReferenceStringArray(analysisObject.Member1DFirst, analysisObject.Member1DSecond);

            // Node and every reference are written by Name, and these are the strings MapToAdm
            // passes to the reference dictionary on read. Constraint types and the relation type
            // go back to text through the enum mapper.
            var excelRelConnectsRigidMember = new ExcelRelConnectsRigidMember
            {
                Id = analysisObject.Id,
                Name = analysisObject.Name,
                Node = analysisObject.Node?.Name,
                Members2D = member2Ds.Count != 0 ? string.Join(";", member2Ds) : null,
                Edges = edges.Count != 0 ? string.Join(";", edges) : null,
                InternalEdges = internalEdges.Count != 0 ? string.Join(";", internalEdges) : null,
                Members1D = member1Ds.Count != 0 ? string.Join(";", member1Ds) : null,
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
                RotationZResistance = analysisObject.RotationZ.Resistance
            };

            return excelRelConnectsRigidMember;
        }

        /// <summary>
        /// Returns the names of whichever references are set, with first before second. Both set
        /// gives [first, second], one set gives that one alone, and none gives an empty array. A
        /// lone second reference therefore lands at index 0, where MapToAdm reads it as the first.
        /// </summary>
        private static IReadOnlyList<string> GetReferenceStringArray(IAnalysisObject firstObject, IAnalysisObject secondObject)
        {
            if (firstObject != null && secondObject != null)
            {
                return new[] { firstObject.Name, secondObject.Name };
            }

            if (secondObject != null)
            {
                return new[] { secondObject.Name };
            }

            if (firstObject != null)
            {
                return new[] { firstObject.Name };
            }

            return Array.Empty<string>();
        }
        
        /// <summary>
        /// Shifts zero-based model edges to one-based workbook numbers: EdgeFirst 0 and EdgeSecond
        /// 2 give [1, 3], joined as "1;3". The second edge is written only together with the first;
        /// when EdgeFirst is null the result is empty.
        /// </summary>
        private static IReadOnlyList<int?> GetEdges(int? edgeFirst, int? edgeSecond)
        {
            if (edgeFirst != null)
            {
                if (edgeSecond != null)
                {
                    return new[] { edgeFirst + 1, edgeSecond + 1 };
                }

                return new[] { edgeFirst + 1 };
            }

            return Array.Empty<int?>();
        }
    }
}
