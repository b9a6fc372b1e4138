/*
 * Checks that an edge index held by a surface-related object falls within the edges of the
 * surface, opening or subregion it refers to. IsValid asks GetMetaData to read the index, edge
 * count and name from whichever supported object type is being validated. When no metadata comes
 * back, because the type is not supported or the referenced element is missing, the value passes.
 * Otherwise an index outside 0 to count − 1 fails, and the three message arguments are filled in.
 */
using FluentValidation;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public sealed class EdgeIndexValidator<TObject, TValue> : AnalysisObjectPropertyValidator<TObject, TValue>
    {
        #region Constructors

        public EdgeIndexValidator()
            : base("Edge index has value '{edgeIndex}' but it must have a value between '0' and '{nbrOfEdges}' (= number of edges of referenced surface '{surfaceName}') inclusive.")
        {
        }

        #endregion

        #region Public Properties

        public override string Name => nameof(EdgeIndexValidator<TObject, TValue>);

        #endregion

        #region Public Methods

        public override bool IsValid(ValidationContext<TObject> context, TValue value)
        {
            // The property name only matters for RelConnectsRigidMember, which carries two
            // separate edge properties.
            EdgeIndexValidatorMetaData metaData = GetMetaData(context.InstanceToValidate, context.PropertyName);
            // A null here means there is nothing to check against, so the rule is treated as
            // satisfied rather than failed.
            if (metaData==null)
            {
                return true;
            }
            // Example: a surface with 4 edges gives MaxEdgeIndex 3, so indexes 0 to 3 pass and -1
            // or 4 fail.
            if (metaData.EdgeIndex < 0 || metaData.EdgeIndex > metaData.MaxEdgeIndex)
            {
                context.MessageFormatter.AppendArgument("edgeIndex", metaData.EdgeIndex);
                // The nbrOfEdges placeholder receives MaxEdgeIndex, which is one less than the
                // edge count.
                context.MessageFormatter.AppendArgument("nbrOfEdges", metaData.MaxEdgeIndex);
                context.MessageFormatter.AppendArgument("surfaceName", metaData.SurfaceName);
                return false;
            }
            return true;
        }

        private EdgeIndexValidatorMetaData GetMetaData(object instance, string propertyName)
        {
            if (instance is IHasEdgeIndexOfStructuralSurfaceMember surfaceMember)
            {
                // Without a Member2D there are no edges to count, so no metadata is built and the
                // value passes.
                return surfaceMember?.Member2D == null ? null : new EdgeIndexValidatorMetaData(surfaceMember.Edge, surfaceMember.Member2D.Edges.Count, surfaceMember.Member2D.Name);
            }

            if (instance is Loads.StructuralCurveAction<StructuralReferences.Curves.CurveStructuralReferenceOnEdge> curveActionOnEdge)
            {
                // Edges are counted on the Member2D of the structural reference, and the name
                // reported is that member's name.
                return curveActionOnEdge.StructuralReference == null ? null : new EdgeIndexValidatorMetaData(curveActionOnEdge.StructuralReference.Edge, curveActionOnEdge.StructuralReference.Member2D.Edges.Count, curveActionOnEdge.StructuralReference.Member2D.Name);
            }

            if (instance is Loads.StructuralCurveAction<StructuralReferences.Curves.CurveStructuralReferenceOnOpeningEdge> curveActionOnOpening)
            {
                // For opening references the edges and name come from the Opening, not from the
                // surface.
                return curveActionOnOpening.StructuralReference?.Opening == null ? null : new EdgeIndexValidatorMetaData(curveActionOnOpening.StructuralReference.Edge, curveActionOnOpening.StructuralReference.Opening.Edges.Count, curveActionOnOpening.StructuralReference.Opening.Name);
            }

            if (instance is Loads.StructuralCurveAction<StructuralReferences.Curves.CurveStructuralReferenceOnSubregionEdge> curveActionOnRegion)
            {
                // For subregion references the edges and name come from the Subregion.
                return curveActionOnRegion.StructuralReference?.Subregion == null ? null : new EdgeIndexValidatorMetaData(curveActionOnRegion.StructuralReference.Edge, curveActionOnRegion.StructuralReference.Subregion.Edges.Count, curveActionOnRegion.StructuralReference.Subregion.Name);
            }

            if (instance is StructuralElements.RelConnectsRigidMember relConnectsMember)
            {
                // The validated property name chooses which edge and member pair to read. An unset
                // edge or a null member on that side falls through to null.
                if (propertyName == nameof(StructuralElements.RelConnectsRigidMember.EdgeFirst))
                {
                    if (relConnectsMember.EdgeFirst.HasValue && relConnectsMember.Member2DFirst != null)
                    {
                        return new EdgeIndexValidatorMetaData(relConnectsMember.EdgeFirst.Value,relConnectsMember.Member2DFirst.Edges.Count,relConnectsMember.Member2DFirst.Name);
                    }
                }
                if (propertyName == nameof(StructuralElements.RelConnectsRigidMember.EdgeSecond))
                {
                    if (relConnectsMember.EdgeSecond.HasValue && relConnectsMember.Member2DSecond!=null)
                    {
                        return new EdgeIndexValidatorMetaData(relConnectsMember.EdgeSecond.Value, relConnectsMember.Member2DSecond.Edges.Count, relConnectsMember.Member2DSecond.Name);
                    }
                }
            }
            // Other instance types, and rigid-member cases with nothing to check, give no
            // metadata.
            return null;
        }

        /// <summary>
        /// Holds the highest allowed index instead of the count, so the range check in IsValid
        /// compares directly against it.
        /// </summary>
        private sealed class EdgeIndexValidatorMetaData
        {
            public EdgeIndexValidatorMetaData(int edgeIndex, int edgeCount, string surfaceName)
            {
                EdgeIndex = edgeIndex;
                // A referenced element with zero edges gives -1, so every index then fails the
                // range check.
                MaxEdgeIndex = edgeCount - 1;
                SurfaceName = surfaceName;
            }

            public int EdgeIndex { get; }

            public int MaxEdgeIndex { get; }

            public string SurfaceName { get; }
        }

        #endregion
    }
}
