/*
 * Validates and reads a surface member's thickness, with behaviour keyed on its distribution. A
 * constant distribution skips point validation and yields the first thickness; any other requires
 * its defining points to be among the surface's edge nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.AnalysisDataModel.Subtypes;
using ModelExchanger.Shared.Models.Interfaces;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Extensions
{
    public static class MemberThicknessExtensions
    {
        public static void CheckNodes<TPoint>(this MemberThickness<TPoint> thickness, IReadOnlyList<TPoint> edges)
            where  TPoint: ICoordinate
        {
            // Constant thickness has no defining points, so nothing is checked and nothing is
            // thrown.
            if (!thickness.IsConstantThickness())
            {
                // Points are matched with Equals, so an empty edge list fails here whenever
                // thickness varies.
                if (edges.All(point => !Equals(point, thickness.PointFirst)))
                {
                    throw new ArgumentException("Point 1 must be a node that is part of the surface definition");
                }
            
                if (edges.All(point => !Equals(point, thickness.PointSecond)))
                {
                    throw new ArgumentException("Point 2 must be a node that is part of the surface definition");
                }
            
                // Only the DirectionXY distribution uses a third point; other varying
                // distributions ignore PointThird.
                if (thickness.IsThreePointThickness() && edges.All(point => !Equals(point, thickness.PointThird)))
                {
                    throw new ArgumentException("Point 3 must be a node that is part of the surface definition");
                }
            }
        }

        public static Length GetConstantThickness<TPoint>(this MemberThickness<TPoint> thickness)
            where TPoint : ICoordinate
        {
            if (thickness.IsConstantThickness())
            {
                return thickness.ThicknessFirst;
            }

            // A varying thickness yields zero rather than throwing, indistinguishable from a real
            // zero thickness.
            return Length.Zero;
        }
        
        public static bool IsConstantThickness<TPoint>(this MemberThickness<TPoint> thickness)
            where TPoint : ICoordinate =>
            thickness.Distribution == SurfaceDistributionVarying.Constant;
        
        public static bool IsThreePointThickness<TPoint>(this MemberThickness<TPoint> thickness)
            where TPoint : ICoordinate =>
            thickness.Distribution == SurfaceDistributionVarying.DirectionXY;
    }
}
