using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models.Constants;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
#nullable enable
    public sealed partial class IdToFreeAttributeMapper : IIdToFreeAttributeMapper
    {
        /// <summary>
        /// Lookup from an identifier to its free attribute; Guid keys allow one attribute per
        /// identifier.
        /// </summary>
        private readonly Dictionary<Guid, BimPlusApiFreeAttribute> dictionary =
            // Every content attribute id the configurations use is a Guid constant of these two
            // classes; the constant's name is the attribute's name.
            typeof(MapperConstants).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Concat(typeof(NonBimPlusMapperConstants).GetProperties(BindingFlags.Public | BindingFlags.Static))
                .Where(p => p.PropertyType == typeof(Guid))
                .GroupBy(p => (Guid)p.GetValue(null)!)
                .ToDictionary(g => g.Key, g => new BimPlusApiFreeAttribute { Id = g.Key, Name = g.First().Name });
    }
}
