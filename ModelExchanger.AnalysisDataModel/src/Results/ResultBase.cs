/*
 * Base for the older result records. It stores an Id, display and member names, the load group and
 * type, a description and a coordinate system, and validates each name when it is assigned.
 * Equality compares all of these, while the hash uses only Id. Because Id is part of equality,
 * equal objects still hash alike.
 */
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Interfaces;
using ModelExchanger.Shared.Models.Infrastructure;
using System;
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.AnalysisDataModel.Results
{
    [Obsolete]
    public abstract class ResultBase : IResultsAnalysisObjectObsolete, IEquatable<ResultBase>
    {
        private string name;

        private string memberName;

        private string loadTypeName;

        /// <summary>
        /// Each instance gets a fresh Guid, so two separately built results are unequal unless Id
        /// is set to match.
        /// </summary>
        public Guid Id { get; set; } = Guid.NewGuid();

        /// <summary>
        /// This default text stays until a non-blank description is assigned.
        /// </summary>
        private string loadTypeDescription = "Not specified";

        protected ResultBase()
        {
        }

        public string Name
        {
            get { return name; }
            // The setter is protected, so only subclasses set the name, and null or whitespace is
            // rejected.
            protected set { name = value.IsNotNullOrWhiteSpace(nameof(value)); }
        }

        public string MemberName
        {
            get { return memberName; }
            set { memberName = value.IsNotNullOrWhiteSpace(nameof(value)); }
        }

        public LoadGroup LoadGroup { get; set; }

        public string LoadTypeName
        {
            get { return loadTypeName; }
            set { loadTypeName = value.IsNotNullOrWhiteSpace(nameof(value)); }
        }

        public string LoadTypeDescription
        {
            get { return loadTypeDescription; }
            set { loadTypeDescription = value.IsNotNullOrWhiteSpace(nameof(value)); }
        }

        public CoordinateSystem CoordinateSystem { get; set; }

        #region Equals

        public bool Equals(ResultBase other)
        {
            return Equals(other, true);
        }

        /// <summary>
        /// After the reference check here, this calls the private overload with checkReference
        /// false, so the check is not repeated.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (EquatableHelp.CheckObjectReference(this, obj))
            {
                return true;
            }

            ResultBase other = obj as ResultBase;
            return other != null && Equals(other, false);
        }

        private bool Equals(ResultBase other, bool checkReference)
        {
            if (checkReference && EquatableHelp.CheckObjectReference(this, other))
            {
                return true;
            }

            if (ReferenceEquals(other, null))
            {
                return false;
            }

            // Id is compared first, so results with different Ids fail at once.
            return Equals(Id, other.Id) && Equals(Name, other.Name) && Equals(MemberName, other.MemberName) && Equals(LoadGroup, other.LoadGroup) && Equals(LoadTypeName, other.LoadTypeName) && Equals(LoadTypeDescription, other.LoadTypeDescription) && Equals(CoordinateSystem, other.CoordinateSystem);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        #endregion
    }
}
