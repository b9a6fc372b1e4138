/*
 * Converts rigid member connections between the analysis model and spreadsheet rows in both
 * directions. Outbound, each pair of referenced objects becomes an array of names, and the two
 * zero-based edges become a one-based array. Inbound, each name array is split by position and
 * resolved through the resolution context, and edge numbers are shifted back to zero-based. An
 * after-map step then reassigns edges when two surfaces are connected. Because a lone second
 * reference is written as a one-element array, the reverse map reads it back into the first slot.
 */
using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using SAF.DataAccess.Models.StructuralElements;
using ModelExchanger.Excel.Conversion.Implementation.Extensions;
using System;
using UnitsNet.Units;
using UnitsNet.Extensions.NumberToAngle;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.StructuralElements
{
    public sealed class RelConnectsRigidMemberProfile : Profile
    {
        public RelConnectsRigidMemberProfile()
        {
            // Members configured before ReverseMap apply to model-to-spreadsheet mapping; those
            // after it apply to spreadsheet-to-model mapping, with Node resolved by name through
            // the context.
            CreateMap<RelConnectsRigidMember, ExcelRelConnectsRigidMember>()
                .ForMember(member => member.Members2D, opt => opt.MapFrom(src => 
                GetString(src.Member2DFirst, src.Member2DSecond)))
                .ForMember(member => member.Edges, opt => opt.MapFrom(src => GetEdges(src)))
                .ForMember(member => member.InternalEdges, opt => opt.MapFrom(src => GetString(src.InternalEdgeFirst, src.InternalEdgeSecond)))
                .ForMember(member => member.Members1D, opt => opt.MapFrom(src =>
                GetString(src.Member1DFirst, src.Member1DSecond)))
                .ReverseMap()
                .ForMember(member => member.Node, opt => opt.MapFrom((src, dest, member, context) =>
                context.SafeGetReferenceObject<StructuralPointConnection>(src.Node)))
                .ForMember(member => member.Member2DFirst, opt => opt.MapFrom((src, dest, member, context) =>
                GetReferenceObject<StructuralSurfaceMember>(src.Members2D, 0, context)))
                .ForMember(member => member.Member2DSecond, opt => opt.MapFrom((src, dest, member, context) =>
                GetReferenceObject<StructuralSurfaceMember>(src.Members2D, 1, context)))
                .ForMember(member => member.EdgeFirst, opt => opt.MapFrom((src, dest, member, context) =>
                GetEdge(src.Edges, 0, src.Members2D)))
                .ForMember(member => member.EdgeSecond, opt => opt.MapFrom((src, dest, member, context) =>
                GetEdge(src.Edges, 1, src.Members2D)))
                .ForMember(member => member.InternalEdgeFirst, opt => opt.MapFrom((src, dest, member, context) =>
                GetReferenceObject<StructuralCurveEdge>(src.InternalEdges, 0, context)))
                .ForMember(member => member.InternalEdgeSecond, opt => opt.MapFrom((src, dest, member, context) =>
                GetReferenceObject<StructuralCurveEdge>(src.InternalEdges, 1, context)))
                .ForMember(member => member.Member1DFirst, opt => opt.MapFrom((src, dest, member, context) =>
                GetReferenceObject<StructuralCurveMember>(src.Members1D, 0, context)))
                .ForMember(member => member.Member1DSecond, opt => opt.MapFrom((src, dest, member, context) =>
                GetReferenceObject<StructuralCurveMember>(src.Members1D, 1, context)))
                .AfterMap(CorrectMappingWhenUsingTwoSurfaces);
        }
        /// <summary>
        /// If a row has two surfaces and one edge number, GetEdge puts that number in both edge
        /// slots, and the single internal edge lands in the first slot. This step keeps the edge on
        /// the surface that does not own the internal edge, and puts the internal edge in its
        /// owner's slot.
        /// </summary>
        private void CorrectMappingWhenUsingTwoSurfaces(ExcelRelConnectsRigidMember src, RelConnectsRigidMember dest, ResolutionContext context)
        {
            // If any of these is missing, or the internal edge belongs to neither surface, the
            // mapped values stay as they are.
            if(dest.InternalEdgeFirst != null && dest.Member2DFirst != null && dest.Member2DSecond != null)
                if(dest.EdgeFirst.HasValue) 
                    if (dest.InternalEdgeFirst.Member2D.Equals(dest.Member2DFirst))
                    {
                        // The internal edge lies on the first surface, so the model edge must
                        // belong to the second.
                        dest.EdgeSecond = dest.EdgeFirst;
                        dest.EdgeFirst = null;
                        // The second surface connects through its model edge, so it has no
                        // internal edge.
                        dest.InternalEdgeSecond = null;
                    }
                    else if(dest.InternalEdgeFirst.Member2D.Equals(dest.Member2DSecond))
                    {
                        // The internal edge lies on the second surface, so the model edge stays
                        // with the first.
                        dest.InternalEdgeSecond = dest.InternalEdgeFirst;
                        dest.InternalEdgeFirst = null;
                        dest.EdgeSecond = null;
                    }
            }

        private TMember GetReferenceObject<TMember>(string[] references, int index, ResolutionContext context) where TMember : IHasName
        {
            // An index past the end, such as 1 for a cell holding one name, yields default, so
            // that slot stays unset.
            if (references == null || index > references.Length - 1)
                return default;

            return context.SafeGetReferenceObject<TMember>(references[index]);
        }
        /// <summary>
        /// Converts a one-based spreadsheet edge number to a zero-based model edge for the surface
        /// at index; index is bounded by the surface count, not the edge count.
        /// </summary>
        private int? GetEdge(int?[] edges, int index, string[] members2D)
        {
            // With two surfaces and a single edge entry, index 1 falls back to that entry, so
            // Edges [4] gives 3 for both slots.
            if (edges == null || members2D == null || index > members2D.Length - 1) return null;
            //Members2D: 7 21
            //Edges: 1 3
            if (index > edges.Length - 1) index--;
            //edge: 3
            var edge = edges[index];
            //res: 2

            return edge is null? null : edge - 1;

        }
        /// <summary>
        /// Names keep their order, and an absent first object moves the second name to position 0.
        /// </summary>
        private string[] GetString(IAnalysisObject firstObject, IAnalysisObject secondObject)
        {
            if (firstObject is object && secondObject is object)
                return new string[] { firstObject.Name, secondObject.Name };
            if (secondObject is object) 
                return new string[] { secondObject.Name };
            if (firstObject is object) 
                return new string[] { firstObject?.Name };

            return null;
        }
        /// <summary>
        /// Model edges are zero-based and the spreadsheet shows them one-based, so edge 0 becomes
        /// 1. A lone second edge is written as a one-element array.
        /// </summary>
        private static int?[] GetEdges(RelConnectsRigidMember instance)
        {
            if (instance.EdgeFirst is not null)
            {
                if (instance.EdgeSecond is not null)
                    return new int?[2] { instance.EdgeFirst + 1, instance.EdgeSecond + 1 };
                else
                    return new int?[1] { instance.EdgeFirst + 1 };
            }
            else if (instance.EdgeSecond is not null)
                return new int?[1] { instance.EdgeSecond + 1 };
            else 
                return null;
        }
    }
}
