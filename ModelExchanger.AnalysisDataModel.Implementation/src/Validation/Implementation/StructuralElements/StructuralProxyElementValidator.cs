/*
 * Validates a structural proxy element, a material plus a mesh-like geometry of vertices and
 * faces. Checks are nested so that each level runs only once the level above is known to be
 * non-null, which keeps the property expressions from dereferencing null. Inside, the face
 * definitions are walked loop by loop to check that every loop has at least three vertex indexes
 * and that each index points at an existing vertex. Each problem is reported as its own failure,
 * so one invalid geometry can produce many messages.
 */
namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.Implementation.StructuralElements
{
    using FluentValidation;
    using FluentValidation.Results;

    using ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators;
    using ModelExchanger.AnalysisDataModel.StructuralElements;
    using ModelExchanger.AnalysisDataModel.Subtypes;

    /// <inheritdoc />
    public sealed class StructuralProxyElementValidator : AnalysisObjectValidator<StructuralProxyElement>
    {
        /// <inheritdoc />
        public StructuralProxyElementValidator(IReferenceValidator<StructuralProxyElement> referenceValidator)
            : base(referenceValidator)
        {
            // Both are required, but the geometry rule only reports absence; the detailed checks
            // need the guard below.
            this.RuleFor(instance => instance.Material).NotNull();
            this.RuleFor(instance => instance.Geometry).NotNull();

            // Without this guard the Geometry.Vertices expressions would throw on a null geometry
            // instead of producing a failure.
            this.When(
                instance => instance.Geometry != null,
                () =>
                    {
                        this.RuleFor(instance => instance.Geometry.Vertices).NotNull();

                        this.When(
                            instance => instance.Geometry.Vertices != null,
                            () =>
                                {
                                    // Three vertices is the minimum for any face; the face checks
                                    // below still run when this rule fails.
                                    this.RuleFor(instance => instance.Geometry.Vertices)
                                        .Must(value => value.Count >= 3)
                                        .WithMessage("You must provide at least 3 vertices");

                                    this.RuleFor(instance => instance.Geometry.Faces)
                                    .NotNull();

                                    // Faces are checked against the vertex list of the same
                                    // instance, so a face is valid only relative to its own
                                    // geometry.
                                    this.RuleFor(instance => instance.Geometry.Faces).Custom(
                                        (value, ctx) =>
                                            {
                                                // The NotNull rule above reports a missing face list
                                                // separately, and this custom rule still runs in
                                                // that case, so it must stop here.
                                                if (value == null)
                                                {
                                                    return;
                                                }

                                                var geometry = ctx.InstanceToValidate.Geometry;
                                                // Taken from the instance being validated, which the
                                                // enclosing When guarantees has non-null geometry
                                                // and vertices.
                                                var vertexCount = geometry.Vertices.Count;

                                                for (var faceIndex = 0; faceIndex < value.Count; faceIndex++)
                                                {
                                                    var face = value[faceIndex];

                                                    // Face and loop positions are shown 1-based in
                                                    // messages, so faceIndex 0, loopIndex 1 reads as
                                                    // face #1, loop #2.
                                                    for (var loopIndex = 0; loopIndex < face.Loops.Count; loopIndex++)
                                                    {
                                                        var indexes = face.Loops[loopIndex];

                                                        // A loop that is too short still has its indexes
                                                        // range-checked below, so it can produce both kinds
                                                        // of failure.
                                                        if (indexes.Count < 3)
                                                        {
                                                            ctx.AddFailure(
                                                                new ValidationFailure(
                                                                    ctx.PropertyName,
                                                                    $"Not enough vertex indexes defined in face definition #{faceIndex + 1} (Loop #{loopIndex + 1}) - You must provide at least 3 vertex indexes.")
                                                                    {
                                                                        ErrorCode = "ERR_VALUE_NOT_ALLOWED"
                                                                    });
                                                        }

                                                        foreach (var index in indexes)
                                                        {
                                                            // Indexes are zero-based; with 4 vertices the valid
                                                            // range is 0 to 3, so index 4 or -1 fails and the
                                                            // message states "between 0 and 3 inclusive".
                                                            if (index < 0 || index >= vertexCount)
                                                            {
                                                                ctx.AddFailure(
                                                                    new ValidationFailure(
                                                                        ctx.PropertyName,
                                                                        $"Incorrect vertex index ({index}) used in face definition #{faceIndex + 1} (Loop #{loopIndex + 1}) - The index must be between 0 and {vertexCount - 1} inclusive.")
                                                                        {
                                                                            ErrorCode = "ERR_VALUE_NOT_ALLOWED"
                                                                        });
                                                            }
                                                        }
                                                    }
                                                }
                                            });
                                });
                    });
        }
    }
}
