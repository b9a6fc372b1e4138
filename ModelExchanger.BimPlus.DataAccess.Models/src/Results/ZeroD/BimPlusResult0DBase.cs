/*
 * Adds optional Guid links to the load type and the member on top of the shared result fields.
 * Both are plain nullable pass-throughs with no Guard call, unlike the base Id.
 */
using System;

using JetBrains.Annotations;

namespace ModelExchanger.BimPlus.DataAccess.Models.Results.ZeroD
{
    public class BimPlusResult0DBase : BimPlusResultBase
    {
        private Guid? loadTypeId;
        private Guid? memberId;

        [CanBeNull]
        public Guid? LoadTypeId
        {
            get => this.loadTypeId;
            set => this.loadTypeId = value;
        }

        [CanBeNull]
        public Guid? MemberId
        {
            get => this.memberId;
            set => this.memberId = value;
        }
    }
}
