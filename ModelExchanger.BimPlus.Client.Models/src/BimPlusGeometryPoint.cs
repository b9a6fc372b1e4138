/*
 * Mutable 3D point whose Clone builds a new point with the same coordinates, so changing the copy
 * leaves the original untouched.
 */
using System;

namespace ModelExchanger.BimPlus.Client.Models
{
    /// <summary>
    /// Point of a byte polyeder, in millimetres.
    /// </summary>
    [Serializable]
    public class BimPlusGeometryPoint : ICloneable
    {
        /// <summary>
        /// Leaves X, Y and Z at zero until they are set.
        /// </summary>
        public BimPlusGeometryPoint()
        {
        }

        public BimPlusGeometryPoint(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public object Clone()
        {
            return new BimPlusGeometryPoint(X, Y, Z);
        }
    }
}
