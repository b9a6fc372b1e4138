/*
 * Fluent settings for one mapped property: current and obsolete content attribute ids, upload and
 * download switches, a relationship type, a location attribute key, an optional link to a
 * BimPlusApiObject property and a default value. Each setter returns this, so calls chain on from
 * BimPlusObjectConfiguration.Property. Settings tied to a single attribute are rejected when the
 * owning configuration is a collection configuration. That same flag sets the starting upload and
 * download values.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using GarveNor.CodeContracts;
using GarveNor.Exceptions;
using GarveNor.Extensions;
using GarveNor.FluentConfiguration;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Configurations
{
    public sealed class BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> :
        ObjectPropertyConfiguration<TObject, TValue, TConfiguration>, IBimPlusObjectPropertyConfiguration
        where TObject : class
        where TConfiguration : BimPlusObjectConfiguration<TObject>
    {
        private Guid contentAttributeId;
        private bool isWebViewerSpecific;
        private bool download;
        private bool upload;
        private string relationshipType;
        private string locationAttributeKey;
        /// <summary>
        /// Starts empty rather than null, so readers of ObsoleteContentAttributeIds can enumerate
        /// it without a check.
        /// </summary>
        private Guid[] obsoleteAttributeIds = Array.Empty<Guid>();
        private bool hasMappingWithBimPlusApiObjectProperty;
        private Func<BimPlusApiObject, object> mappingWithBimPlusApiObjectFunc;
        private List<ExpressionExtensions.ExpressionPartInfo> bimPlusApiObjectPropertyExpressionParts;
        private object defaultValue;
        private Func<TValue> defaultValueFactory;

        public BimPlusObjectPropertyConfiguration(Expression<Func<TObject, TValue>> propertyToConfigure, TConfiguration configuration) : base(
            propertyToConfigure, configuration)
        {
            // On plain object configurations a property starts with upload and download on; inside
            // a collection configuration both start off, and ShouldDownload or ShouldUpload cannot
            // turn them on.
            download = !((BimPlusObjectConfiguration<TObject>)objectConfiguration).IsCollectionConfiguration;
            upload = !((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration;
        }

        public Guid ContentAttributeId => contentAttributeId;

        /// <summary>
        /// Throws FluentConfigurationException inside a collection configuration; the id set here
        /// is what GetAllAttributesIds reports, unless it is Guid.Empty.
        /// </summary>
        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasContentAttributeId(Guid attributeId)
        {
            if (((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration)
            {
                throw new FluentConfigurationException("Attribute ID can only be configured for non-collection items.");
            }

            this.contentAttributeId = attributeId;
            return this;
        }

        public Guid[] ObsoleteContentAttributeIds => obsoleteAttributeIds;

        /// <summary>
        /// Replaces any earlier list instead of appending to it; a call with no arguments leaves an
        /// empty array.
        /// </summary>
        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasObsoleteContentAttributeId(
            params Guid[] attributeIds)
        {
            if (((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration)
            {
                throw new FluentConfigurationException(
                    "Obsolete attribute IDs can only be configured for non-collection items.");
            }

            this.obsoleteAttributeIds = attributeIds;
            return this;
        }

        public bool IsWebViewerSpecific => isWebViewerSpecific;

        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldBeWebViewerSpecific(bool value)
        {
            isWebViewerSpecific = value;
            return this;
        }

        public bool Download => download;

        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldDownload(bool enabled)
        {
            if (((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration)
            {
                // This check throws System.Exception rather than FluentConfigurationException, so
                // handlers written for the latter do not catch it.
                throw new Exception("Download can only be configured for non-collection items.");
            }

            download = enabled;

            return this;
        }

        public bool Upload => upload;

        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldUpload(bool enabled)
        {
            if (((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration)
            {
                throw new Exception("Upload can only be configured for non-collection items.");
            }

            upload = enabled;

            return this;
        }

        /// <summary>
        /// Relation properties are neither uploaded nor downloaded, but a later ShouldUpload or
        /// ShouldDownload call switches them back on, so the order of calls matters. No collection
        /// check is made here.
        /// </summary>
        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasRelation(string relationshipType)
        {
            this.relationshipType = Guard.IsNotNullOrWhiteSpace(relationshipType, nameof(relationshipType));
            upload = false;
            download = false;
            return this;
        }

        public bool IsRelation => !string.IsNullOrWhiteSpace(relationshipType);

        public string Relationship => relationshipType;

        public string LocationAttribute => locationAttributeKey;

        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasLocationAttribute(string key)
        {
            if (((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration)
            {
                throw new FluentConfigurationException(
                    "Location attribute can only be configured for non-collection items.");
            }

            locationAttributeKey = Guard.IsNotNullOrWhiteSpace(key, nameof(key));
            return this;
        }

        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> ShouldMapWithBimPlusApiObjectProperty<TPropertyValue>(
            Expression<Func<BimPlusApiObject, TPropertyValue>> mapping)
        {
            if (((BimPlusObjectConfiguration<TObject>) objectConfiguration).IsCollectionConfiguration)
            {
                throw new FluentConfigurationException(
                    "Mapping with a BimPlusApiObject property can only be configured for non-collection items.");
            }

            // The expression parts drive SetMappedBimPlusApiObjectPropertyValue, and the stored
            // delegate compiles the expression again on each read.
            bimPlusApiObjectPropertyExpressionParts = mapping.GetExpressionParts();
            mappingWithBimPlusApiObjectFunc = instance => mapping.Compile().Invoke(instance);
            hasMappingWithBimPlusApiObjectProperty = true;
            return this;
        }

        public bool IsMappedWithBimPlusApiObjectPropertyValue => hasMappingWithBimPlusApiObjectProperty;

        /// <summary>
        /// Precondition: a mapping must be configured, as IsMappedWithBimPlusApiObjectPropertyValue
        /// reports; otherwise the delegate is null and calling it throws NullReferenceException.
        /// </summary>
        public object GetMappedBimPlusApiObjectPropertyValue(BimPlusApiObject instance)
        {
            return mappingWithBimPlusApiObjectFunc(instance);
        }

        /// <summary>
        /// Without a mapping this does nothing. Otherwise it walks the parts in list order: each
        /// non-target part reads its property to step one level down, and the target part receives
        /// the value. For a path like x =&gt; x.A.B it reads A and sets B on the result. A null
        /// intermediate value makes the reflection call throw.
        /// </summary>
        public void SetMappedBimPlusApiObjectPropertyValue(BimPlusApiObject instance, object value)
        {
            if (bimPlusApiObjectPropertyExpressionParts is null)
            {
                return;
            }

            object currentInstance = instance;
            foreach (ExpressionExtensions.ExpressionPartInfo partInfo in bimPlusApiObjectPropertyExpressionParts)
            {
                if (partInfo.IsTarget)
                {
                    partInfo.Property.SetValue(currentInstance, value);
                    continue;
                }

                currentInstance = partInfo.Property.GetValue(currentInstance);
            }
        }

        /// <summary>
        /// A factory set by HasDefaultValue(Func) wins over a plain value and runs on each read;
        /// with neither one set the result is null.
        /// </summary>
        public object DefaultValue => defaultValueFactory != null ? defaultValueFactory() : defaultValue;

        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasDefaultValue(TValue value)
        {
            // Stored boxed as object, so DefaultValue can return it without knowing TValue.
            defaultValue = value;
            return this;
        }

        /// <summary>
        /// The default is made anew each time it is read, so every object that needs it gets its own.
        /// </summary>
        public BimPlusObjectPropertyConfiguration<TObject, TValue, TConfiguration> HasDefaultValue(Func<TValue> value)
        {
            defaultValueFactory = value;
            return this;
        }

        /// <inheritdoc />
        public override string ToString()
        {
            return $"PropertyConfiguration for {propertyInfo.Name} ({propertyInfo.PropertyType.Name}) on {propertyInfo.DeclaringType.Name}";
        }
    }
}
