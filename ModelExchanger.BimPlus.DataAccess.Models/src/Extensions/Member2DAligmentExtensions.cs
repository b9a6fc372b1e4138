/*
 * Maps the analysis model's 2D member alignment onto the geometry library's surface alignment, one
 * value to one, and throws on anything else.
 */
namespace ModelExchanger.BimPlus.DataAccess.Models.Extensions
{
    using System;
    using ModelExchanger.AnalysisDataModel.Enums;
    using Infrastructure.Geometry.Enums;

    public static class Member2DAligmentExtensions
    {
        /// <summary>
        /// Throws ArgumentOutOfRangeException for any value other than Middle, Top or Bottom.
        /// </summary>
        public static SurfaceAlignment ToGeometrySurfaceAlignment(this Member2DAlignment value)
        {
            switch (value)
            {
                // Centre is the only value whose name changes: it becomes Middle.
                case Member2DAlignment.Centre:
                    return SurfaceAlignment.Middle;

                case Member2DAlignment.Top:
                    return SurfaceAlignment.Top;

                case Member2DAlignment.Bottom:
                    return SurfaceAlignment.Bottom;

                default:
                    // Unmapped values, such as an integer cast to the enum, stop the conversion
                    // here instead of falling back to a default alignment.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
