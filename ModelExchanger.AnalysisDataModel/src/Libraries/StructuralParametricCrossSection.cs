/*
 * Models a parametric cross-section library item: a section tied to a material, whose form is one
 * profile library id and whose dimensions are an ordered list of lengths. The constructor checks
 * the shape against AllowedProfileLibraryIds and requires at least one parameter, while the
 * property setters only store values and raise change notifications. Equality first checks the
 * parameter lists, then compares each length within an absolute tolerance of 10^-5 and adds base
 * equality and the shape; the hash code comes from the base only.
 */
using System;
using System.Collections.Generic;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Attributes;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Infrastructure;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Libraries
{
    /// <summary>
    /// Describes a parametric cross section (library item).
    /// </summary>
    [LibraryItem]
    public sealed class StructuralParametricCrossSection : StructuralCrossSection
        , IEquatable<StructuralParametricCrossSection>
        , IStructuralCrossSectionWithShape
        , IStructuralCrossSectionWithParameters
    {
        /// <summary>
        /// The set of shapes the public constructor accepts; the Shape setter does not consult it.
        /// </summary>
        public static readonly ProfileLibraryId[] AllowedProfileLibraryIds =
        {
            ProfileLibraryId.Circle, ProfileLibraryId.Rectangle,
            ProfileLibraryId.DoubleRectangle, ProfileLibraryId.TripleRectangle,
            ProfileLibraryId.RectangleWithPlates, ProfileLibraryId.DoubleRectangleWithPlates,
            ProfileLibraryId.ISection, ProfileLibraryId.ISectionWithHaunch,
            ProfileLibraryId.TSection, ProfileLibraryId.CSection, ProfileLibraryId.LSection,
            ProfileLibraryId.LSectionOpposite, ProfileLibraryId.USection,
            ProfileLibraryId.Oval, ProfileLibraryId.Pipe, ProfileLibraryId.Polygon,
            ProfileLibraryId.XSection, ProfileLibraryId.ZSection,
            ProfileLibraryId.Box, ProfileLibraryId.DoubleBox,
            ProfileLibraryId.IRolled, ProfileLibraryId.IRolledAsymmetric, ProfileLibraryId.Tube,
            ProfileLibraryId.Angle, ProfileLibraryId.Channel, ProfileLibraryId.TTee, ProfileLibraryId.ZZee,
            ProfileLibraryId.ColdFormedChannel, ProfileLibraryId.ColdFormedChannelWithLips, ProfileLibraryId.ColdFormedZee,
            ProfileLibraryId.Trapezoid, ProfileLibraryId.ISectionWithHaunchAsymmetric, ProfileLibraryId.TSectionWithHaunch
        };

        private ProfileLibraryId shape;
        private IReadOnlyList<Length> parameters;

        /// <summary>
        /// Leaves shape at its default and parameters null, with no validation.
        /// </summary>
        private StructuralParametricCrossSection()
        {
        }

        public StructuralParametricCrossSection(Guid id, string name, StructuralMaterial material, ProfileLibraryId shape, IReadOnlyList<Length> parameters)
            : base(id, name, material)
        {
            // Fixed to Parametric whatever the arguments are.
            this.CrossSectionType = CrossSectionType.Parametric;

            // The shape is checked against AllowedProfileLibraryIds rather than against every
            // defined value, and the returned value is assigned.
            this.Shape = shape.IsDefined(nameof(shape), AllowedProfileLibraryIds);
            parameters.IsNotNull(nameof(parameters));
            // Runs after the null check, so the element count is never read from a null list.
            parameters.HasAtLeastNElements(1, nameof(parameters));
            this.Parameters = parameters;
        }

        /// <summary>
        /// Gets or sets the Shape describing the main form of this CrossSection.
        /// </summary>
        public ProfileLibraryId Shape
        {
            get
            {
                return this.shape;
            }
            set
            {
                // No validation here, so a shape outside AllowedProfileLibraryIds can be set after
                // construction.
                this.shape = value;
                this.OnPropertyChanged(nameof(this.Shape));
            }
        }

        /// <summary>
        /// Gets or sets a collection containing all parameters of this CrossSection.
        /// </summary>
        public IReadOnlyList<Length> Parameters
        {
            get
            {
                return this.parameters;
            }

            set
            {
                // Accepts any list, including null or empty, unlike the constructor.
                this.parameters = value;
                this.OnPropertyChanged(nameof(this.Parameters));
            }
        }
        
        /// <inheritdoc/>
        public bool Equals(StructuralParametricCrossSection other)
        {
            return this.Equals(other, true);
        }

        /// <inheritdoc/>
        public override bool Equals(object obj)
        {
            // The same reference short-circuits to true before any field is compared.
            if (this.CheckObjectReference(obj))
            {
                return true;
            }

            var other = obj as StructuralParametricCrossSection;
            // Null or any other type gives false; the reference was already checked, so
            // checkReference is false.
            return other != null && this.Equals(other, false);
        }

        /// <summary>
        /// Check whether this model is equal to another. Small differences for actual elements are allowed.
        /// </summary>
        /// <param name="other">Model to compare with.</param>
        /// <param name="checkReference">Indication to check if its the same object.</param>
        private bool Equals(StructuralParametricCrossSection other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other))
            {
                return true;
            }

            // Guards the reads of other.Parameters below.
            if (other is null)
            {
                return false;
            }

            // A failing list comparison returns false before any tolerance comparison runs.
            var innerEqual = this.Parameters.EqualIEnumerable(other.Parameters);
            if (!innerEqual)
            {
                return false;
            }

            // An empty list starts the flag as true; otherwise it is set inside the loop.
            var lengthEqual = this.Parameters.Count == 0;
            for (int i = 0; i < this.Parameters.Count; i++)
            {
                // Lengths at the same index are compared within 10^-5 absolute, in the unit Length
                // uses for comparison.
                lengthEqual = this.Parameters[i].Equals(other.Parameters[i], Math.Pow(10, -5), ComparisonType.Absolute);
            }

            var equals = base.Equals(other)
                         && lengthEqual
                         && this.Shape == other.Shape;

            return equals;
        }

        /// <inheritdoc />
        public override int GetHashCode()
        {
            // Ignores shape and parameters, so objects equal within tolerance cannot get different
            // hash codes from this class.
            return base.GetHashCode();
        }
    }
}
