/*
 * Checks that an edge index held by an analysis object points at an existing edge of the
 * two-dimensional member it refers to. IsValid asks GetMetaData to read three values from the
 * validated instance: the index, the member's edge count and the member's name. When the instance
 * has no supported shape, or the needed member is missing, there is nothing to compare and the
 * rule passes. Otherwise the index must lie between 0 and the count minus one. On failure the
 * three values fill the message placeholders.
 */
using ModelExchanger.AnalysisDataModel.Implementation.Validation.Interfaces;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Loads;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.AnalysisDataModel.StructuralReferences.Curves;

using FluentValidation.Resources;
using FluentValidation.Validators;

using System.Linq;

namespace ModelExchanger.AnalysisDataModel.Implementation.Validation.PropertyValidators
{
    public sealed class EdgeIndexValidator : AnalysisObjectPropertyValidator<EdgeIndexValidator>, IAnalysisObjectPropertyValidator
    {
        public EdgeIndexValidator() :
            base("Edge index has value '{edgeIndex}' but it must have a value between '0' and '{nbrOfEdges}' (= number of edges of referenced surface '{surfaceName}') inclusive.")
        {
            // Every failure from this validator carries this fixed error code, separate from the
            // formatted message text.
            this.Options.ErrorCodeSource = new StaticStringSource("EdgeIndexValidator");
        }

        protected override bool IsValid(PropertyValidatorContext context)
        {
            EdgeIndexValidatorMetaData metaData = GetMetaData(context.Instance, context.PropertyName);

            // A null result means the instance has no edge index that applies to this property, so
            // the rule passes.
            if (metaData == null)
            {
                return true;
            }

            // Worked example: a surface with 4 edges gives MaxEdgeIndex 3, so indexes 0 to 3 pass.
            // An index of 4 or -1 fails, and the message reports that index, 3 as the bound and
            // the surface name.
            if (metaData.EdgeIndex < 0 || metaData.EdgeIndex > metaData.MaxEdgeIndex)
            {
                context.MessageFormatter.AppendArgument("edgeIndex", metaData.EdgeIndex);
                context.MessageFormatter.AppendArgument("nbrOfEdges", metaData.MaxEdgeIndex);
                context.MessageFormatter.AppendArgument("surfaceName", metaData.SurfaceName);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Chooses the data source by the instance's runtime type. Pattern cases are tried in order
        /// and the first match wins, so an instance matching two patterns takes the earlier one.
        /// </summary>
        private EdgeIndexValidatorMetaData GetMetaData(object instance, string propertyName)
        {
            switch (instance)
            {
                case IHasEdgeIndexOfStructuralSurfaceMember hasEdgeIndex
                when hasEdgeIndex.Member2D != null:
                    return new EdgeIndexValidatorMetaData(hasEdgeIndex.Edge, hasEdgeIndex.Member2D.Edges.Count, hasEdgeIndex.Member2D.Name);

                case StructuralCurveAction<CurveStructuralReferenceOnEdge> curveStructuralReference
                when curveStructuralReference.StructuralReference != null:
                    return new EdgeIndexValidatorMetaData(
                        curveStructuralReference.StructuralReference.Edge,
                        curveStructuralReference.StructuralReference.Member2D.Edges.Count,
                        curveStructuralReference.StructuralReference.Member2D.Name);

                // A rigid member can refer to two surfaces, so the validated property name decides
                // which edge and member pair is read. A null edge or member on that side yields
                // null, and the rule passes.
                case RelConnectsRigidMember rigidMember:
                    if (propertyName == nameof(RelConnectsRigidMember.EdgeFirst) && rigidMember.EdgeFirst != null && rigidMember.Member2DFirst != null)
                    {
                        return new EdgeIndexValidatorMetaData(rigidMember.EdgeFirst.Value, rigidMember.Member2DFirst.Edges.Count, rigidMember.Member2DFirst.Name);
                    }
                    if (propertyName == nameof(RelConnectsRigidMember.EdgeSecond) && rigidMember.EdgeSecond != null && rigidMember.Member2DSecond != null)
                    {
                        return new EdgeIndexValidatorMetaData(rigidMember.EdgeSecond.Value, rigidMember.Member2DSecond.Edges.Count, rigidMember.Member2DSecond.Name);
                    }
                    return null;

                default:
                    return null;
            }
        }

        private sealed class EdgeIndexValidatorMetaData
        {
            public EdgeIndexValidatorMetaData(int edgeIndex, int edgeCount, string surfaceName)
            {
                EdgeIndex = edgeIndex;
                // The bound is stored as count minus one because edges are indexed from zero. A
                // member with no edges gives -1, so every index then fails.
                MaxEdgeIndex = edgeCount - 1;
                SurfaceName = surfaceName;
            }

            public int EdgeIndex { get; }
            public int MaxEdgeIndex { get; }
            public string SurfaceName { get; }
        }
    }
}
