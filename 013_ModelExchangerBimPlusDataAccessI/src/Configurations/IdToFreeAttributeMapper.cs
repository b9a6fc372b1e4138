using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
#nullable enable
    public sealed partial class IdToFreeAttributeMapper : IIdToFreeAttributeMapper
    {
        /// <summary>
        /// Lookup from an identifier to its free attribute; Guid keys allow one attribute per
        /// identifier.
        /// </summary>
        private readonly Dictionary<Guid, BimPlusApiFreeAttribute> dictionary;
    }
}
