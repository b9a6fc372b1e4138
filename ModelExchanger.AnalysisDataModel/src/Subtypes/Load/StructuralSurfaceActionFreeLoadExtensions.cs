/*
 * Reads the load magnitudes of the three free surface load kinds as plain numbers in kilonewtons
 * per square metre. Q1 gives the first value of every kind, Q2 the second and Q3 the third,
 * returning null where a kind has no such value. GetScale takes the largest absolute value. A null
 * definition yields 0 or null rather than an exception, while any other implementation of the
 * interface throws NotSupportedException.
 */
using System;
using System.Linq;
using ModelExchanger.AnalysisDataModel.Extensions;
using ModelExchanger.Shared.Models.Loads;
using UnitsNet;

namespace ModelExchanger.AnalysisDataModel.Subtypes.Load
{
    public static class StructuralSurfaceActionFreeLoadExtensions
    {
        /// <summary>
        /// A missing point load reads as 0 rather than throwing.
        /// </summary>
        public static double GetLoadValue(LoadInPointShared<Coordinate> value)
        {
            if (value == null)
            {
                return 0;
            }
            return GetLoadValue(value.Value);
        }

        public static double GetLoadValue(Pressure value)
        {
            // Converts from whatever unit the pressure holds, so 5000 N/m² returns 5.
            return value.KilonewtonsPerSquareMeter;
        }

        public static double GetLoadValueQ1(this IStructuralSurfaceActionFreeLoad loadDefinition)
        {
            if (loadDefinition == null)
            {
                return 0;
            }
            
            // The uniform kind has a single value, which serves as Q1.
            if (loadDefinition is StructuralSurfaceActionFreeLoadUniform loadUniform)
            {
                return GetLoadValue(loadUniform.Value);
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadOneDirection loadOneDirection)
            {
                return GetLoadValue(loadOneDirection.ValueFirst);
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadTwoDirections loadTwoDirections)
            {
                return GetLoadValue(loadTwoDirections.ValueFirst);
            }
            // Reached only by an implementation of the interface other than the three handled
            // kinds.
            throw new NotSupportedException();
        }

        public static double? GetLoadValueQ2(this IStructuralSurfaceActionFreeLoad loadDefinition)
        {
            if (loadDefinition == null)
            {
                return null;
            }

            // A uniform load has no second value, so null is returned rather than 0.
            if (loadDefinition is StructuralSurfaceActionFreeLoadUniform loadUniform)
            {
                return null;
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadOneDirection loadOneDirection)
            {
                return GetLoadValue(loadOneDirection.ValueSecond);
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadTwoDirections loadTwoDirections)
            {
                return GetLoadValue(loadTwoDirections.ValueSecond);
            }
            throw new NotSupportedException();
        }

        public static double? GetLoadValueQ3(this IStructuralSurfaceActionFreeLoad loadDefinition)
        {
            if (loadDefinition == null)
            {
                return null;
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadUniform loadUniform)
            {
                return null;
            }

            // Only the two-direction kind carries a third value.
            if (loadDefinition is StructuralSurfaceActionFreeLoadOneDirection loadOneDirection)
            {
                return null;
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadTwoDirections loadTwoDirections)
            {
                return GetLoadValue(loadTwoDirections.ValueThird);
            }
            throw new NotSupportedException();
        }

        public static double GetScale(this IStructuralSurfaceActionFreeLoad loadDefinition)
        {
            if (loadDefinition == null)
            {
                // The scale of a missing definition is 0, matching Q1 rather than the null
                // returned by Q2 and Q3.
                return 0;
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadUniform loadUniform)
            {
                return Math.Abs(GetLoadValue(loadUniform.Value));
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadOneDirection loadOneDirection)
            {
                // Signs are dropped before taking the maximum, so values -3 and 2 kN/m² give a
                // scale of 3.
                var values = new[]
                    {
                        Math.Abs(GetLoadValue(loadOneDirection.ValueFirst)),
                        Math.Abs(GetLoadValue(loadOneDirection.ValueSecond))
                    };
                return values.Max();
            }

            if (loadDefinition is StructuralSurfaceActionFreeLoadTwoDirections loadTwoDirections)
            {
                // The same rule applies over three values: -1, 4 and -6 give 6.
                var values = new[]
                    {
                        Math.Abs(GetLoadValue(loadTwoDirections.ValueFirst)),
                        Math.Abs(GetLoadValue(loadTwoDirections.ValueSecond)),
                        Math.Abs(GetLoadValue(loadTwoDirections.ValueThird)),
                    };
                return values.Max();
            }
            throw new NotSupportedException();
        }
    }
}
