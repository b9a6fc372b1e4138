/*
 * Describes the project an analysis belongs to, on top of the identity in
 * StructuralAnalysisObjectBase: description, number, type, kind, building type, status, location,
 * and creation and update times. Each setter stores its value and calls OnPropertyChanged with the
 * property name on every assignment. Equals compares base.Equals and all of these members, while
 * GetHashCode uses the base alone.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Extensions;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel
{
    public sealed class ProjectInformation : StructuralAnalysisObjectBase, IAnalysisInformationObject,
        IEquatable<ProjectInformation>
    {
        /// <summary>
        /// Leaves fields at their initializers, so Created and LastUpdate still default to the
        /// construction time; only the class itself or reflection can call it.
        /// </summary>
        private ProjectInformation()
        {
        }

        public ProjectInformation(Guid id, string name)
            : base(id, name)
        {
        }

        #region Properties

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

        private string projectNumber;

        public string ProjectNumber
        {
            get => projectNumber;
            set
            {
                projectNumber = value;
                OnPropertyChanged(nameof(ProjectNumber));
            }
        }

        /// <summary>
        /// Set to UTC now whenever an instance is built; Created and LastUpdate read the clock
        /// separately and may differ by a few ticks.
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

        private string projectType;

        public string ProjectType
        {
            get => projectType;
            set
            {
                projectType = value;
                OnPropertyChanged(nameof(ProjectType));
            }
        }

        private string projectKind;

        public string ProjectKind
        {
            get => projectKind;
            set
            {
                projectKind = value;
                OnPropertyChanged(nameof(ProjectKind));
            }
        }

        private string buildingType;

        public string BuildingType
        {
            get => buildingType;
            set
            {
                buildingType = value;
                OnPropertyChanged(nameof(BuildingType));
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

        private string location;

        public string Location
        {
            get => location;
            set
            {
                location = value;
                OnPropertyChanged(nameof(Location));
            }
        }

        #endregion

        public bool Equals(ProjectInformation other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// Requires an exact runtime type match, then calls the private overload with
        /// checkReference false because the reference check has just run.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj))
                return true;

            if (obj.GetType() != GetType())
                return false;

            var other = obj as ProjectInformation;
            return other != null && Equals(other, false);
        }

        private bool Equals(ProjectInformation other, bool checkReference)
        {
	        if (checkReference && CheckObjectReference(other))
                return true;

            // base.Equals runs first. Strings then compare by ordinal value with null matching
            // only null, and the two times compare through IsEqualTo. The chain stops at the first
            // mismatch.
            return base.Equals(other) && 
                   string.Equals(Description, other.Description)
                   && string.Equals(ProjectNumber, other.ProjectNumber)
                   && Created.IsEqualTo(other.Created)
                   && LastUpdate.IsEqualTo(other.LastUpdate)
                   && string.Equals(ProjectType, other.ProjectType)
                   && string.Equals(ProjectKind, other.ProjectKind)
                   && string.Equals(BuildingType, other.BuildingType)
                   && string.Equals(Status, other.Status)
                   && string.Equals(Location, other.Location);
        }

        /// <summary>
        /// Members compared only in this class do not feed the hash; equal objects still share a
        /// hash as long as the base hash follows base.Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
