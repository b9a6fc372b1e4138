using System;
using AutoMapper;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using UnitsNet;

namespace ModelExchanger.BimPlus.Conversion.Implementation.Extensions
{
    /// <summary>
    /// Member options that rebuild an analysis constraint from the platform's constraint type and
    /// plain stiffness number. As in the other constraint maps, stiffnesses are read in meganewton
    /// units: MN/m for translations and MN·m/rad for rotations; a missing stiffness stays null.
    /// </summary>
    public static class MemberConfigurationExpressionExtensions
    {
        public static void SetLinearStiffnessConstraint<TSource, TDestination>(
            this IMemberConfigurationExpression<TSource, TDestination, Constraint<ForcePerLength?>> options,
            Func<TSource, ConstraintType> type, Func<TSource, double?> stiffness)
        {
            options.MapFrom((source, destination) => new Constraint<ForcePerLength?>(type(source),
                stiffness(source).HasValue ? ForcePerLength.FromMeganewtonsPerMeter(stiffness(source).Value) : (ForcePerLength?)null));
        }

        public static void SetRotationalStiffnessConstraint<TSource, TDestination>(
            this IMemberConfigurationExpression<TSource, TDestination, Constraint<RotationalStiffness?>> options,
            Func<TSource, ConstraintType> type, Func<TSource, double?> stiffness)
        {
            options.MapFrom((source, destination) => new Constraint<RotationalStiffness?>(type(source),
                stiffness(source).HasValue ? RotationalStiffness.FromMeganewtonMetersPerRadian(stiffness(source).Value) : (RotationalStiffness?)null));
        }
    }
}
