/*
 * Describes one analysis model on top of the identity held by StructuralAnalysisObjectBase:
 * national code, descriptive and source strings, creation and update times, sets of ignored
 * objects and groups, coordinate systems and unit system. Every property setter stores the value
 * and then calls OnPropertyChanged with the property name, on every assignment whether or not the
 * value changed. Equality compares all of these members plus base.Equals, while GetHashCode defers
 * to the base alone, so members compared only here never change the hash.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Infrastructure;

namespace ModelExchanger.AnalysisDataModel
{
    public sealed class ModelInformation : StructuralAnalysisObjectBase, IAnalysisInformationObject,
        IEquatable<ModelInformation>
    {
        /// <summary>
        /// Leaves every field at its initializer, so Discipline, Created, LastUpdate and both
        /// ignored sets still get their defaults; it is reachable only from inside the class or
        /// through reflection.
        /// </summary>
        private ModelInformation()
        {
        }

        public ModelInformation(Guid id, string name)
            : base(id, name)
        {
        }

        #region Properties

        private NationalCode nationalCode;

        public NationalCode NationalCode
        {
            get => nationalCode;
            set
            {
                nationalCode = value;
                OnPropertyChanged(nameof(NationalCode));
            }
        }

        private string description;

        public string Description
        {
            get => description;
            set
            {
                description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// This default stays until a caller assigns another discipline; Equals compares it like
        /// the other strings, so two objects that both keep the default match on it.
        /// </summary>
        private string discipline = "Structural analysis";

        public string Discipline
        {
            get => discipline;
            set
            {
                discipline = value;
                OnPropertyChanged(nameof(Discipline));
            }
        }

        private string levelOfDetail;

        public string LevelOfDetail
        {
            get => levelOfDetail;
            set
            {
                levelOfDetail = value;
                OnPropertyChanged(nameof(LevelOfDetail));
            }
        }

        private string status;

        public string Status
        {
            get => status;
            set
            {
                status = value;
                OnPropertyChanged(nameof(Status));
            }
        }

        private string owner;

        public string Owner
        {
            get => owner;
            set
            {
                owner = value;
                OnPropertyChanged(nameof(Owner));
            }
        }

        private string revisionNumber;

        public string RevisionNumber
        {
            get => revisionNumber;
            set
            {
                revisionNumber = value;
                OnPropertyChanged(nameof(RevisionNumber));
            }
        }

        /// <summary>
        /// Field initializers run for both constructors, so Created and LastUpdate take the UTC
        /// time at construction; they read the clock separately and can differ by a few ticks.
        /// </summary>
        private DateTime created = DateTime.UtcNow;

        public DateTime Created
        {
            get => created;
            set
            {
                created = value;
                OnPropertyChanged(nameof(Created));
            }
        }

        private DateTime lastUpdate = DateTime.UtcNow;

        public DateTime LastUpdate
        {
            get => lastUpdate;
            set
            {
                lastUpdate = value;
                OnPropertyChanged(nameof(LastUpdate));
            }
        }

        private string sourceType;

        public string SourceType
        {
            get => sourceType;
            set
            {
                sourceType = value;
                OnPropertyChanged(nameof(SourceType));
            }
        }

        private string sourceApplication;

        public string SourceApplication
        {
            get => sourceApplication;
            set
            {
                sourceApplication = value;
                OnPropertyChanged(nameof(SourceApplication));
            }
        }

        private string sourceCompany;

        public string SourceCompany
        {
            get => sourceCompany;
            set
            {
                sourceCompany = value;
                OnPropertyChanged(nameof(SourceCompany));
            }
        }

        /// <summary>
        /// The setter replaces the whole set and notifies; adding to or removing from the current
        /// set in place raises no notification. Equals compares the contents through
        /// EquatableHelp.EqualISet.
        /// </summary>
        private ISet<IgnoredObject> ignoredObjects = new HashSet<IgnoredObject>();

        public ISet<IgnoredObject> IgnoredObjects
        {
            get => ignoredObjects;
            set
            {
                ignoredObjects = value;
                OnPropertyChanged(nameof(IgnoredObjects));
            }
        }

        private ISet<IgnoredGroups> ignoredGroups = new HashSet<IgnoredGroups>();

        public ISet<IgnoredGroups> IgnoredGroups
        {
            get => ignoredGroups;
            set
            {
                ignoredGroups = value;
                OnPropertyChanged(nameof(IgnoredGroups));
            }
        }

        private GlobalCoordinateSystem globalCoordinateSystem;
        public GlobalCoordinateSystem GlobalCoordinateSystem
        {
            get => globalCoordinateSystem;
            set
            {
                globalCoordinateSystem = value;
                OnPropertyChanged(nameof(GlobalCoordinateSystem));
            }
        }
        
        private LocalCoordinateSystem localCoordinateSystem;
        public LocalCoordinateSystem LocalCoordinateSystem
        {
            get => localCoordinateSystem;
            set
            {
                localCoordinateSystem = value;
                OnPropertyChanged(nameof(LocalCoordinateSystem));
            }
        }
        
        private SystemOfUnits systemOfUnits;
        public SystemOfUnits SystemOfUnits
        {
            get => systemOfUnits;
            set
            {
                systemOfUnits = value;
                OnPropertyChanged(nameof(SystemOfUnits));
            }
        }

        #endregion

        /// <summary>
        /// Routes renaming through Guard.IsNotNullOrWhiteSpace before assigning the base Name
        /// property, unlike the unguarded property setters of this class.
        /// </summary>
        public void Rename(string value)
        {
            Guard.IsNotNullOrWhiteSpace(value, nameof(value));

            Name = value;
        }

        public bool Equals(ModelInformation other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// Accepts only objects of exactly this runtime type; the cast is then certain to succeed,
        /// and the typed overload repeats the reference check before comparing members.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            return Equals((ModelInformation) obj);
        }

        /// <summary>
        /// checkReference lets callers skip CheckObjectReference when they have already run it; a
        /// null other after that check yields false.
        /// </summary>
        private bool Equals(ModelInformation other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            if (other == null)
                return false;

            // The set comparisons run before the member chain, so a mismatch in ignored objects or
            // groups returns false without comparing anything else.
            if (!EquatableHelp.EqualISet(IgnoredObjects, other.IgnoredObjects))
                return false;

            if (!EquatableHelp.EqualISet(IgnoredGroups, other.IgnoredGroups))
                return false;

            // Strings compare by ordinal value, with null equal only to null. The times go through
            // IsEqualTo, the coordinate systems and national code through static object.Equals,
            // and SystemOfUnits through ==. The chain stops at the first mismatch.
            return base.Equals(other) &&
                   string.Equals(Description, other.Description) &&
                   string.Equals(Discipline, other.Discipline) &&
                   string.Equals(LevelOfDetail, other.LevelOfDetail) &&
                   string.Equals(Status, other.Status) &&
                   string.Equals(Owner, other.Owner) &&
                   string.Equals(RevisionNumber, other.RevisionNumber) &&
                   Created.IsEqualTo(other.Created) &&
                   LastUpdate.IsEqualTo(other.LastUpdate) &&
                   string.Equals(SourceType, other.SourceType) &&
                   string.Equals(SourceApplication, other.SourceApplication) &&
                   string.Equals(SourceCompany, other.SourceCompany) &&
                   Equals(GlobalCoordinateSystem, other.GlobalCoordinateSystem) &&
                   Equals(LocalCoordinateSystem, other.LocalCoordinateSystem) &&
                   Equals(NationalCode, other.NationalCode) &&
                   SystemOfUnits == other.SystemOfUnits;
        }

        /// <summary>
        /// Objects equal under Equals also satisfy base.Equals, so delegating keeps the hash in
        /// step with equality as far as the base hash follows base.Equals; all other members here
        /// leave the hash unchanged.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
