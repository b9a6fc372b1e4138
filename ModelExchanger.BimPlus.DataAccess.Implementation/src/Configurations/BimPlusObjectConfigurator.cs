/*
 * Indexes the given object configurations by element type, so a configuration can be fetched from
 * the element type Guid of an object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarveNor.FluentConfiguration;
using ModelExchanger.BimPlus.DataAccess.Contracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    public class BimPlusObjectConfigurator : ObjectConfigurator<IBimPlusObjectConfiguration>,
        IBimPlusObjectConfigurator
    {
        private readonly Dictionary<Guid, IBimPlusObjectConfiguration> _guidMappings;

        public BimPlusObjectConfigurator(IReadOnlyList<IBimPlusObjectConfiguration> configurations) : base(
            configurations)
        {
            // ToDictionary throws ArgumentException when two configurations share an element type,
            // including two that never set one and so both hold Guid.Empty.
            _guidMappings = Configurations.ToDictionary(x => x.ElementType(), x => x);
        }

        public IBimPlusObjectConfiguration GetConfiguration(Guid elementType)
        {
            if (!_guidMappings.ContainsKey(elementType))
            {
                throw new ArgumentException(
                    $"No type has been configured with element type {elementType}");
            }

            return _guidMappings[elementType];
        }
    }
}
