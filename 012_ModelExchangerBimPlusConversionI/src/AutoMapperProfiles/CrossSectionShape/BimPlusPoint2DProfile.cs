using AutoMapper;

using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.CrossSectionShape
{
    public sealed class BimPlusPoint2DProfile:Profile
    {
        public BimPlusPoint2DProfile()
        {
            // Coordinates are copied by name both ways, with no unit conversion applied.
            this.CreateMap<Point2D, BimPlusPoint2D>()
                .ReverseMap();
        }
    }
}
