using System;
using System.ComponentModel;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Base;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;

namespace ModelExchanger.AnalysisDataModel.Loads
{
    /// <summary>
    /// Class that represents a basic load case (weather or long term one) in the model
    /// </summary>
    public sealed class StructuralLoadCase : StructuralAnalysisObjectBase, ILoadAnalysisObject, IEquatable<StructuralLoadCase>
    {
        private StructuralLoadGroup m_LoadGroup;
        private string m_Description;
        private ActionType m_ActionType;
        private LoadCaseType m_LoadType;
        private Duration? m_Duration;
        /// <summary>
        /// Private parameterless constructor; the public one validates the enums and requires a
        /// load group.
        /// </summary>
        private StructuralLoadCase() { }

        /// <summary>
        /// Creates a new structural load case object
        /// </summary>
        /// <param name="id">Internal model ID (not the one from source model)</param>
        /// <param name="name">Name of the load case</param>
        /// <param name="actionType">Action type of the load case. Is overriden by actionType of the structural loadgroup if one is assigned</param>
        /// <param name="loadGroup">Load group this load case belongs to</param>
        /// <param name="loadType">Load type of the load case</param>
        public StructuralLoadCase(Guid id, string name, ActionType actionType, StructuralLoadGroup loadGroup, LoadCaseType loadType) : base(id, name)
        {
            // IsDefined checks the enum values are declared members, so cast integers outside the
            // enum are rejected at construction but not by the setters.
            Guard.IsDefined(actionType, nameof(actionType));
            Guard.IsNotNull(loadGroup, nameof(loadGroup));
            Guard.IsDefined(loadType, nameof(loadType));
            
            // Description and Duration are left at null; only action type, load type and group are
            // required.
            ActionType = actionType;
            LoadType = loadType;
            LoadGroup = loadGroup;
        }

        /// <summary>
        /// Reference to load group the load case belongs to (e.g. Finland, weather, ...)
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Loadgroup")]
        [Description("Reference to the structural load group")]
        public StructuralLoadGroup LoadGroup
        {
            get => m_LoadGroup;
            set
            {
                m_LoadGroup = value;
                OnPropertyChanged(nameof(LoadGroup));
            }
        }

        /// <summary>
        /// Description
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Description")]
        [Description("Loadcase description")]
        public string Description
        {
            get => m_Description;
            set
            {
                m_Description = value;
                OnPropertyChanged(nameof(Description));
            }
        }

        /// <summary>
        /// Action type of the load case
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Action")]
        [Description("Type of the loadcase action")]
        public ActionType ActionType
        {
            get => m_ActionType;
            set
            {
                // The stored value is returned as is; nothing here applies the load group's action
                // type even though the constructor's parameter notes say it overrides this one.
                m_ActionType = value;
                OnPropertyChanged(nameof(ActionType));
            }
        }

        /// <summary>
        /// Load type of the load case
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Loadtype")]
        [Description("Type of the loadcase")]
        public LoadCaseType LoadType
        {
            get => m_LoadType;
            set
            {
                m_LoadType = value;
                OnPropertyChanged(nameof(LoadType));
            }
        }
 
        /// <summary>
        /// Duration of the load case
        /// </summary>
        [Category(AnalysisModelCategories.CommonProperties)]
        [DisplayName("Duration")]
        [Description("Loadcase duration")]
        public Duration? Duration
        {
            get => m_Duration;
            set
            {
                m_Duration = value;
                OnPropertyChanged(nameof(Duration));
            }
        }

        public bool Equals(StructuralLoadCase other)
        {
            return Equals(other, true);
        }

        public override bool Equals(object obj)
        {
            if (CheckObjectReference(obj)) return true;

            return obj is StructuralLoadCase other && Equals(other, false);
        }
        
        private bool Equals(StructuralLoadCase other, bool checkReference)
        {
            if (checkReference && CheckObjectReference(other))
                return true;

            // Description uses ordinal string equality, so null equals null but differs from an
            // empty string. Duration is compared with the nullable == operator, so two nulls are
            // equal and a null never equals a value.
            return
                base.Equals(other)
                && string.Equals(Description, other.Description)
                && ActionType == other.ActionType
                && Equals(LoadGroup, other.LoadGroup)
                && LoadType == other.LoadType
                && Duration == other.Duration;
        }

        /// <summary>
        /// Hash uses only base state, so two load cases equal by value also share a hash only when
        /// their base fields match.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
