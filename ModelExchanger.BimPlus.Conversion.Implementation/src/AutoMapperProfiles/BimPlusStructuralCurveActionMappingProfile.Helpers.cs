/*
 * Converts structural curve actions (line loads) between the platform's storage model and the
 * analysis model. It does this with AutoMapper helpers. ConstructBase reads the platform's
 * force-action kind and dispatches to the mapper for the matching closed StructuralCurveAction
 * type. The Configurations methods set, for each reference kind, the one destination property that
 * receives the referenced object, which is resolved through GetReferenceObject. MapTo and
 * ConvertMember copy same-named members by reflection, converting quantities to and from plain
 * numbers. The two MapDirectionVector overloads write and read the direction-vector text "(x;y;z)"
 * in kilonewtons per metre.
 */
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;
using ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.Base;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using System;
using System.Linq;
using GarveNor.Extensions;
using ModelExchanger.BimPlus.DataAccess.Models.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Loads;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    public sealed partial class BimPlusStructuralCurveActionMappingProfile : BimPlusStructuralCurveLoadBaseMappingProfile<ActionDirection, UnitsNet.ForcePerLength>
    {
        #region Methods

        /// <summary>
        /// Builds the model-side action by re-entering the mapper with the closed generic type.
        /// This relies on a map being configured from BimPlusStructuralCurveAction to each of these
        /// types.
        /// </summary>
        private StructuralCurveActionAbstract<ActionDirection, UnitsNet.ForcePerLength> ConstructBase(BimPlusStructuralCurveAction source,
            ResolutionContext context)
        {
            switch (source.ForceAction)
            {
                case BimPlusCurveForceAction.OnBeam:
                    return context.Mapper.Map<StructuralCurveAction<CurveStructuralReferenceOnBeam>>(source);

                case BimPlusCurveForceAction.OnEdge:
                // Internal edges have no reference type of their own, so they map to the same edge
                // reference as ordinary edges.
                case BimPlusCurveForceAction.OnInternalEdge:
                    return context.Mapper.Map<StructuralCurveAction<CurveStructuralReferenceOnEdge>>(source);

                case BimPlusCurveForceAction.OnRib:
                    return context.Mapper.Map<StructuralCurveAction<CurveStructuralReferenceOnRib>>(source);

                case BimPlusCurveForceAction.OnSubregionEdge:
                    return context.Mapper.Map<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>>(source);

                case BimPlusCurveForceAction.OnOpeningEdge:
                    return context.Mapper.Map<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>>(source);

                default:
                    // Any force-action value without a case here, such as a newly added enum
                    // member, stops the mapping instead of producing an action with no reference.
                    throw new ArgumentOutOfRangeException();
            }

        }

        /// <summary>
        /// Its parameters match AutoMapper's MapFrom resolver (source, destination, destination
        /// member, context), so it can be passed as a method group. Only the source's
        /// StructuralReference and the context are used.
        /// </summary>
        private TReferenceObject GetReferenceObject<TCurveStructuralReference, TReferenceObject>(
            StructuralCurveAction<TCurveStructuralReference> source,
            BimPlusStructuralCurveAction destination,
            TReferenceObject member,
            ResolutionContext context)
            where TCurveStructuralReference : class, ICurveStructuralReference
            where TReferenceObject : IBimPlusObject
            => GetReferenceObject<TReferenceObject>(source.StructuralReference, context);

        /// <summary>
        /// A vector of 1 selects the first component set, and any other value selects the second.
        /// The result is null unless all three components exist and the direction is Vector. With
        /// the format up to six decimals are kept and trailing zeros dropped. For example, X=1.5,
        /// Y=0 and Z=-2 kN/m give "(1.5;0;-2)", which the string overload below reads back.
        /// </summary>
        public static string MapDirectionVector(IHasTwoLoadDirectionVectors<UnitsNet.ForcePerLength> source, int vector)
        {
            const string format = "0.######", MapDirectionVectors = null;

            var x = vector == 1 ? source.DirectionVectorX : source.DirectionVectorX2;
            var y = vector == 1 ? source.DirectionVectorY : source.DirectionVectorY2;
            var z = vector == 1 ? source.DirectionVectorZ : source.DirectionVectorZ2;

            return !x.HasValue || !y.HasValue || !z.HasValue
                   || source.Direction != ActionDirection.Vector ? MapDirectionVectors :
                       $"({x?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(format)};" +
                       $"{y?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(format)};" +
                       $"{z?.KilonewtonsPerMeter.ToFormattedInvariantCultureString(format)})";
        }

        /// <summary>
        /// Here the index is zero-based (0 = x, 1 = y, 2 = z), unlike the 1/2 vector selector
        /// above. Null or blank text yields null.
        /// </summary>
        public static UnitsNet.ForcePerLength? MapDirectionVector(string source, int index)
        {
            if (string.IsNullOrWhiteSpace(source))
            {
                return null;
            }
            // For "(1.5;0;-2)" the outer parentheses are trimmed and splitting on ';' gives three
            // parsed values, so index 2 yields -2 kN/m. An index beyond the parts present throws.
            var directions = source.Trim('(', ')').Split(';').Select(x=>x.ParseDoubleAsInvariant()).ToArray();
            // A component that fails to parse becomes null rather than zero.
            return directions[index] == null ? (UnitsNet.ForcePerLength?)null : UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(directions[index].Value);
        }

        /// <summary>
        /// Maps the destination member from the source member of the same name, converting between
        /// the platform's plain numbers and the model's quantities: forces per length in
        /// kilonewtons per metre, eccentricities in millimetres. DirectionVector1 and
        /// DirectionVector2 are written from the model's direction components.
        /// </summary>
        private void MapTo<TSource, TDestination, TMember>(IMemberConfigurationExpression<TSource, TDestination, TMember> opt)
        {
            // The name is captured once here, so the lambda looks up the same-named source
            // property each time it runs.
            var memberName = opt.DestinationMember.Name;
            opt.MapFrom((source, destination, member, context) => (TMember)ConvertMember(source, memberName));
        }

        private static object ConvertMember(object source, string memberName)
        {
            // Only applies when the source is the analysis model; a name ending in "1" picks the
            // first vector set and every other name picks the second.
            if (source is IHasTwoLoadDirectionVectors<UnitsNet.ForcePerLength> vectors && memberName.StartsWith("DirectionVector"))
            {
                return MapDirectionVector(vectors, memberName.EndsWith("1") ? 1 : 2);
            }

            // A missing source property and a null value both fall to the default case and yield
            // null.
            switch (source.GetType().GetProperty(memberName)?.GetValue(source))
            {
                case UnitsNet.ForcePerLength force:
                    return force.KilonewtonsPerMeter;
                case UnitsNet.Length length:
                    return length.Millimeters;
                // Plain numbers go the other way: a member whose name starts with "Eccentricity"
                // becomes a length in millimetres, and every other number becomes a force per
                // length. The order of these two cases matters, because the unguarded double case
                // would otherwise catch eccentricities.
                case double number when memberName.StartsWith("Eccentricity"):
                    return UnitsNet.Length.FromMillimeters(number);
                case double number:
                    return UnitsNet.ForcePerLength.FromKilonewtonsPerMeter(number);
                default:
                    return null;
            }
        }

        #region Overrides of BaseLoadMappingProfile<ActionDirection,BimPlusCurveForceAction>
        #region Overrides of BimPlusStructuralCurveLoadBaseMappingProfile<ActionDirection,ForcePerLength>
        /// <summary>
        /// Each Configurations method below wires exactly one reference property of the platform
        /// action for one reference kind. The others leave their properties to whichever
        /// configurations are applied to that map.
        /// </summary>
        private void ConfigurationsOnBeam(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnBeam>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.ReferenceMember,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralCurveMember>(
                    GetReferenceObject<CurveStructuralReferenceOnBeam, BimPlusStructuralCurveMember>));
        }

        /// <summary>
        /// Edge references have three possible targets: a plain 2D member, a varying 2D member, or
        /// an internal edge. Each has its own configuration method.
        /// </summary>
        private void ConfigurationsOnEdge(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.Member2D,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralSurfaceMember>(
                    GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralSurfaceMember>));
        }

        private void ConfigurationsOnEdgeVarying(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.Member2DVarying,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralSurfaceMemberVarying>(
                    GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralSurfaceMemberVarying>));
        }

        private void ConfigurationsOnEdgeMember(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnEdge>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.InternalEdge,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralCurveEdge>(
                    GetReferenceObject<CurveStructuralReferenceOnEdge, BimPlusStructuralCurveEdge>));
        }

        private void ConfigurationsOnRibBeam(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnRib>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.ReferenceMemberRib,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralCurveMemberRib>(
                    GetReferenceObject<CurveStructuralReferenceOnRib, BimPlusStructuralCurveMemberRib>));
        }

        private void ConfigurationsOnSubregionEdge(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnSubregionEdge>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.Member2DRegion,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralSurfaceMemberRegion>(
                    GetReferenceObject<CurveStructuralReferenceOnSubregionEdge, BimPlusStructuralSurfaceMemberRegion>));
        }

        /// <summary>
        /// Opening edges resolve to the opening object stored in Member2DOpening, not to the
        /// surrounding 2D member.
        /// </summary>
        private void ConfigurationsOnOpeningEdge(IMappingExpression<StructuralCurveAction<CurveStructuralReferenceOnOpeningEdge>, BimPlusStructuralCurveAction> expression)
        {
            expression.ForMember(x => x.Member2DOpening,
                memberOptions => memberOptions.MapFrom<BimPlusStructuralSurfaceMemberOpening>(
                    GetReferenceObject<CurveStructuralReferenceOnOpeningEdge, BimPlusStructuralSurfaceMemberOpening>));
        }
        #endregion
        #endregion
        #endregion
    }
}
