/*
 * Adds a member option that builds a Constraint<TUnit> destination member from two source
 * accessors, one for the Excel constraint type and one for the stiffness.
 */
using AutoMapper;
using SAF.DataAccess.Models.Enums;
using SAF.DataAccess.Models.Interfaces;
using System;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;

namespace ModelExchanger.Excel.Conversion.Implementation.Extensions
{
	public static class ExcelAutoMapperExtensions
	{

		public static void MapConstraint<TSource, TDestination, TMember, TUnit>(this IMemberConfigurationExpression<TSource, TDestination, TMember> options, Func<TSource, ExcelConstraintType?> getConstraintTypeFunc,
			Func<TSource, TUnit> getStiffnessFunc)
			 where TMember : Constraint<TUnit>
			 where TDestination : IAnalysisObject
			 where TSource : IExcelModuleObject
		{
			options.MapFrom<Constraint<TUnit>>((src, dest, member, context) =>
			{
				// The nullable Excel constraint type is translated through the context's mapper,
				// so that mapper must be able to map it to ConstraintType. The stiffness is passed
				// through unchanged.
				var constraintType = context.Mapper.Map<ConstraintType>(getConstraintTypeFunc(src));
				var stiffness = getStiffnessFunc(src);

				return new Constraint<TUnit>(constraintType, stiffness);
			});
		}

	}
}
