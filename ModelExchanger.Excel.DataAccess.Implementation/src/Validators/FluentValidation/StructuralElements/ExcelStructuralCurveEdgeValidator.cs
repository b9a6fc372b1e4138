/*
 * Validates a curve edge row by requiring Nodes, Segments and Member2D to be non-empty, and
 * additionally passes Segments through an edge-shapes validator supplied by the base class.
 */
using System.Diagnostics.CodeAnalysis;
using GarveNor.Mappers;
using GarveNor.FluentValidation;
using FluentValidation;
using ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.SubItemValidators;
using ModelExchanger.Excel.DataAccess.Models.StructuralElements;

namespace ModelExchanger.Excel.DataAccess.Implementation.Validators.FluentValidation.StructuralElements
{
    [ExcludeFromCodeCoverage]
    public sealed class ExcelStructuralCurveEdgeValidator : ExcelBaseValidator<ExcelStructuralCurveEdge>
    {
        public ExcelStructuralCurveEdgeValidator(IEnumMapper mapper, IEdgeShapesValidatorService edgeShapesValidatorService):base(mapper,edgeShapesValidatorService)
        {
            RuleFor(m => m.Nodes).NotEmpty();
            // The edge-shapes validator is chained after NotEmpty, and the base constructor
            // receives the edge-shapes service alongside the enum mapper.
            RuleFor(m => m.Segments).NotEmpty().SetValidator(CreateEdgeShapesValidator());
            RuleFor(m => m.Member2D).NotEmpty();
        }
    }
}
