/*
 * Produces the per-object output record. It looks up a configuration by the object's runtime type,
 * converts the polyhedron to viewer geometry, and combines both with the object's id. The
 * configuration supplies the type and element-type values placed in the record.
 */
using System;
using GarveNor.CodeContracts;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.WebViewer.Models.Geometry;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Geometry
{
    public sealed class PolyederToThreeJsService : IPolyederToThreeJsService
    {
        private readonly IPolyederToThreeJsConverter toThreeJsConverter;
        private readonly IBimPlusObjectConfigurator configurator;

        public PolyederToThreeJsService(IBimPlusObjectConfigurator configurator, IPolyederToThreeJsConverter toThreeJsConverter)
        {
            this.toThreeJsConverter = toThreeJsConverter;
            this.configurator = Guard.IsNotNull(configurator, nameof(configurator));
        }

        public GeometryDataPerObject Transform(BimPlusObjectWithPolyeder bimPlusObjectWithPolyeder, uint[] colors)
        {
            Guard.IsNotNull(bimPlusObjectWithPolyeder, nameof(bimPlusObjectWithPolyeder));
            Guard.IsNotNull(colors, nameof(colors));
            Guard.HasAtLeastNElements(colors, 1, nameof(colors));
            // BimPlusId is nullable; this guard is what permits reading .Value when building the
            // record below.
            Guard.IsNotNull(bimPlusObjectWithPolyeder.BimPlusObject.BimPlusId, nameof(bimPlusObjectWithPolyeder.BimPlusObject.BimPlusId));


            // The configuration is resolved before any geometry work, so unsupported types fail
            // without converting geometry.
            var configuration = GetConfiguration(bimPlusObjectWithPolyeder);

            var threeJs = this.toThreeJsConverter.Convert(bimPlusObjectWithPolyeder.Polyeder, colors);
            var attributes = new AttributesGeometry(threeJs);

            return new GeometryDataPerObject(attributes, configuration.Type(), bimPlusObjectWithPolyeder.BimPlusObject.BimPlusId.Value, configuration.ElementType());

        }

        /// <summary>
        /// Looks up the configuration for the object's runtime type, not its declared interface. A
        /// null result becomes a NotSupportedException naming the object.
        /// </summary>
        private DataAccess.Contracts.IBimPlusObjectConfiguration GetConfiguration(BimPlusObjectWithPolyeder bimPlusObjectWithPolyeder)
        {
            var bimPlusObject = bimPlusObjectWithPolyeder.BimPlusObject;
            var configuration = this.configurator.GetConfiguration(bimPlusObject.GetType());
            if(configuration == null)
            {
                throw new NotSupportedException($"No class implementing IBimPlusObjectConfiguration is defined for {bimPlusObject.Name}. Cannot retrieve configuration data for given type.");
            }
            return configuration;
        }
    }
}
