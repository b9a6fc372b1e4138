/*
 * Converts structural point actions (point loads) between the flat BimPlus action model and the
 * analysis data model, in both directions, through one AutoMapper profile. BimPlus-to-base
 * conversion is handed to a custom type converter, while the two concrete maps handle actions
 * placed on a beam and on a node; their reverse maps copy the nested structural reference back
 * into flat BimPlus fields. Load cases, members and nodes are looked up by name with
 * context.GetReferenceObject, so the objects they point to must already be registered in the
 * mapping context. The direction vector is stored on the BimPlus side as a "(x;y;z)" kilonewton
 * string and on the analysis side as three nullable Force values, and the two static
 * MapDirectionVector overloads convert between them.
 */
using System.Linq;
using AutoMapper;
using GarveNor;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Points;
using ModelExchanger.BimPlus.Conversion.Implementation.TypeConverters;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;
using ModelExchanger.BimPlus.DataAccess.Models.Loads.Base;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// All maps are registered in the constructor, so this profile only needs to be added to the
    /// AutoMapper configuration.
    /// </summary>
    public class BimPlusStructuralPointActionMappingProfile : Profile
    {
        /// <summary>
        /// The direction vector format
        /// </summary>
        private const string directionVectorFormat = "0.######";

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusStructuralPointActionMappingProfile"/> class.
        /// </summary>
        public BimPlusStructuralPointActionMappingProfile()
        {
            // BimPlus-to-base conversion does no member mapping here;
            // StructuralPointActionTypeConverter builds the result.
            CreateMap<BimPlusStructuralPointAction, ModelExchanger.AnalysisDataModel.Loads.StructuralPointLoadBase<UnitsNet.Force, ActionDirection>>()
            .ConvertUsing<StructuralPointActionTypeConverter>();
            // The Include calls make AutoMapper use the beam or node map below when the runtime
            // source is one of those derived actions, and source-list validation requires every
            // source member to be consumed.
            CreateMap<ModelExchanger.AnalysisDataModel.Loads.StructuralPointLoadBase<UnitsNet.Force, ActionDirection>, BimPlusStructuralPointAction>()
                .ValidateMemberList(MemberList.Source)
                .Include<StructuralPointAction<PointStructuralReferenceOnBeam>, BimPlusStructuralPointAction>()
                .Include<StructuralPointAction<PointStructuralReferenceOnPoint>, BimPlusStructuralPointAction>();

            // Combined with the Include on the reverse reference map, this copies beam-reference
            // members directly onto the flat BimPlus action.
            CreateMap<PointStructuralReferenceOnBeam, BimPlusStructuralPointAction>()
             .ValidateMemberList(MemberList.Source);

            CreateMap<BimPlusStructuralPointAction, StructuralPointAction<PointStructuralReferenceOnBeam>>()
                .ForMember(m => m.StructuralReference, opt =>
                {
                    // The BimPlus action itself implements the beam-reference interface, so the
                    // whole source is handed to the interface-to-PointStructuralReferenceOnBeam
                    // map defined at the end of the constructor.
                    opt.MapFrom<DataAccess.Models.Interfaces.IBimPlusPointStructuralReferenceOnBeam>(m => m);
                })
                .ForMember(m => m.LoadCase, opt =>
            {
                // The load case is found by name, so the matching StructuralLoadCase must have
                // been converted and registered before actions are mapped.
                opt.MapFrom((source, d, m, context) => context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName));
            })
                .ForMember(m => m.Type, opt =>
                {
                    // A non-blank TypeOther takes priority: TypeOther "Custom" builds the flexible
                    // enum from that text, while null, empty or whitespace-only TypeOther falls
                    // back to the enum in Type.
                    opt.MapFrom((source, d, i, ctx) => !string.IsNullOrWhiteSpace(source.TypeOther)
                        ? new FlexibleEnum<ActionLoadType>(source.TypeOther)
                        : new FlexibleEnum<ActionLoadType>(source.Type));
                })
                .ForMember(x => x.DirectionVectorX, opt =>
                {
                    // Index 0 picks the first string component, so "(1.5;0;-2)" gives X = 1.5 kN;
                    // Y and Z below use indices 1 and 2.
                    opt.MapFrom(src => MapDirectionVector(src.DirectionVector, 0));
                })
                .ForMember(x => x.DirectionVectorY, opt =>
                {
                    opt.MapFrom(src => MapDirectionVector(src.DirectionVector, 1));
                })
                .ForMember(x => x.DirectionVectorZ, opt =>
                {
                    opt.MapFrom(src => MapDirectionVector(src.DirectionVector, 2));
                })
               .ReverseMap()
               .ForMember(dest => dest.AbsoluteDeltaX, o =>
               {
                   // The reverse direction flattens the nested StructuralReference, so each beam
                   // position, delta, extent, origin and repeat value is read from it.
                   o.MapFrom(src => src.StructuralReference.AbsoluteDeltaX);
               })
                .ForMember(dest => dest.RelativeDeltaX, o =>
                {
                    o.MapFrom(src => src.StructuralReference.RelativeDeltaX);
                })
               .ForMember(dest => dest.AbsolutePositionX, o =>
                {
                    o.MapFrom(src => src.StructuralReference.AbsolutePositionX);
                })
                .ForMember(dest => dest.RelativePositionX, o =>
                {
                    o.MapFrom(src => src.StructuralReference.RelativePositionX);
                })
               .ForMember(dest => dest.Extent, o =>
               {
                   o.MapFrom(src => src.StructuralReference.Extent);
               })
               .ForMember(dest => dest.CoordinateDefinition, o =>
               {
                   o.MapFrom(src => src.StructuralReference.CoordinateDefinition);
               })
               .ForMember(dest => dest.Origin, o =>
               {
                   o.MapFrom(src => src.StructuralReference.Origin);
               })
               .ForMember(dest => dest.Repeat, o =>
               {
                   o.MapFrom(src => src.StructuralReference.Repeat);
               })
               .ForMember(x => x.LoadCase, opt =>
               {
                   // Looking the BimPlus load case up by name links the action to the already
                   // converted BimPlus object instead of producing a new copy.
                   opt.MapFrom((source, d, m, context) => context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name));
               })
                .ForMember(x => x.ReferenceMember, opt =>
               {
                   // The member is both resolved as an object and, on the next map, stored by
                   // name, which keeps the reference usable even where only the name is consumed.
                   opt.MapFrom((source, d, m, context) => context.GetReferenceObject<BimPlusStructuralCurveMember>(source.StructuralReference.ReferenceMember.Name));
               })
                .ForMember(dest => dest.ReferenceMemberName, o =>
                {
                    o.MapFrom(src => src.StructuralReference.ReferenceMember.Name);
                })
                .ForMember(x => x.Type, opt =>
               {
                   // Type splits back into the standard enum value and, in TypeOther below, the
                   // free-text value, mirroring the forward rule.
                   opt.MapFrom(t => t.Type.Value);
               })
               .ForMember(x => x.TypeOther, opt =>
               {
                   opt.MapFrom(x => x.Type.ValueOther);
               })
               .ForMember(dest => dest.DirectionVector, o =>
                {
                    // Returns null unless all three components are set and the direction is
                    // Vector.
                    o.MapFrom(src => MapDirectionVector(src));
                });

            CreateMap<PointStructuralReferenceOnPoint, BimPlusStructuralPointAction>()
             .ValidateMemberList(MemberList.Source);

            CreateMap<BimPlusStructuralPointAction, StructuralPointAction<PointStructuralReferenceOnPoint>>()
                .ForMember(m => m.StructuralReference, opt =>
                {
                    // The node is found by ReferenceNodeName and wrapped in a new on-point
                    // reference, so the referenced StructuralPointConnection must already be
                    // registered.
                    opt.MapFrom((source, destination, item, context) => new PointStructuralReferenceOnPoint(context.GetReferenceObject<StructuralPointConnection>(source.ReferenceNodeName)));
                })
                .ForMember(m => m.LoadCase, opt =>
             {
                 opt.MapFrom((source, d, m, context) => context.GetReferenceObject<StructuralLoadCase>(source.LoadCaseName));
             })
               .ForMember(m => m.Type, opt =>
                {
                    opt.MapFrom((source, d, i, ctx) => !string.IsNullOrWhiteSpace(source.TypeOther)
                        ? new FlexibleEnum<ActionLoadType>(source.TypeOther)
                        : new FlexibleEnum<ActionLoadType>(source.Type));
                })
                .ForMember(x => x.DirectionVectorX, opt =>
                {
                    opt.MapFrom(src => MapDirectionVector(src.DirectionVector, 0));
                })
                .ForMember(x => x.DirectionVectorY, opt =>
                {
                    opt.MapFrom(src => MapDirectionVector(src.DirectionVector, 1));
                })
                .ForMember(x => x.DirectionVectorZ, opt =>
                {
                    opt.MapFrom(src => MapDirectionVector(src.DirectionVector, 2));
                })
               .ReverseMap()
                .ForMember(x => x.ReferenceNode, opt =>
                {
                    // Both the resolved BimPlus node and its name are written, matching how the
                    // beam map handles its reference member.
                    opt.MapFrom((source, destination, item, context) => context.GetReferenceObject<BimPlusStructuralPointConnection>(source.StructuralReference.ReferenceNode.Name));
                })
                .ForMember(dest => dest.ReferenceNodeName, o =>
                {
                    o.MapFrom(source => source.StructuralReference.ReferenceNode.Name);
                })
               .ForMember(x => x.LoadCase, opt =>
               {
                   // The BimPlus load case is resolved by the analysis load case's name, as in the
                   // beam map.
                   opt.MapFrom((source, d, m, context) => context.GetReferenceObject<BimPlusStructuralLoadCase>(source.LoadCase.Name));
               })
                    .ForMember(x => x.Type, opt =>
                    {
                        opt.MapFrom(x => x.Type.Value);
                    })
               .ForMember(x => x.TypeOther, opt =>
               {
                   opt.MapFrom(x => x.Type.ValueOther);
               })
               .ForMember(dest => dest.DirectionVector, o =>
                {
                    o.MapFrom(src => MapDirectionVector(src));
                });
            // Position and delta values pass only for the matching coordinate definition, and the
            // reverse map reuses the Include so beam references can be written into a BimPlus
            // action.
            CreateMap<DataAccess.Models.Interfaces.IBimPlusPointStructuralReferenceOnBeam, PointStructuralReferenceOnBeam>()
            .ForMember(x => x.ReferenceMember, opt =>
            {
                opt.MapFrom((source, d, m, context) => context.GetReferenceObject<StructuralCurveMember>(source.ReferenceMemberName));
            })
            .ForMember(dest => dest.RelativePositionX, opt =>
            {
                opt.MapFrom(o => MapRelativePositionX(o));
            })
            .ForMember(dest => dest.AbsolutePositionX, opt =>
            {
                opt.MapFrom(o => MapAbsolutePositionX(o));
            })
             .ForMember(dest => dest.RelativeDeltaX, opt =>
            {
                opt.MapFrom(o => MapRelativeDeltaX(o));
            })
            .ForMember(dest => dest.AbsoluteDeltaX, opt =>
            {
                opt.MapFrom(o => MapAbsoluteDeltaX(o));
            })
            .ReverseMap()
            .Include<ModelExchanger.AnalysisDataModel.StructuralReferences.Points.PointStructuralReferenceOnBeam, BimPlusStructuralPointAction>();
        }

        /// <summary>
        /// Only a Relative definition keeps the relative position; with Absolute, a stored
        /// RelativePositionX of 0.5 becomes null, so the result never holds values from both
        /// definitions.
        /// </summary>
        private static double? MapRelativePositionX(DataAccess.Models.Interfaces.IBimPlusPointStructuralReferenceOnBeam o)
        {
            return o.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative
                ? o.RelativePositionX
                : (double?)null;
        }

        /// <summary>
        /// The mirror of the relative case: the absolute position passes only when the definition
        /// is Absolute.
        /// </summary>
        private static double? MapAbsolutePositionX(DataAccess.Models.Interfaces.IBimPlusPointStructuralReferenceOnBeam o)
        {
            return o.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute
                ? o.AbsolutePositionX
                : (double?)null;
        }

        /// <summary>
        /// The delta follows the same rule as the position, keeping the relative delta only for
        /// Relative.
        /// </summary>
        private static double? MapRelativeDeltaX(DataAccess.Models.Interfaces.IBimPlusPointStructuralReferenceOnBeam o)
        {
            return o.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Relative ? o.RelativeDeltaX : (double?)null;
        }

        /// <summary>
        /// The absolute delta is kept only for Absolute and is otherwise null.
        /// </summary>
        private static double? MapAbsoluteDeltaX(DataAccess.Models.Interfaces.IBimPlusPointStructuralReferenceOnBeam o)
        {
            return o.CoordinateDefinition == ModelExchanger.AnalysisDataModel.Enums.CoordinateDefinition.Absolute ? o.AbsoluteDeltaX : (double?)null;
        }

        /// <summary>
        /// Maps the direction vector.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns></returns>
        public static string MapDirectionVector(ModelExchanger.AnalysisDataModel.Interfaces.IHasLoadDirectionVector<UnitsNet.Force> source)
        {
            // A vector string is only meaningful for a Vector direction with all three components
            // present; any missing value yields null instead of a partial string.
            if (!source.DirectionVectorX.HasValue ||
                !source.DirectionVectorY.HasValue ||
                !source.DirectionVectorZ.HasValue ||
                source.Direction != ActionDirection.Vector)
            {
                return null;
            }

            // Components are written in kilonewtons, invariant culture, separated by semicolons; X
            // = 1 kN, Y = 0, Z = -2.5 kN gives "(1;0;-2.5)".
            return $"({source.DirectionVectorX?.Kilonewtons.ToFormattedInvariantCultureString(directionVectorFormat)};{source.DirectionVectorY?.Kilonewtons.ToFormattedInvariantCultureString(directionVectorFormat)};{source.DirectionVectorZ?.Kilonewtons.ToFormattedInvariantCultureString(directionVectorFormat)})";
        }

        /// <summary>
        /// Maps the direction vector.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="index">The index.</param>
        /// <returns></returns>
        public static UnitsNet.Force? MapDirectionVector(string source, int index)
        {
            // A null, empty or blank string means no vector, so every component maps to null.
            if (string.IsNullOrWhiteSpace(source))
            {
                return null;
            }

            // Outer parentheses are trimmed and the text is split on ';', with each part parsed in
            // invariant culture into a nullable double, so "(1.5;x;2)" gives 1.5, no value, 2.
            var doubleValues = source.Trim(new[] { '(', ')' }).Split(';').Select(x => x.ParseDoubleAsInvariant()).ToArray();
            // A short or partly unparseable string yields null for that component only; "(1;2)"
            // with index 2 returns null while indices 0 and 1 still succeed.
            if (index >= doubleValues.Length || !doubleValues[index].HasValue)
            {
                return null;
            }

            // Values are read as kilonewtons, matching the unit written by the string-building
            // overload.
            return UnitsNet.Force.FromKilonewtons(doubleValues[index].Value);
        }
    }
}
