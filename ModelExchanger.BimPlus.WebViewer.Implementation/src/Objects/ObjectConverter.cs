/*
 * Converts an object into a child record under a given parent, for objects whose runtime type has
 * a configuration. The parent id must be non-empty and the object's BimPlusId must be set,
 * otherwise the guards throw. Attributes come from the attribute service, and each call creates a
 * new Guid for the record. Objects of unconfigured types produce null.
 */
#region Using Directives
using System;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;
using GarveNor.CodeContracts;
#endregion

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Objects
{
    public sealed class ObjectConverter : IObjectConverter
    {
        private readonly IBimPlusObjectConfigurator configurator = default;
        private readonly IObjectAttributeService objectAttributeService = default;
        public ObjectConverter(IBimPlusObjectConfigurator configurator, IObjectAttributeService objectAttributeService)
        {
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
            this.objectAttributeService = Guard.IsNotNull(objectAttributeService, nameof(objectAttributeService));
        }

        public ChildObjectData ToChildObject(IBimPlusObject bimPlusObject, Guid parentId)
        {
            Guard.IsNotNull(bimPlusObject, nameof(bimPlusObject));
            Guard.IsNotEmpty(parentId, nameof(parentId));
            Guard.IsNotNull(bimPlusObject.BimPlusId, nameof(bimPlusObject.BimPlusId));
            var bimPlusId = bimPlusObject.BimPlusId.Value;

            // Configuration is looked up by runtime type, not by a declared interface type.
            if (configurator.HasConfigurationFor(bimPlusObject.GetType()))
            {
                var configuration = configurator.GetConfiguration(bimPlusObject.GetType());
                var attributes = objectAttributeService.GetAttributes(bimPlusObject, configuration);

                var obj = new ChildObjectData(configuration.ElementType(), bimPlusId, parentId, configuration.Type(), Guid.NewGuid(), attributes);
                return obj;
            }

            // The null-forgiving null tells callers that unconfigured types give no record, so
            // callers must check for null.
            return null!;
        }
    }
}
