using AutoMapper;
using UnitsNet;

using ModelExchanger.AnalysisDataModel.Subtypes.CrossSectionShape;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes.CrossSectionShape;

namespace ModelExchanger.BimPlus.Conversion.Implementation.AutoMapperProfiles.CrossSectionShape
{
    public sealed class BimPlusPoint2DProfile:Profile
    {
        public BimPlusPoint2DProfile()
        {
            // Coordinates are copied by name both ways, as metres; a point is immutable, so the
            // reverse map builds it.
            this.CreateMap<Point2D, BimPlusPoint2D>()
                .ReverseMap()
                .ConstructUsing(source => new Point2D(Length.FromMeters(source.CoordinateX), Length.FromMeters(source.CoordinateY)));
        }
    }
}
