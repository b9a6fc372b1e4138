/*
 * Sets up two-way AutoMapper mappings between the analysis model's free curve load and its Excel
 * row type. Going to Excel, a resolver turns the curve list into segment shapes, the same curves
 * are flattened into separate X, Y and Z coordinate lists, the six direction components are packed
 * into two vector objects, and Value is left empty when the direction is global fixed Z. Coming
 * back, a resolver rebuilds the curves from the whole Excel object, both vectors are unpacked into
 * components, the three validity members are skipped, and Value is copied into Value1. AutoMapper
 * matches any member not configured here by name.
 */
using System.Collections.Generic;

using AutoMapper;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Excel.Conversion.Implementation.Resolvers;

using SAF.DataAccess.Models.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.AutoMapperProfiles.Loads
{
    /// <summary>
    /// Profile for mapping <see cref="StructuralCurveActionFree" /> to <see cref="SAF.DataAccess.Models.Loads.ExcelStructuralCurveActionFree" />.
    /// </summary>
    public sealed class StructuralCurveActionFreeProfile : Profile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralCurveActionFreeProfile"/> class.
        /// </summary>
        public StructuralCurveActionFreeProfile()
        {
            CreateMap<StructuralCurveActionFree, SAF.DataAccess.Models.Loads.ExcelStructuralCurveActionFree>()
                .ForMember(member => member.Segments,
                           opt =>
                           {
                               // The resolver is handed only src.Curves, typed as a read-only list
                               // of coordinate curves, rather than the whole load object.
                               opt.MapFrom<ExcelCurveShapesResolver<Coordinate>,
                                   IReadOnlyList<Curve<Coordinate>>>(src => src.Curves);
                           })
                .ForMember(member => member.CoordinatesX,
                           opt =>
                           {
                               // Only the selector differs between the X, Y and Z mappings, so any
                               // change to how points are collected from the curves must be made
                               // in all three to keep the lists matched entry by entry.
                               opt.MapFrom(analysisObj => analysisObj.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.X));
                           })
                .ForMember(member => member.CoordinatesY,
                           opt =>
                           {
                               opt.MapFrom(analysisObj => analysisObj.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Y));
                           })
                .ForMember(member => member.CoordinatesZ,
                           opt =>
                           {
                               opt.MapFrom(analysisObj => analysisObj.Curves.GetListCoordinatesFromCurve(coordinate => coordinate.Z));
                           })
                .ForMember(dest => dest.DirectionVector,
                           opt =>
                           {
                               // A new vector object is built on every mapping from the three
                               // separate X, Y and Z force-per-length components of the source.
                               opt.MapFrom(src =>
                                               new ExcelLoadDirectionVector<UnitsNet.ForcePerLength>
                                               {
                                                   X = src.DirectionVectorX,
                                                   Y = src.DirectionVectorY,
                                                   Z = src.DirectionVectorZ
                                               });
                           })
                .ForMember(dest => dest.DirectionVector2,
                           opt =>
                           {
                               // Same packing as the first vector, using the second set of
                               // components.
                               opt.MapFrom(src =>
                                               new ExcelLoadDirectionVector<UnitsNet.ForcePerLength>
                                               {
                                                   X = src.DirectionVectorX2,
                                                   Y = src.DirectionVectorY2,
                                                   Z = src.DirectionVectorZ2
                                               });
                           })
                .ForMember(dest => dest.Value,
                           opt =>
                           {
                               // The cast to a nullable force per length gives both branches of
                               // the conditional one type. For example, Direction equal to
                               // global_fixed_z gives a null Value, while any other direction
                               // copies Value1 unchanged.
                               opt.MapFrom(src => src.Direction != LineDirection.global_fixed_z ? (UnitsNet.ForcePerLength?)src.Value1 : null);
                           });

            // Reverse mapping, from the Excel row back to the analysis model.
            CreateMap<SAF.DataAccess.Models.Loads.ExcelStructuralCurveActionFree, StructuralCurveActionFree>()
                .ForMember(member => member.Curves,
                           member =>
                           {
                               // This resolver has no source member, so it gets the whole Excel
                               // object rather than one property.
                               member.MapFrom<CurvesResolver<Coordinate>>();
                           })
                .ForMember(dest => dest.DirectionVectorX,
                           opt =>
                           {
                               // The three components of DirectionVector go back to the matching
                               // DirectionVectorX, Y and Z members, undoing the packing done in
                               // the forward map.
                               opt.MapFrom(src => src.DirectionVector.X);
                           })
                .ForMember(dest => dest.DirectionVectorY,
                           opt =>
                           {
                               opt.MapFrom(src => src.DirectionVector.Y);
                           })
                .ForMember(dest => dest.DirectionVectorZ,
                           opt =>
                           {
                               opt.MapFrom(src => src.DirectionVector.Z);
                           })
                .ForMember(dest => dest.DirectionVectorX2,
                           opt =>
                           {
                               // DirectionVector2 is unpacked the same way into the members ending
                               // in 2.
                               opt.MapFrom(src => src.DirectionVector2.X);
                           })
                .ForMember(dest => dest.DirectionVectorY2,
                           opt =>
                           {
                               opt.MapFrom(src => src.DirectionVector2.Y);
                           })
                .ForMember(dest => dest.DirectionVectorZ2,
                           opt =>
                           {
                               opt.MapFrom(src => src.DirectionVector2.Z);
                           })
                .ForMember(dest => dest.Validity,
                           opt =>
                           {
                               // Validity, ValidityFrom and ValidityTo are marked ignored, so
                               // AutoMapper's configuration check does not report them as
                               // unmapped, and they keep the destination's existing or default
                               // values.
                               opt.Ignore();
                           })
                .ForMember(dest => dest.ValidityFrom,
                           opt =>
                           {
                               opt.Ignore();
                           })
                .ForMember(dest => dest.ValidityTo,
                           opt =>
                           {
                               opt.Ignore();
                           })
                .ForMember(dest => dest.Value1,
                           opt =>
                           {
                               // This undoes the Value1-to-Value rename. No Direction check is
                               // made in this direction, so Value is copied as it stands.
                               opt.MapFrom(src => src.Value);
                           });
        }
    }
}
