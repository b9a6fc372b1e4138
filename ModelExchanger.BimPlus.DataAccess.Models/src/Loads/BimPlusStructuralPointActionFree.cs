/*
 * A point load located by plain X, Y and Z coordinates, with no node or member reference, carrying
 * its value, direction, load case and validity range.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Loads
{
    using System;

    using Interfaces;

    using ModelExchanger.AnalysisDataModel.Enums;

    /// <summary>
    /// Represents one structural point action free.
    /// </summary>
    public class BimPlusStructuralPointActionFree : BimPlusObjectAbstract, IBimPlusScalableLoad
    {
        /// <inheritdoc />
        public double? Value { get; set; }
        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
        public BimPlusStructuralLoadCase LoadCase { get; set; }
        public string LoadCaseName { get; set; }
        public ActionLoadType Type { get; set; }
        public string TypeOther { get; set; }
        public ActionDirection Direction { get; set; }
        public Validity Validity { get; set; }
        /// <summary>
        /// ValidityFrom and ValidityTo are nullable, so either bound can be left unset.
        /// </summary>
        public double? ValidityFrom { get; set; }
        public double? ValidityTo { get; set; }
        public CoordinateSystem CoordinateSystem { get; set; }

        /// <summary>
        /// A missing Value counts as 0, so ScaleValue is 0 rather than an exception; a value of -4
        /// gives 4.
        /// </summary>
        public double ScaleValue => Math.Abs(Value.GetValueOrDefault());

        public string DirectionVector { get; set; }
    }
}
