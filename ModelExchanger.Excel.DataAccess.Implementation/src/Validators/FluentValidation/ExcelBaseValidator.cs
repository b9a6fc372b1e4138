/*
 * Forms a common base for FluentValidation validators of Excel module objects. Subclasses declare
 * their own rules and build reusable rule validators through the protected factory methods, which
 * hand over the shared enum mapper and, where needed, one of the optional services taken by the
 * constructor. Every constructor argument defaults to null and is stored unchanged, so anything a
 * factory passes on may be null unless the subclass supplied it. For types that implement
 * IExcelObject, the constructor also adds two rules: one requiring a name and one giving an empty
 * Id a fresh Guid, so validating such an object can change it.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using GarveNor;
using GarveNor.FluentValidation.Validators;
using GarveNor.Mappers;
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation
{
    public abstract class ExcelBaseValidator<TExcelObject> : AbstractValidator<TExcelObject> where TExcelObject : class, IExcelModuleObject
    {
        /// <summary>
        /// Shared with subclasses and passed to most factories below; it stays null when no mapper
        /// was given to the constructor.
        /// </summary>
        protected readonly IEnumMapper EnumMapper;
        private readonly IEdgeShapesValidatorService edgeShapesValidatorService;
        private readonly IMemberThicknessValidatorService memberThicknessValidator;
        /// <summary>
        /// Optional; when it and the group service below are null, IgnoredObjectsValidator and
        /// IgnoredGroupsValidator each build a default service from EnumMapper instead.
        /// </summary>
        private readonly IStringEnumCollectionValidatorService<IgnoredObject> updateNotDeletedElementsTypeValidationService;
        private readonly IStringEnumCollectionValidatorService<IgnoredGroups> updateNotDeletedElementsTypesGroupValidatorService;

        protected ExcelBaseValidator(IEnumMapper enumMapper = null, IEdgeShapesValidatorService edgeShapesValidatorService = null, IMemberThicknessValidatorService memberThicknessValidator = null, IStringEnumCollectionValidatorService<IgnoredObject> updateNotDeletedElementsTypeValidationService = null, IStringEnumCollectionValidatorService<IgnoredGroups> updateNotDeletedElementsTypesGroupValidatorService = null)
        {
            EnumMapper = enumMapper;
            this.edgeShapesValidatorService = edgeShapesValidatorService;
            this.memberThicknessValidator = memberThicknessValidator;
            this.updateNotDeletedElementsTypeValidationService = updateNotDeletedElementsTypeValidationService;
            this.updateNotDeletedElementsTypesGroupValidatorService = updateNotDeletedElementsTypesGroupValidatorService;

            // Decided once at construction from the generic type, not from each validated
            // instance; module object types that don't implement IExcelObject get neither of these
            // base rules.
            if (typeof(IExcelObject).IsAssignableFrom(typeof(TExcelObject)))
            {
                RuleFor(item => ((IExcelObject)item).Name)
                    .NotEmpty();

                // The double cast requires the instance to derive from ExcelObjectBase as well as
                // implement IExcelObject; for any other IExcelObject the cast throws when the rule
                // runs, not when the validator is built.
                RuleFor(item => (ExcelObjectBase)(IExcelObject)item)
                    .Custom((item, context) =>
                    {
                        if (item.Id == Guid.Empty)
                        {
                            // The identity is assigned in place: an object read with an empty Id
                            // leaves validation with a random non-empty Guid, while an existing Id
                            // is left untouched.
                            item.Id = Guid.NewGuid();
                        }
                    });
            }
        }

        protected EnumIsDefinedWidthDefaultValidator<TExcelObject, TEnum> CreateEnumIsDefinedWithDefaultValidator<TEnum>(Action<TExcelObject> setterAction) where TEnum : struct, IConvertible
        {
            return new EnumIsDefinedWidthDefaultValidator<TExcelObject, TEnum>(EnumMapper, setterAction);
        }

        protected EnumIsDefinedValidator<TEnum> CreateEnumIsDefinedValidator<TEnum>() where TEnum : struct, IConvertible
        {
            return new EnumIsDefinedValidator<TEnum>(EnumMapper);
        }

        /// <summary>
        /// The condition property is given twice, as a function reading its string value and as its
        /// name; negatedCondition and resetAction keep false and null unless the caller sets them.
        /// </summary>
        protected RequiredWhenValidator<TExcelObject, TEnum> CreateRequiredWhenValidator<TEnum>(Func<TExcelObject, string> conditionPropertyExpression, string conditionPropertyName, TEnum conditionValue, bool negatedCondition = false, Action<TExcelObject> resetAction = null) where TEnum : struct, Enum
        {
            return new RequiredWhenValidator<TExcelObject, TEnum>(EnumMapper, conditionPropertyExpression, conditionPropertyName, conditionValue, negatedCondition, resetAction);
        }

        /// <summary>
        /// Same shape as CreateRequiredWhenValidator, but with two independent condition triples,
        /// each using its own enum type; it has no negation or reset options.
        /// </summary>
        protected RequiredWhenDoubleValidator<TExcelObject, TEnum, TEnum2> CreateRequiredWhenDoubleValidator<TEnum, TEnum2>(Func<TExcelObject, string>   conditionPropertyExpression, string conditionPropertyName, TEnum conditionValue, 
            Func<TExcelObject, string>  conditionPropertyExpression2, string conditionPropertyName2, TEnum2 conditionValue2)
            where TEnum : struct, Enum
            where TEnum2 : struct, Enum
            {
                return new RequiredWhenDoubleValidator<TExcelObject, TEnum, TEnum2>(EnumMapper, conditionPropertyExpression, conditionPropertyName, conditionValue,conditionPropertyExpression2,conditionPropertyName2,conditionValue2);
            }

        /// <summary>
        /// The only factory here besides the colour, edge-shape and thickness ones that takes no
        /// mapper; applyAlways stays false unless the caller sets it.
        /// </summary>
        protected DefaultValidator<TExcelObject> CreateDefaultValidator(Action<TExcelObject> setterAction, bool applyAlways = false)
        {
            return new DefaultValidator<TExcelObject>(setterAction, applyAlways);
        }

        protected DefaultWhenValidator<TExcelObject, TEnum> CreateDefaultWhenValidator<TEnum>(Action<TExcelObject> setterAction, Func<TExcelObject, string> conditionPropertyFunc, TEnum conditionValue, bool alwaysApply = false) where TEnum : struct, Enum
        {
            return new DefaultWhenValidator<TExcelObject, TEnum>(EnumMapper, setterAction, conditionPropertyFunc, conditionValue, alwaysApply);
        }

        protected MultipleEnumIsDefinedValidator<TEnum> CreateMultipleEnumIsDefinedValidator<TEnum>() where TEnum : struct, Enum
        {
            // The ';' character is fixed here, so every subclass gets the same one and cannot pick
            // another.
            return new MultipleEnumIsDefinedValidator<TEnum>(EnumMapper, ';');
        }

        protected ColorFormatValidator CreateColorFormatValidator()
        {
            return new ColorFormatValidator();
        }

        protected EdgeShapesValidator CreateEdgeShapesValidator()
        {
            // Passes the injected service as it is, so it is null when none was supplied; unlike
            // the ignored-item validators there is no fallback.
            return new EdgeShapesValidator(edgeShapesValidatorService);
        }

        protected MemberThicknessValidator CreateMemberThicknessValidator()
        {
            // Same as CreateEdgeShapesValidator: the possibly null thickness service is passed
            // without a fallback.
            return new MemberThicknessValidator(memberThicknessValidator);
        }

        protected StringEnumCollectionValidator<IgnoredObject> IgnoredObjectsValidator()
        {
            // When nothing was injected a new default service is built on every call, so two calls
            // yield validators over separate service instances.
            var service = updateNotDeletedElementsTypeValidationService ?? new StringEnumCollectionValidatorService<IgnoredObject>(EnumMapper);
            // The fixed string is handed to the validator together with the service; the group
            // variant below passes a different one.
            return new StringEnumCollectionValidator<IgnoredObject>(service, "UpdateNotDeletedElementsTypeValidator");
        }

        protected StringEnumCollectionValidator<IgnoredGroups> IgnoredGroupsValidator()
        {
            var service = updateNotDeletedElementsTypesGroupValidatorService ?? new StringEnumCollectionValidatorService<IgnoredGroups>(EnumMapper);
            return new StringEnumCollectionValidator<IgnoredGroups>(service, "UpdateNotDeletedElementsTypeGroupValidator");
        }

        protected RangeWhenValidator<TExcelObject, TEnum> CreateRangeWhenValidator<TEnum>(double minimum, double maximum, Func<TExcelObject, string> conditionFieldFunc, string conditionFieldName, TEnum conditionValue) where TEnum : struct, Enum
        {
            return new RangeWhenValidator<TExcelObject, TEnum>(EnumMapper, minimum, maximum, conditionFieldFunc, conditionFieldName, conditionValue);
        }

        protected EnumValueAllowedNotWhenValidator<TExcelObject, TEnum, TConditionEnum> CreateEnumValueAllowedNotWhenValidator<TEnum, TConditionEnum>(TEnum sourceValue, Func<TExcelObject, string> conditionFieldFunc, string conditionFieldName, TConditionEnum conditionFieldValue, bool negateCondition = false)
            where TEnum : struct, Enum
            where TConditionEnum : struct, Enum
        {
            return new EnumValueAllowedNotWhenValidator<TExcelObject, TEnum, TConditionEnum>(EnumMapper, sourceValue, conditionFieldFunc, conditionFieldName, conditionFieldValue, negateCondition);
        }

        protected CannotHaveValueWhenValidator<TExcelObject> CreateCannotHaveValueWhenValidator(Func<TExcelObject, bool> condition, string reason = null)
        {
            return new CannotHaveValueWhenValidator<TExcelObject>(EnumMapper, condition, reason);
        }

        /// <summary>
        /// The two overloads differ only in whether the condition also receives the mapper; reason
        /// stays null unless given.
        /// </summary>
        protected CannotHaveValueWhenValidator<TExcelObject> CreateCannotHaveValueWhenValidator(Func<TExcelObject, IEnumMapper, bool> condition, string reason = null)
        {
            return new CannotHaveValueWhenValidator<TExcelObject>(EnumMapper, condition, reason);
        }

        protected RequiredWhenGenericValidator<TExcelObject> CreateRequiredWhenValidator(Func<TExcelObject, IEnumMapper, bool> condition)
        {
            return new RequiredWhenGenericValidator<TExcelObject>(EnumMapper, condition);
        }

        protected RequiredWhenGenericValidator<TExcelObject> CreateRequiredWhenValidator(Func<TExcelObject, bool> condition)
        {
            return new RequiredWhenGenericValidator<TExcelObject>(EnumMapper, condition);
        }

        /// <summary>
        /// Both overloads pass EnumMapper to the validator, even when the condition itself doesn't
        /// take it.
        /// </summary>
        protected WhenConditionPerformActionValidator<TExcelObject> WhenConditionPerformAction(Func<TExcelObject, IEnumMapper, bool> condition, Action<TExcelObject> action)
        {
            return new WhenConditionPerformActionValidator<TExcelObject>(EnumMapper, condition, action);
        }

        protected WhenConditionPerformActionValidator<TExcelObject> WhenConditionPerformAction(Func<TExcelObject, bool> condition, Action<TExcelObject> action)
        {
            return new WhenConditionPerformActionValidator<TExcelObject>(EnumMapper, condition, action);
        }

        /// <summary>
        /// Casting through object lets the compiler accept a conversion between two unrelated type
        /// parameters; if the instance isn't a TExcelItemType, the cast throws InvalidCastException
        /// at run time.
        /// </summary>
        protected TExcelItemType GetInstanceToValidate<TExcelItemType>(global::FluentValidation.ValidationContext<TExcelObject> context) where TExcelItemType : IExcelModuleObject
        {
            return (TExcelItemType)(object)context.InstanceToValidate;
        }

        protected EnumAllowedValuesValidator<TEnum> CreateEnumAllowedValuesValidator<TEnum>(TEnum[] allowedValues) where TEnum : Enum
        {
            return new EnumAllowedValuesValidator<TEnum>(EnumMapper, allowedValues);
        }

        /// <summary>
        /// Unlike CreateEnumAllowedValuesValidator, the allowed values only apply under a condition
        /// that receives the object alone.
        /// </summary>
        protected EnumAllowedValuesWhenValidator<TExcelObject, TEnum> CreateEnumAllowedValuesWhenValidator<TEnum>(TEnum[] allowedValues, Func<TExcelObject, bool> condition) where TEnum : Enum
        {
            return new EnumAllowedValuesWhenValidator<TExcelObject, TEnum>(EnumMapper, allowedValues, condition);
        }
    }
}
