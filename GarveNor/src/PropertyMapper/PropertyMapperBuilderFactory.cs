/*
 * Gets property mapper builders from the service provider by closing IPropertyMapperBuilder<,>
 * over the model and output types, either generically or from runtime Type values.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.Extensions;

namespace GarveNor.PropertyMapper
{
    public class PropertyMapperBuilderFactory : IPropertyMapperBuilderFactory
    {
        private readonly IServiceProvider serviceProvider;

        public PropertyMapperBuilderFactory(IServiceProvider serviceProvider)
        {
            Guard.IsNotNull(serviceProvider, nameof(serviceProvider));

            this.serviceProvider = serviceProvider;
        }

        public IPropertyMapperBuilder<TModel, TOutput> GetPropertyMapperBuilder<TModel, TOutput>() => serviceProvider.GetService<IPropertyMapperBuilder<TModel, TOutput>>();

        /// <summary>
        /// The Type overload builds the closed interface with MakeGenericType and returns it as
        /// object, so callers must cast it themselves.
        /// </summary>
        public object GetPropertyMapperBuilder(Type typeModel, Type typeOutput) => serviceProvider.GetService(typeof(IPropertyMapperBuilder<,>).MakeGenericType(typeModel, typeOutput));
    }
}
