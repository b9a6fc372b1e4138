/*
 * Shared identity and context for analysis results: id, name, member name, load group, load type
 * name and coordinate system. The Id and string setters pass each value through a Guard call and
 * store what it returns. Until a setter runs, the fields keep their defaults, an empty Guid and
 * null strings, even for MemberName and LoadTypeName, which are marked NotNull.
 */
using System;

using GarveNor;
using GarveNor.CodeContracts;

using JetBrains.Annotations;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Enums.Results;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results
{
    public class BimPlusResultBase : IHasIdName
    {
        private Guid id;
        private string name;
        private string memberName;
        private string loadTypeName;

        public Guid Id
        {
            get => this.id;
            // Guard.IsNotEmpty is applied to the Guid, so an object made without setting Id still
            // holds Guid.Empty.
            set => this.id = Guard.IsNotEmpty(value, nameof(value));
        }

        public string Name
        {
            get => this.name;
            set => this.name = Guard.IsNotNullOrWhiteSpace(value, nameof(value));
        }

        [NotNull]
        public string MemberName
        {
            get => this.memberName;
            set => this.memberName = Guard.IsNotNullOrWhiteSpace(value, nameof(value));
        }

        public LoadGroup LoadGroup { get; set; }

        [NotNull]
        public string LoadTypeName
        {
            get => this.loadTypeName;
            set => this.loadTypeName = Guard.IsNotNullOrWhiteSpace(value, nameof(value));
        }

        public CoordinateSystem CoordinateSystem { get; set; }
    }
}
