using AutoMapper;

namespace GarveNor.Converters
{
    /// <summary>
    /// Implementation of AutoMappers type converter and intended to be used when we need to use custom implementation.
    /// </summary>
    public class BaseTypeConverter<TFrom, TTo> : ITypeConverter<TFrom, TTo>
    {
        private readonly IModelConverter<TFrom, TTo> _modelConvertor;

        public BaseTypeConverter(IModelConverter<TFrom, TTo> modelConvertor)
        {
            _modelConvertor = modelConvertor;
        }

        public TTo Convert(TFrom source, TTo destination, ResolutionContext context)
        {
            return _modelConvertor.Convert(source, destination);
        }
    }
}
