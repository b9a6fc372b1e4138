/*
 * Converts rigid links between the analysis data model and the BimPlus storage model in both
 * directions, as an AutoMapper profile. Toward BimPlus, each of the six degrees of freedom has its
 * optional stiffness and resistance turned into a nullable double in fixed mega-units. The
 * connected nodes are mapped one by one and also joined into a semicolon-separated string of
 * names. Coming back, the doubles are rebuilt into UnitsNet quantities in the same units and
 * combined with each axis type into a Constraint. Nodes are then looked up by name from that
 * string, and two static helpers handle the null cases for every axis.
 */
using System;
using System.Linq;
using AutoMapper;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.StructuralElements;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles
{
    /// <summary>
    /// All maps are set up once in the constructor; the helpers are static and share no state, so
    /// the profile holds nothing between mappings.
    /// </summary>
    public class BimPlusRelConnectsRigidLinkMappingProfile : Profile
    {
        public BimPlusRelConnectsRigidLinkMappingProfile()
        {
            // Translational stiffness is written in MN/m, rotational stiffness in MN·m/rad, and
            // resistances in MN and MN·m, so a stiffness of 5000 kN/m is stored as 5.0. Node names
            // are joined with ";", so nodes named A and B give "A;B". The Nodes array is filled by
            // mapping each node through the mapper of the current resolution context, which keeps
            // the node order.
            CreateMap<RelConnectsRigidLink, BimPlusRelConnectsRigidLink>()
                .ForMember(
                    destination => destination.NodesDescription,
                    options => options.MapFrom(source => string.Join(";", source.Nodes.Select(node => node.Name))))
                .ForMember(
                    destination => destination.TranslationXStiffness,
                    opt => opt.MapFrom(source => ToBimPlus(source.TranslationX.Stiffness, value =>value.MeganewtonsPerMeter)))
                .ForMember(
                    destination => destination.TranslationYStiffness,
                    opt => opt.MapFrom(source => ToBimPlus(source.TranslationY.Stiffness, value =>value.MeganewtonsPerMeter)))
                .ForMember(
                    destination => destination.TranslationZStiffness,
                    opt => opt.MapFrom(source => ToBimPlus(source.TranslationZ.Stiffness, value =>value.MeganewtonsPerMeter)))
                .ForMember(
                    destination => destination.RotationXStiffness,
                    opt => opt.MapFrom(source => ToBimPlus(source.RotationX.Stiffness, value =>value.MeganewtonMetersPerRadian)))
                .ForMember(
                    destination => destination.RotationYStiffness,
                    opt => opt.MapFrom(source => ToBimPlus(source.RotationY.Stiffness, value =>value.MeganewtonMetersPerRadian)))
                .ForMember(
                    destination => destination.RotationZStiffness,
                    opt => opt.MapFrom(source => ToBimPlus(source.RotationZ.Stiffness, value =>value.MeganewtonMetersPerRadian)))
                .ForMember(
                    destination => destination.TranslationXResistance,
                    options => options.MapFrom(source => ToBimPlus(source.TranslationX.Resistance, value => value.Meganewtons)))
                .ForMember(
                    destination => destination.TranslationYResistance,
                    options => options.MapFrom(source => ToBimPlus(source.TranslationY.Resistance, value => value.Meganewtons)))
                .ForMember(
                    destination => destination.TranslationZResistance,
                    options => options.MapFrom(source => ToBimPlus(source.TranslationZ.Resistance, value => value.Meganewtons)))
                .ForMember(
                    destination => destination.RotationXResistance,
                    options => options.MapFrom(source => ToBimPlus(source.RotationX.Resistance, value => value.MeganewtonMeters)))
                .ForMember(
                    destination => destination.RotationYResistance,
                    options => options.MapFrom(source => ToBimPlus(source.RotationY.Resistance, value => value.MeganewtonMeters)))
                .ForMember(
                    destination => destination.RotationZResistance,
                    options => options.MapFrom(source => ToBimPlus(source.RotationZ.Resistance, value => value.MeganewtonMeters)))
                .ForMember(
                    destination => destination.Nodes,
                    options => options.MapFrom<BimPlusStructuralPointConnection[]>((source, destination, member, context) => source.Nodes.Select(node => context.Mapper.Map<BimPlusStructuralPointConnection>(node)).ToArray()));
            
            // This map must read values in the same units the forward map wrote them, so a stored
            // 5.0 becomes 5 MN/m again. Nodes are recovered by splitting NodesDescription on ";"
            // and resolving each name with context.GetReferenceObject, so "A;B" gives two lookups
            // in that order. An empty string splits into a single empty name.
            CreateMap<BimPlusRelConnectsRigidLink, RelConnectsRigidLink>()
                .ForMember(
                destination => destination.TranslationX,
                opt => opt.MapFrom(source => ToAdm(source.TranslationXType, source.TranslationXStiffness, value => UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(value), source.TranslationXResistance, value => UnitsNet.Force.FromMeganewtons(value))))
                .ForMember(
                destination => destination.TranslationY,
                opt => opt.MapFrom(source => ToAdm(source.TranslationYType, source.TranslationYStiffness, value => UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(value), source.TranslationYResistance, value => UnitsNet.Force.FromMeganewtons(value))))
                .ForMember(
                destination => destination.TranslationZ,
                opt => opt.MapFrom(source => ToAdm(source.TranslationZType, source.TranslationZStiffness, value => UnitsNet.ForcePerLength.FromMeganewtonsPerMeter(value), source.TranslationZResistance, value => UnitsNet.Force.FromMeganewtons(value))))
                .ForMember(
                destination => destination.RotationX,
                opt => opt.MapFrom(source => ToAdm(source.RotationXType, source.RotationXStiffness, value => UnitsNet.RotationalStiffness.FromMeganewtonMetersPerRadian(value), source.RotationXResistance, value => UnitsNet.Torque.FromMeganewtonMeters(value))))
                .ForMember(
                destination => destination.RotationY,
                opt => opt.MapFrom(source => ToAdm(source.RotationYType, source.RotationYStiffness, value => UnitsNet.RotationalStiffness.FromMeganewtonMetersPerRadian(value), source.RotationYResistance, value => UnitsNet.Torque.FromMeganewtonMeters(value))))
                .ForMember(
                destination => destination.RotationZ,
                opt => opt.MapFrom(source => ToAdm(source.RotationZType, source.RotationZStiffness, value => UnitsNet.RotationalStiffness.FromMeganewtonMetersPerRadian(value), source.RotationZResistance, value => UnitsNet.Torque.FromMeganewtonMeters(value))))
                .ForMember(
                destination => destination.Nodes,
                opt => opt.MapFrom<StructuralPointConnection[]>((source, destination, member, context) => source.NodesDescription.Split(';').Select(name => context.GetReferenceObject<StructuralPointConnection>(name)).ToArray()));
        }

        /// <summary>
        /// Returns null when the quantity is absent and otherwise the number taken by getFunc, so
        /// an unset stiffness or resistance stays unset instead of becoming zero. The struct and
        /// IQuantity constraint lets one helper serve force, force per length, torque and
        /// rotational stiffness alike.
        /// </summary>
        private static double? ToBimPlus<TValue>(TValue? value, Func<TValue, double> getFunc) where TValue : struct, UnitsNet.IQuantity
        {
            if (value.HasValue)
            {
                return getFunc(value.Value);
            }

            return null;
        }

        /// <summary>
        /// Builds the constraint for one axis. Stiffness and resistance are converted
        /// independently, so either can be null while the other has a value, and the constraint
        /// type is passed through unchanged.
        /// </summary>
        private static Constraint<TStiffness?, TResistance?> ToAdm<TStiffness, TResistance>(ModelExchanger.AnalysisDataModel.Enums.ConstraintType type, double? stiffness, Func<double, TStiffness> toStiffness, double? resistance, Func<double, TResistance> toResistance)
            where TStiffness : struct, UnitsNet.IQuantity
            where TResistance : struct, UnitsNet.IQuantity
        {
            // The cast to the nullable type gives both branches of the conditional a common type,
            // so a missing value yields null rather than a default quantity.
            var admStiffness = stiffness.HasValue ? toStiffness(stiffness.Value) : (TStiffness?) null;
            var admResistence = resistance.HasValue ? toResistance(resistance.Value) : (TResistance?) null;

            // The constraint is always created, even when both values are null, so every axis on
            // the analysis side gets an object carrying at least its type.
            return new Constraint<TStiffness?, TResistance?>(type, admStiffness, admResistence);
        }
    }
}
