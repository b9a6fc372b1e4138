namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation
{
    using System;
    using System.Linq.Expressions;

    using GarveNor;
    using GarveNor.CodeContracts;

    using FluentValidation;

    using ModelExchanger.AnalysisDataModel.Extensions;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;

    /// <summary>The analysis object validator.</summary>
    public abstract class AnalysisObjectValidator<T> : AbstractValidator<T>, IAnalysisObjectValidator
        where T : IAnalysisObject
    {
        private IRuleBuilderInitial<T, Guid> idRule;

        private IRuleBuilderInitial<T, string> nameRule;

        /// <summary>
        /// Cached so the base constructors add the Id rule chain only once, however often it is
        /// used.
        /// </summary>
        private IRuleBuilderInitial<T, Guid> RuleForId
        {
            get {
                // The cast assumes every T implements IHasId; a type that does not fails when the
                // rule runs.
                return this.idRule = this.idRule ?? this.RuleFor(
                           instance => ((IHasId)instance).Id);
            }
        }

        /// <summary>
        /// Cached for the same reason; the protected constructor and the one taking a reference
        /// validator both use this chain.
        /// </summary>
        private IRuleBuilderInitial<T, string> RuleForName => this.nameRule = this.nameRule ?? this.RuleFor(
                                                                  instance => ((IHasName)instance).Name);

        /// <summary>Initializes a new instance of the <see cref="AnalysisObjectValidator{T}" /> class.</summary>
        /// <param name="referenceValidator">The reference validator.</param>
        protected AnalysisObjectValidator(IReferenceValidator<T> referenceValidator)
            : this()
        {
            referenceValidator.IsNotNull(nameof(referenceValidator));

            // Unique-name and reference checks apply only to structural analysis objects; other
            // types get just the non-empty Id and Name rules.
            if (typeof(IStructuralAnalysisObject).IsAssignableFrom(this.ObjectType))
            {
                this.RuleForName.IsUniqueName();
                // Runs the reference validator on the whole object, not on a single property.
                this.RuleFor(x => x).SetValidator(referenceValidator);
            }
        }

        /// <summary>Initializes a new instance of the <see cref="AnalysisObjectValidator{T}" /> class.</summary>
        protected AnalysisObjectValidator()
        {
            this.RuleForId.NotEmpty().IsUniqueId();
            this.RuleForName.NotEmpty();
        }

        /// <summary>
        ///     Gets the ObjectType
        /// </summary>
        /// <value>The type.</value>
        public Type ObjectType => typeof(T);

        /// <summary>Composes the required when message.</summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="condition">The condition.</param>
        /// <returns>A string .</returns>
        protected static string ComposeRequiredWhenMessage(string propertyName, string condition)
        {
            // For example ("Nodes", "x is set") gives "'Nodes' is required when x is set".
            return "'" + propertyName + "' is required when " + condition;
        }
    }
}
