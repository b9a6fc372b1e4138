/*
 * Holds a curve action load that is not attached to a member. Its geometry comes from the Curves
 * list and the coordinate and segment strings, and its size comes from Value1 and Value2. It
 * exposes one ScaleValue through IBimPlusScalableLoad.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.BimPlus.DataAccess.Models.Subtypes;
using ModelExchanger.BimPlus.DataAccess.Models.Interfaces;

namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    public class BimPlusStructuralCurveActionFree : BimPlusObjectAbstract, IBimPlusScalableLoad
    {
        public BimPlusStructuralLoadCase LoadCase { get; set; }

        /// <summary>
        /// Gets or sets the name of the <see cref="LoadCase"/>. Should match Name of the <see cref="LoadCase"/>
        /// </summary>
        public string LoadCaseName { get; set; }

        /// <summary>
        /// Gets or sets collection of line curves.
        /// </summary>
        public IReadOnlyList<BimPlusCurve<BimPlusCoordinate>> Curves { get; set; }

        /// <summary>
        /// A null Value1 or Value2 counts as zero in ScaleValue.
        /// </summary>
        public double? Value1 { get; set; }

        public double? Value2 { get; set; }

        public ActionLoadType Type { get; set; }

        public string TypeOther { get; set; }

        public CurveDistribution Distribution { get; set; }

        public ActionDirection Direction { get; set; }

        public Validity Validity { get; set; }

        public double? ValidityFrom { get; set; }

        public double? ValidityTo { get; set; }

        public CoordinateSystem CoordinateSystem { get; set; }

        public Location Location { get; set; }

        public string CoordinatesX { get; set; }

        public string CoordinatesY { get; set; }

        public string CoordinatesZ { get; set; }

        public string Segments { get; set; }

        /// <summary>
        /// A uniform load uses only Value1, and any other distribution takes the larger absolute
        /// value of the two. For example, with Value1 = -3 and Value2 = 5, a varying load gives
        /// max(3, 5) = 5 and a uniform one gives 3.
        /// </summary>
        public double ScaleValue => Distribution == CurveDistribution.Uniform ? Math.Abs(Value1.GetValueOrDefault()) : Math.Max(Math.Abs(Value1.GetValueOrDefault()), Math.Abs(Value2.GetValueOrDefault()));

        public string DirectionVector1 { get; set; }

        public string DirectionVector2 { get; set; }
    }
}
