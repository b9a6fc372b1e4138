/*
 * Id of a related structural object. It is set once in the constructor after Guard.IsNotEmpty
 * checks it, and the Name is fixed.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor;

namespace ModelExchanger.BimPlus.DataAccess.Models.Subtypes
{
    public sealed class BimPlusRelatedObjectId : IHasIdName
    {
        public BimPlusRelatedObjectId(Guid id)
        {
            Id = Guard.IsNotEmpty(id, nameof(id));
        }

        public Guid Id { get; }
        public string Name => "Related structural object";
    }
}
