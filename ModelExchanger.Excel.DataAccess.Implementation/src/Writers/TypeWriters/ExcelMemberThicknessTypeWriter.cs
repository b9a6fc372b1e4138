/*
 * Formats a member thickness for export in millimetres for Metric and in inches for any other unit
 * system. The distribution string stored on the thickness chooses the layout. Constant gives one
 * bare number, DirectionXY gives three "point:thickness" pairs joined by semicolons, and every
 * other distribution gives two pairs. A null value returns null, but the instance must be non-null
 * and must be an ExcelStructuralSurfaceMember.
 */
namespace ModelExchanger.Excel.DataAccess.Implementation.Writers.TypeWriters
{
    using System;

    using GarveNor.CodeContracts;
    using GarveNor.Extensions;
    using GarveNor.Mappers;

    using ModelExchanger.AnalysisDataModel.Enums;
    using ModelExchanger.Excel.DataAccess.Models.StructuralElements;
    using ModelExchanger.Excel.DataAccess.Models.Subtypes;

    using UnitsNet;

    public sealed class ExcelMemberThicknessTypeWriter : IExcelTypeWriter
    {
        private readonly IEnumMapper enumMapper;

        public ExcelMemberThicknessTypeWriter(IEnumMapper enumMapper)
        {
            this.enumMapper = enumMapper.IsNotNull(nameof(enumMapper));
        }

        public Type ExcelType => typeof(ExcelMemberThickness);

        public object GetValueToWrite(object instance, object value, SystemOfUnits unitSystem)
        {
            instance.IsNotNull(nameof(instance));
            unitSystem.IsDefined(nameof(unitSystem));
            if (value == null)
            {
                return null;
            }

            // This check only guards the row type. The layout depends on the thickness alone.
            instance.IsOfType<ExcelStructuralSurfaceMember>(nameof(instance));
            ExcelMemberThickness thickness = value.IsOfType<ExcelMemberThickness>(nameof(value));
            // The distribution is read from the thickness object, not from the row.
            var distribution = this.enumMapper.StringToEnum<SurfaceDistributionVarying>(thickness.Distribution);
            if (distribution == SurfaceDistributionVarying.Constant)
            {
                // ThicknessFirst must hold a value, since .Value on an empty nullable throws
                // InvalidOperationException. For example, 0.25 m gives "250".
                return this.ConversionImperialMetricForExport(thickness.ThicknessFirst.Value, unitSystem).ToInvariantCultureString();
            }

            if (distribution == SurfaceDistributionVarying.DirectionXY)
            {
                // Each point label is written as it is, followed by its converted thickness.
                // ThicknessSecond and ThicknessThird must also hold values here.
                return thickness.PointFirst + ":" + this.ConversionImperialMetricForExport(thickness.ThicknessFirst.Value, unitSystem).ToInvariantCultureString() + ";" +
                       thickness.PointSecond + ":" + this.ConversionImperialMetricForExport(thickness.ThicknessSecond.Value, unitSystem).ToInvariantCultureString() + ";" +
                       thickness.PointThird + ":" + this.ConversionImperialMetricForExport(thickness.ThicknessThird.Value, unitSystem).ToInvariantCultureString();
            }

            // This covers any distribution other than Constant and DirectionXY, and only the first
            // two points are used.
            return thickness.PointFirst + ":" + this.ConversionImperialMetricForExport(thickness.ThicknessFirst.Value, unitSystem).ToInvariantCultureString() + ";" +
                   thickness.PointSecond + ":" + this.ConversionImperialMetricForExport(thickness.ThicknessSecond.Value, unitSystem).ToInvariantCultureString();
        }

        /// <summary>
        /// For example, a length of 0.0254 m gives 25.4 for Metric and 1 for any other system.
        /// </summary>
        private double ConversionImperialMetricForExport(Length input, SystemOfUnits unit)
        {
            return unit == SystemOfUnits.Metric ? input.Millimeters : input.Inches;
        }
    }
}
