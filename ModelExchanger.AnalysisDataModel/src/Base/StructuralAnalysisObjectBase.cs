using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Shared.Models.Infrastructure;

namespace ModelExchanger.AnalysisDataModel.Base
{
    /// <summary>
    /// Base of the structural analysis objects: identity (Id and Name), the model the object has
    /// been added to, and change notification.
    /// </summary>
    /// <seealso cref="IStructuralAnalysisObject" />
    /// <seealso cref="INotifyPropertyChanged" />
    public abstract class StructuralAnalysisObjectBase : IStructuralAnalysisObject, INotifyPropertyChanged
    {
        private string name;

        /// <summary>
        /// Parameterless constructor, used when an object is created before its values are read
        /// (e.g. deserialization).
        /// </summary>
        protected StructuralAnalysisObjectBase()
        {
        }

        /// <summary>
        /// Initializes a new instance with the given id and name.
        /// </summary>
        /// <param name="id">The analysis object id.</param>
        /// <param name="name">The analysis object name.</param>
        protected StructuralAnalysisObjectBase(Guid id, string name)
        {
            Id = id;
            this.name = name;
        }

        /// <inheritdoc />
        public event PropertyChangedEventHandler PropertyChanged;

        /// <inheritdoc />
        public Guid Id { get; protected set; }

        /// <inheritdoc />
        public string Name
        {
            get => name;
            protected set
            {
                name = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// The model the object has been added to; null until it is added to one.
        /// </summary>
        internal AnalysisModel Model { get; set; }

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> and, when the object belongs to a model, marks it
        /// there as pending validation, because its last validation result no longer holds.
        /// </summary>
        /// <param name="propertyName">Name of the changed property.</param>
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            Model?.SetObjectValidationStateAsPending(this);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// True when <paramref name="obj"/> is this very instance; false for null or any other
        /// instance.
        /// </summary>
        protected bool CheckObjectReference(object obj)
        {
            return EquatableHelp.CheckObjectReference(this, obj);
        }

        /// <summary>
        /// Same Id and the same name (ordinal, case-sensitive).
        /// </summary>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj))
            {
                return true;
            }

            return obj is StructuralAnalysisObjectBase other
                   && Id == other.Id
                   && string.Equals(Name, other.Name);
        }

        /// <summary>
        /// Hashes the Id only, so renaming an object keeps its hash.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
