using System;
using GarveNor;
using GarveNor.CodeContracts;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.StructuralElements;
using ModelExchanger.Shared.Models.Extensions.UnitsNet;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// The structural point support deformation.
    /// </summary>
    [PublicAPI]
    public sealed class StructuralPointSupportDeformation
        : StructuralAnalysisObjectBase, IEquatable<StructuralPointSupportDeformation>
    {
        /// <summary>
        /// The directions for translation.
        /// </summary>
        public static DeformationDirection[] DirectionsForTranslation =
        {
            DeformationDirection.X, DeformationDirection.Y, DeformationDirection.Z
        };

        /// <summary>
        /// The directions for rotation.
        /// </summary>
        public static DeformationDirection[] DirectionsForRotation =
        {
            DeformationDirection.Rx, DeformationDirection.Ry, DeformationDirection.Rz
        };

        /// <summary>
        /// The point support.
        /// </summary>
        private StructuralPointSupport pointSupport;

        /// <summary>
        /// The load case.
        /// </summary>
        private StructuralLoadCase loadCase;

        /// <summary>
        /// The direction.
        /// </summary>
        private DeformationDirection direction;

        /// <summary>
        /// The translation.
        /// </summary>
        private Nullable<Length> translation;

        /// <summary>
        /// The rotation.
        /// </summary>
        private Nullable<Angle> rotation;

        /// <summary>Initializes a new instance of the <see cref="StructuralPointSupportDeformation" /> class.</summary>
        private StructuralPointSupportDeformation()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="StructuralPointSupportDeformation" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="pointSupport">The point support.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="translation">The translation.</param>
        public StructuralPointSupportDeformation(
            Guid id,
            string name,
            StructuralLoadCase loadCase,
            StructuralPointSupport pointSupport,
            DeformationDirection direction,
            Length translation)
            : this(id, name, loadCase, pointSupport)
        {
            // A translation may only have the X, Y or Z direction; a rotation direction throws
            // here.
            this.Direction = Guard.IsDefined(
                direction,
                nameof(direction),
                DeformationDirection.X,
                DeformationDirection.Y,
                DeformationDirection.Z);
            // Exactly one of translation and rotation carries a value, and the other is null.
            // Equality relies on that, since it compares both.
            this.Translation = translation;
            this.Rotation = null;
        }

        /// <summary>Initializes a new instance of the <see cref="StructuralPointSupportDeformation" /> class.</summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="pointSupport">The point support.</param>
        /// <param name="direction">The direction.</param>
        /// <param name="rotation">The rotation.</param>
        public StructuralPointSupportDeformation(
            Guid id,
            string name,
            StructuralLoadCase loadCase,
            StructuralPointSupport pointSupport,
            DeformationDirection direction,
            Angle rotation)
            : this(id, name, loadCase, pointSupport)
        {
            // A rotation may only have the Rx, Ry or Rz direction, the counterpart of the
            // translation constructor.
            this.Direction = Guard.IsDefined(
                direction,
                nameof(direction),
                DeformationDirection.Rx,
                DeformationDirection.Ry,
                DeformationDirection.Rz);
            // Translation is cleared so that this deformation holds a rotation only.
            this.Rotation = rotation;
            this.Translation = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="StructuralPointSupportDeformation"/> class.
        /// </summary>
        /// <param name="id">The creation id.</param>
        /// <param name="name">The name.</param>
        /// <param name="loadCase">The load case.</param>
        /// <param name="pointSupport">The point support.</param>
        private StructuralPointSupportDeformation(
            Guid id,
            string name,
            StructuralLoadCase loadCase,
            StructuralPointSupport pointSupport)
            : base(id, name)
        {
            // Both shared constructors run this first, so the point support and load case are
            // checked before the direction is validated.
            this.PointSupport = Guard.IsNotNull(pointSupport, nameof(pointSupport));
            this.LoadCase = Guard.IsNotNull(loadCase, nameof(loadCase));
        }

        /// <summary>Gets or sets the structural point support.</summary>
        /// <value>The structural point support.</value>
        public StructuralPointSupport PointSupport
        {
            get => this.pointSupport;

            set
            {
                this.pointSupport = value;
                this.OnPropertyChanged(nameof(this.PointSupport));
            }
        }

        /// <summary>Gets or sets the load case.</summary>
        /// <value>The load case.</value>
        public StructuralLoadCase LoadCase
        {
            get => this.loadCase;

            set
            {
                this.loadCase = value;
                this.OnPropertyChanged(nameof(this.LoadCase));
            }
        }

        /// <summary>Gets or sets the direction.</summary>
        /// <value>The direction.</value>
        public DeformationDirection Direction
        {
            get => this.direction;

            set
            {
                this.direction = value;
                this.OnPropertyChanged(nameof(this.Direction));
            }
        }

        /// <summary>Gets or sets the translation.</summary>
        /// <value>The translation.</value>
        public Nullable<Length> Translation
        {
            get => this.translation;

            // The setter does not enforce the exclusive pairing with Rotation; after construction
            // both may be set or both may be null.
            set
            {
                this.translation = value;
                this.OnPropertyChanged(nameof(this.Translation));
            }
        }

        /// <summary>Gets or sets the rotation.</summary>
        /// <value>The rotation.</value>
        public Nullable<Angle> Rotation
        {
            get => this.rotation;

            // As with Translation, assigning this does not clear the other component.
            set
            {
                this.rotation = value;
                this.OnPropertyChanged(nameof(this.Rotation));
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralPointSupportDeformation other)
        {
            return this.Equals(other, checkReference: true);
        }

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            // A reference match short-circuits; otherwise the object must be this sealed type
            // before the fields are compared.
            return this.CheckObjectReference(obj) || obj is StructuralPointSupportDeformation other && this.Equals(other, checkReference: false);
        }

        /// <inheritdoc />
        private bool Equals(StructuralPointSupportDeformation other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other)) return true;

            // Nullable quantities compare through the UnitsNet helper, so two null translations
            // count as equal, as do two null rotations.
            return base.Equals(other) && Equals(this.PointSupport, other.PointSupport) && Equals(this.LoadCase, other.LoadCase) && Equals(this.Direction, other.Direction) && this.Translation.UnitsNetEquals(other.Translation) && this.Rotation.UnitsNetEquals(other.Rotation);
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode();
    }
}
