using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.AnalysisDataModel.Results;
using ModelExchanger.Shared.Models.Interfaces;
using UnitsNet;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Results.ZeroD;

namespace ModelExchanger.AnalysisDataModel.StructuralElements
{
    /// <summary>
    /// Defines a structural point connection given by its X, Y and Z coordinates.
    /// </summary>
    public sealed class StructuralPointConnection : StructuralAnalysisObjectBase, IStructuralElementAnalysisObject, ICoordinate, IEquatable<StructuralPointConnection>
    {
        private Length _x;
        private Length _y;
        private Length _z;
        /// <summary>
        /// Starts as an empty list, so Results is never null on objects built through either
        /// constructor.
        /// </summary>
        private IReadOnlyCollection<Result0DBase> _results = new List<Result0DBase>();

        [UsedImplicitly]
        private StructuralPointConnection() { }

        /// <summary>
        /// Inherits from the base class and sets <see cref="X"/>, <seealso cref="Y"/> and <seealso cref="Z"/>
        /// </summary>
        /// <param name="id">Unique identifier of the structural analysis object.</param>
        /// <param name="name">Custom name to distinguish between the structural analysis objects.</param>
        /// <param name="xCoordinate">The <see cref="X"/> coordinate of the structural analysis object.</param>
        /// <param name="yCoordinate">The <see cref="Y"/> coordinate of the structural analysis object.</param>
        /// <param name="zCoordinate">The <see cref="Z"/> coordinate of the structural analysis object.</param>
        public StructuralPointConnection(Guid id, string name, Length xCoordinate, Length yCoordinate, Length zCoordinate)  : base(id, name)
        {
            X = xCoordinate;
            Y = yCoordinate;
            Z = zCoordinate;
        }

        /// <summary>
        /// Gets or sets the X <see cref="T:UnitsNet.Length"/> value.
        /// </summary>
        public Length X
        {
            get => _x;
            set
            {
                _x = value;
                OnPropertyChanged(nameof(X));
            }
        }

        /// <summary>
        /// Gets or sets the Y <see cref="T:UnitsNet.Length"/> value.
        /// </summary>
        public Length Y
        {
            get => _y;
            set
            {
                _y = value;
                OnPropertyChanged(nameof(Y));
            }
        }

        /// <summary>
        /// Gets or sets the Z <see cref="T:UnitsNet.Length"/> value.
        /// </summary>
        public Length Z
        {
            get => _z;
            set
            {
                _z = value;
                OnPropertyChanged(nameof(Z));
            }
        }

        /// <summary>
        /// Get a readonly collection of results for this point connection.
        /// </summary>
        public IReadOnlyCollection<Result0DBase> Results
        {
            get => _results;
            set
            {
                // Null is rejected, so consumers can enumerate Results without a null check. An
                // empty collection is allowed.
                _results = value.IsNotNull(nameof(value));
                OnPropertyChanged(nameof(Results));
            }
        }

        /// <inheritdoc />
        public bool Equals(StructuralPointConnection other) => Equals(other, true);

        /// <inheritdoc />
        public override bool Equals(object obj)
        {
            if (this.CheckObjectReference(obj)) return true;
            return obj is StructuralPointConnection other && Equals(other, false);
        }

        /// <summary>
        /// Shared by both public Equals overloads. Only the object overload skips the reference
        /// check, since it has already done it.
        /// </summary>
        private bool Equals(StructuralPointConnection other, bool checkReference)
        {
            if (checkReference && this.CheckObjectReference(other)) return true;
            // Each coordinate is compared with an absolute tolerance of 1e-05 in the Length's
            // unit. For example, X of 1.000005 m equals 1.0 m. Results are not part of equality.
            return
                base.Equals(other) &&
                X.Equals(other.X, 1e-05, UnitsNet.ComparisonType.Absolute) &&
                Y.Equals(other.Y, 1e-05, UnitsNet.ComparisonType.Absolute) &&
                Z.Equals(other.Z, 1e-05, UnitsNet.ComparisonType.Absolute);
        }

        /// <inheritdoc />
        public override int GetHashCode() => base.GetHashCode();
    }
}
