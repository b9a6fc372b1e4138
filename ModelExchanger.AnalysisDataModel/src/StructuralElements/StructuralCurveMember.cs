/*
 * Holds a one-dimensional structural member: a non-null cross section, at least one curve, and a
 * set of optional attributes such as layer, type, eccentricities, results and internal nodes. The
 * constructor checks the cross section and the curves, and the other fields start with the
 * defaults given at their declarations. Every property setter stores its value and then raises
 * OnPropertyChanged. Only the Results setter checks for null. Equality compares the base object,
 * the curves in order and almost every attribute, with lengths matched within an absolute
 * tolerance, while the hash code comes only from the base class.
 */
namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GarveNor;
    using GarveNor.CodeContracts;

    using JetBrains.Annotations;

    using ModelExchanger.AnalysisDataModel.Base;
    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.AnalysisDataModel.Interfaces;
    using ModelExchanger.AnalysisDataModel.Libraries;
    using ModelExchanger.AnalysisDataModel.Results.OneD;
    using ModelExchanger.AnalysisDataModel.Subtypes;
    using ModelExchanger.Shared.Models.Infrastructure;

    using UnitsNet;

    /// <summary>
    /// Curve member object.
    /// </summary>
    [PublicAPI]
    public sealed class StructuralCurveMember : StructuralAnalysisObjectBase, IEquatable<StructuralCurveMember>, IStructuralElementAnalysisObject, IHasColor, IHasInternalNodes, ICanHaveRelationWithStructuralObjectIds, IHasParentId, IHasLength, IHasBeginAndEndEccentricities
    {
        /// <summary>
        /// The constructor sets this to a non-null value, but the CrossSection setter does not
        /// check later assignments.
        /// </summary>
        private StructuralCrossSection crossSection;

        /// <summary>
        /// The constructor requires at least one curve here, but the Curves setter accepts any
        /// list, including an empty one.
        /// </summary>
        private IReadOnlyList<Curve<StructuralPointConnection>> curves;

        private CurveBehaviour behaviour;

        /// <summary>
        /// A null color counts as equal only to another null color, because Equals uses the lifted
        /// == on uint?.
        /// </summary>
        private uint? color;

        private CurveAlignment systemLine;

        /// <summary>
        /// The eight eccentricity fields start at the default Length, and Equals compares each one
        /// using the same 1e-5 absolute tolerance.
        /// </summary>
        private Length analysisEccentricityYBegin;

        private Length analysisEccentricityYEnd;

        private Length analysisEccentricityZBegin;

        private Length analysisEccentricityZEnd;

        private Length structuralEccentricityYBegin;

        private Length structuralEccentricityYEnd;

        private Length structuralEccentricityZBegin;

        private Length structuralEccentricityZEnd;

        private StructuralCurveMemberVarying arbitraryDefinition;

        private Guid? parentId;

        /// <summary>
        /// The default local axis setting is VectorY with the vector (0 m, 1 m, 0 m).
        /// </summary>
        private LCSAdjustment<CurveLCSType> lcsAdjustment = new LCSAdjustment<CurveLCSType>(CurveLCSType.VectorY) { X = Length.Zero, Y = Length.FromMeters(1), Z = Length.Zero };

        private FlexibleEnum<Member1DType> type = new FlexibleEnum<Member1DType>(Member1DType.General);

        private string layer = "StructuralCurveMember";

        /// <summary>
        /// This is a stored value and is not computed from Curves, so changing the curves leaves it
        /// unchanged.
        /// </summary>
        private Length length = Length.Zero;

        /// <summary>
        /// This is stored as free text, so Equals compares it by exact ordinal string equality.
        /// </summary>
        private string bucklingLength = "Default";

        /// <summary>
        /// This starts as an empty list, and the setter rejects null, so the property is never
        /// null. Results take no part in Equals.
        /// </summary>
        private IReadOnlyList<Result1DBase> results = new List<Result1DBase>();

        /// <summary>
        /// Equals calls SequenceEqual on this list, so it has to be non-null on both objects
        /// whenever they are compared. The setter does not enforce that.
        /// </summary>
        private IReadOnlyList<StructuralPointConnection> internalNodes = Array.Empty<StructuralPointConnection>();

        /// <summary>
        /// This leaves CrossSection and Curves null and skips every constructor check, while the
        /// other fields keep their declared defaults.
        /// </summary>
        private StructuralCurveMember()
        {
        }

        /// <summary>
        /// Creates a new instance of <see cref="StructuralCurveMember" />.
        /// </summary>
        /// <param name="id">The analysis object id.</param>
        /// <param name="name">The analysis object name</param>
        /// <param name="curves">The member's curves.</param>
        /// <param name="crossSection">The linked cross section.</param>
        public StructuralCurveMember(Guid id, string name, IReadOnlyList<Curve<StructuralPointConnection>> curves, StructuralCrossSection crossSection)
            : base(id, name)
        {
            // Guard.IsNotNull returns its argument, so the check and the assignment happen in one
            // step. A null cross section is reported before the curves are checked.
            this.CrossSection = Guard.IsNotNull(crossSection, nameof(crossSection));
            Guard.IsNotNull(curves, nameof(curves));
            // An empty curve list is rejected here. A list with one curve passes.
            Guard.HasAtLeastNElements(curves, 1, nameof(curves));
            this.Curves = curves;
        }

        /// <summary>
        /// Gets or sets the structural cross section.
        /// </summary>
        public StructuralCrossSection CrossSection
        {
            get => this.crossSection;
            set
            {
                this.crossSection = value;
                // The notification fires after the field is stored, so a handler that reads the
                // property sees the new value.
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the curves.
        /// </summary>
        public IReadOnlyList<Curve<StructuralPointConnection>> Curves
        {
            get => this.curves;
            set
            {
                this.curves = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the LCS adjustment <see cref="LCSAdjustment{TEnum}"/>.
        /// </summary>
        public LCSAdjustment<CurveLCSType> LCSAdjustment
        {
            get => this.lcsAdjustment;
            set
            {
                this.lcsAdjustment = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        public FlexibleEnum<Member1DType> Type
        {
            get => this.type;
            set
            {
                this.type = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the behaviour.
        /// </summary>
        public CurveBehaviour Behaviour
        {
            get => this.behaviour;
            set
            {
                this.behaviour = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the layer.
        /// </summary>
        public string Layer
        {
            get => this.layer;
            set
            {
                this.layer = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public Length Length
        {
            get => this.length;
            set
            {
                this.length = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public uint? Color
        {
            get => this.color;
            set
            {
                this.color = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the effective buckling length.
        /// </summary>
        public string BucklingLength
        {
            get => this.bucklingLength;
            set
            {
                this.bucklingLength = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The reference line of the cross section (centroid, shear centre, etc.)
        /// that should be aligned with the element axis.
        /// </summary>
        public CurveAlignment SystemLine
        {
            get => this.systemLine;
            set
            {
                this.systemLine = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the analysis eccentricity y begin.
        /// </summary>
        public Length AnalysisEccentricityYBegin
        {
            get => this.analysisEccentricityYBegin;
            set
            {
                this.analysisEccentricityYBegin = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the analysis eccentricity y end.
        /// </summary>
        public Length AnalysisEccentricityYEnd
        {
            get => this.analysisEccentricityYEnd;
            set
            {
                this.analysisEccentricityYEnd = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the analysis eccentricity z begin.
        /// </summary>
        public Length AnalysisEccentricityZBegin
        {
            get => this.analysisEccentricityZBegin;
            set
            {
                this.analysisEccentricityZBegin = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the analysis eccentricity z end.
        /// </summary>
        public Length AnalysisEccentricityZEnd
        {
            get => this.analysisEccentricityZEnd;
            set
            {
                this.analysisEccentricityZEnd = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the structural eccentricity y begin.
        /// </summary>
        public Length StructuralEccentricityYBegin
        {
            get => this.structuralEccentricityYBegin;
            set
            {
                this.structuralEccentricityYBegin = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the structural eccentricity y end.
        /// </summary>
        public Length StructuralEccentricityYEnd
        {
            get => this.structuralEccentricityYEnd;
            set
            {
                this.structuralEccentricityYEnd = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the structural eccentricity z begin.
        /// </summary>
        public Length StructuralEccentricityZBegin
        {
            get => this.structuralEccentricityZBegin;
            set
            {
                this.structuralEccentricityZBegin = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the structural eccentricity z end.
        /// </summary>
        public Length StructuralEccentricityZEnd
        {
            get => this.structuralEccentricityZEnd;
            set
            {
                this.structuralEccentricityZEnd = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Gets or sets the results
        /// </summary>
        public IReadOnlyList<Result1DBase> Results
        {
            get => this.results;
            set
            {
                // Null is rejected, so code can iterate Results without a null check.
                this.results = Guard.IsNotNull(value, nameof(value));
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public IReadOnlyList<StructuralPointConnection> InternalNodes
        {
            get => this.internalNodes;
            set
            {
                this.internalNodes = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// Sets the internal nodes.
        /// </summary>
        /// <param name="internalNodes">The internal nodes.</param>
        internal void SetInternalNodes(IReadOnlyList<StructuralPointConnection> internalNodes)
        {
            // This goes through the public setter, so internal callers also raise the change
            // notification.
            this.InternalNodes = internalNodes;
        }

        /// <summary>
        /// Defines free or arbitrary varying cross section along a one dimensional member.
        /// If not set, the overall assigned cross section applies.
        /// </summary>
        public StructuralCurveMemberVarying ArbitraryDefinition
        {
            get => this.arbitraryDefinition;
            set
            {
                this.arbitraryDefinition = value;
                this.OnPropertyChanged();
            }
        }

        /// <summary>
        /// The reference to the parent structural analysis model.
        /// </summary>
        public Guid? ParentId
        {
            get => this.parentId;
            set
            {
                this.parentId = value;
                this.OnPropertyChanged();
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralCurveMember other)
        {
            // Passing true lets a reference match return early, before any field is compared.
            return this.Equals(other, true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // The reference check is done here, so the private overload below is called with false
            // to avoid repeating it.
            if (this.CheckObjectReference(obj))
            {
                return true;
            }

            // Any object that is not a StructuralCurveMember, including null, makes this return
            // false.
            return obj is StructuralCurveMember other && this.Equals(other, false);
        }

        private bool Equals(StructuralCurveMember other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other))
            {
                return true;
            }

            // Null is handled here and not in the Equals(object) path, because the typed overload
            // can receive null directly.
            if (other is null)
            {
                return false;
            }

            // If EqualIEnumerable reports a mismatch, the method returns false before any of the
            // costlier field comparisons run.
            if (!this.Curves.EqualIEnumerable(other.Curves))
            {
                return false;
            }

            // SequenceEqual compares the curves pairwise in order using each curve's Equals. For
            // example, [a, b] and [b, a] are not equal, even though they contain the same curves.
            bool nodesEqual = this.Curves.SequenceEqual(other.Curves);

            // The chain stops at the first false. Every Length is compared with an absolute
            // tolerance of 1e-5 in this instance's unit, so 2.000004 m equals 2 m but 2.00002 m
            // does not. Reference-type members such as CrossSection, Type, LCSAdjustment and
            // ArbitraryDefinition use static object.Equals, which treats two nulls as equal. Enums
            // and Color are compared with ==.
            return base.Equals(other)
                   && Equals(this.CrossSection, other.CrossSection)
                   && nodesEqual
                   && Equals(this.LCSAdjustment, other.LCSAdjustment)
                   && Equals(this.Type, other.Type)
                   && this.Behaviour == other.Behaviour
                   && string.Equals(this.Layer, other.Layer)
                   && this.Length.Equals(other.Length, 1e-5, ComparisonType.Absolute)
                   && this.Color == other.Color
                   && string.Equals(this.BucklingLength, other.BucklingLength)
                   && this.SystemLine == other.SystemLine
                   && this.AnalysisEccentricityYBegin.Equals(other.AnalysisEccentricityYBegin, 1e-5, ComparisonType.Absolute)
                   && this.AnalysisEccentricityYEnd.Equals(other.AnalysisEccentricityYEnd, 1e-5, ComparisonType.Absolute)
                   && this.AnalysisEccentricityZBegin.Equals(other.AnalysisEccentricityZBegin, 1e-5, ComparisonType.Absolute)
                   && this.AnalysisEccentricityZEnd.Equals(other.AnalysisEccentricityZEnd, 1e-5, ComparisonType.Absolute)
                   && this.StructuralEccentricityYBegin.Equals(other.StructuralEccentricityYBegin, 1e-5, ComparisonType.Absolute)
                   && this.StructuralEccentricityYEnd.Equals(other.StructuralEccentricityYEnd, 1e-5, ComparisonType.Absolute)
                   && this.StructuralEccentricityZBegin.Equals(other.StructuralEccentricityZBegin, 1e-5, ComparisonType.Absolute)
                   && this.StructuralEccentricityZEnd.Equals(other.StructuralEccentricityZEnd, 1e-5, ComparisonType.Absolute)
                   && this.InternalNodes.SequenceEqual(other.InternalNodes)
                   && Equals(this.ArbitraryDefinition, other.ArbitraryDefinition)
                   && Equals(this.ParentId, other.ParentId);
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Only the base class supplies the hash. Two members that differ only in the fields
            // declared here therefore get the same hash, which still satisfies the rule that equal
            // objects must have equal hashes.
            return base.GetHashCode();
        }
    }
}
