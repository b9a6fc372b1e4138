/*
 * Builds a MemberThickness<TPoint> in one of three forms: constant, two points along a varying
 * distribution, or three points for DirectionXY. Each WithThickness overload sets the distribution
 * together with the values that form needs, and CreateModel picks the matching constructor from
 * the distribution alone. Plain numbers are read as millimeters.
 */
using System;

using GarveNor.CodeContracts;
using GarveNor.DataBuilders;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;

using UnitsNet;
using UnitsNet.Units;

namespace ModelExchanger.AnalysisDataModel.DataBuilders.SubTypes
{
    public sealed class MemberThicknessBuilder<TPoint> : BuilderBase<MemberThickness<TPoint>, MemberThicknessBuilder<TPoint>>
        where TPoint : ICoordinate
    {
        /// <summary>
        /// All three thicknesses start at 200 mm. The constant form uses only the first.
        /// </summary>
        private Length thickness1 = Length.FromMillimeters(200);
        private Length thickness2 = Length.FromMillimeters(200);
        private Length thickness3 = Length.FromMillimeters(200);

        private TPoint point1;
        private TPoint point2;
        private TPoint point3;
        /// <summary>
        /// Without any WithThickness call, this holds the enum's default value, and that value
        /// alone decides which constructor CreateModel uses.
        /// </summary>
        private SurfaceDistributionVarying distribution;

        protected override string NamePrefix => "Thick";

        /// <summary>
        /// Any distribution other than Constant or DirectionXY goes to the two-point constructor.
        /// </summary>
        protected override MemberThickness<TPoint> CreateModel()
        {
            if (distribution == SurfaceDistributionVarying.Constant)
            {
                return new MemberThickness<TPoint>(thickness1);
            }
            if (distribution == SurfaceDistributionVarying.DirectionXY)
            {
                return new MemberThickness<TPoint>(point1, thickness1, point2, thickness2, point3, thickness3);
            }
            return new MemberThickness<TPoint>(distribution, point1, thickness1, point2, thickness2);
        }

        /// <summary>
        /// Keeps any points set earlier, but the constant form ignores them.
        /// </summary>
        public MemberThicknessBuilder<TPoint> WithThickness(double value)
        {
            thickness1 = Length.FromMillimeters(value);
            distribution = SurfaceDistributionVarying.Constant;
            return this;
        }

        public MemberThicknessBuilder<TPoint> WithThickness(Length value)
        {
            thickness1 = value;
            distribution = SurfaceDistributionVarying.Constant;
            return this;
        }

        /// <summary>
        /// Rejects Constant and DirectionXY with an ArgumentException, since those have their own
        /// overloads. The third point and thickness are reset so values left from a three-point
        /// call do not carry over. For example, (d, 150, p1, 300, p2) stores 150 mm at p1 and 300
        /// mm at p2.
        /// </summary>
        public MemberThicknessBuilder<TPoint> WithThickness(SurfaceDistributionVarying distribution, double thickness1, TPoint point1, double thickness2, TPoint point2)
        {
            Guard.IsTrue<ArgumentException>(distribution != SurfaceDistributionVarying.Constant && distribution != SurfaceDistributionVarying.DirectionXY,
                $"Distribution can not be {SurfaceDistributionVarying.Constant} or {SurfaceDistributionVarying.DirectionXY}");
            this.distribution = distribution;
            this.thickness1 = Length.FromMillimeters(thickness1);
            this.point1 = point1;
            this.thickness2 = Length.FromMillimeters(thickness2);
            this.point2 = point2;
            this.thickness3 = Length.FromMillimeters(0);
            this.point3 = default(TPoint);
            return this;
        }

        /// <summary>
        /// Always selects DirectionXY, with one thickness per point, each given in millimeters.
        /// </summary>
        public MemberThicknessBuilder<TPoint> WithThickness(double thickness1, TPoint point1, double thickness2, TPoint point2,
            double thickness3, TPoint point3)
        {
            distribution = SurfaceDistributionVarying.DirectionXY;
            this.thickness1 = Length.FromMillimeters(thickness1);
            this.point1 = point1;
            this.thickness2 = Length.FromMillimeters(thickness2);
            this.point2 = point2;
            this.thickness3 = Length.FromMillimeters(thickness3);
            this.point3 = point3;
            return this;
        }
    }
}
