/*
 * Validates a structural edge connection with FluentValidation rules that the constructor
 * registers. BoundaryCondition decides which one of Member2D, Member2DOpening, Member2DRegion and
 * InternalEdge must be set, and the others must be null. Edge is checked except on internal edges,
 * and shared coordinate and constraint rules are added last.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.Shared;
using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
using UnitsNet;


namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    /// <include file='Documentation.xml' path='Documentation/Type[@Name="StructuralEdgeConnectionValidator"]'/>
    public sealed class StructuralEdgeConnectionValidator : AnalysisObjectValidator<StructuralEdgeConnection>
    {
        /// <include file='Documentation.xml' path='Documentation/Constructor[@Name="StructuralEdgeConnectionValidator"]/*'/>
        public StructuralEdgeConnectionValidator(IReferenceValidator<StructuralEdgeConnection> referenceValidator) : base(referenceValidator)
        {
            // IsInEnum rejects integer values cast to StructuralEdgeConnectionType that name no
            // defined member.
            RuleFor(instance => instance.BoundaryCondition).IsInEnum();
            // CurrentValidator makes each When guard only the Null or NotNull just before it. For
            // example, OnEdge requires Member2D to be set, and any other condition requires it to
            // be null; the same pair repeats for each reference below.
            RuleFor(instance => instance.Member2D)
                .Null().When(instance => instance.BoundaryCondition != StructuralEdgeConnectionType.OnEdge, ApplyConditionTo.CurrentValidator)
                .NotNull().When(instance => instance.BoundaryCondition == StructuralEdgeConnectionType.OnEdge, ApplyConditionTo.CurrentValidator);
            RuleFor(instance => instance.Member2DOpening)
                .Null().When(instance => instance.BoundaryCondition != StructuralEdgeConnectionType.OnOpeningEdge, ApplyConditionTo.CurrentValidator)
                .NotNull().When(instance => instance.BoundaryCondition == StructuralEdgeConnectionType.OnOpeningEdge, ApplyConditionTo.CurrentValidator);
            RuleFor(instance => instance.Member2DRegion)
                .Null().When(instance => instance.BoundaryCondition != StructuralEdgeConnectionType.OnSubregionEdge, ApplyConditionTo.CurrentValidator)
                .NotNull().When(instance => instance.BoundaryCondition == StructuralEdgeConnectionType.OnSubregionEdge, ApplyConditionTo.CurrentValidator);
            // A BoundaryCondition matching none of the four types requires all four references to
            // be null.
            RuleFor(instance => instance.InternalEdge)
                .Null().When(instance => instance.BoundaryCondition != StructuralEdgeConnectionType.OnInternalEdge, ApplyConditionTo.CurrentValidator)
                .NotNull().When(instance => instance.BoundaryCondition == StructuralEdgeConnectionType.OnInternalEdge, ApplyConditionTo.CurrentValidator);
            // AllValidators applies this When to the whole chain, so an OnInternalEdge connection
            // skips every edge-index check.
            RuleFor(instance => instance.Edge).IsValidEdgeIndex()
                .When(instance => instance.BoundaryCondition != StructuralEdgeConnectionType.OnInternalEdge, ApplyConditionTo.AllValidators);
            RuleFor(instance => instance.CoordinateSystem).IsInEnum();
            this.AddCoordinateDefinitionValidationRules();
            // Pressure? and RotationalStiffnessPerLength? are the nullable quantity types passed
            // to the shared constraint rules.
            this.AddConstraintValidationRules<StructuralEdgeConnection, Pressure?, RotationalStiffnessPerLength?>();
        }
    }
}
