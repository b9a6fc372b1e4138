/*
 * Holds one solid as lists of points, edges and faces, with an optional Radius CountArray and an
 * ID. Clone and BaseClone build a new object by cloning each list element, while ShallowClone
 * shares the lists with its source. SetSpecialColor stores a colour inside Radius under negative
 * keys, and MultiplyWithMatrix moves the points with a 3x4 affine matrix.
 */
using ModelExchanger.BimPlus.Client.Models;
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models
{
    [Serializable]
    public sealed class BimPlusBytePolyeder : ICloneable
    {
        private CountArray m_Radius;
        private CountArray m_Bendingrolle;

        /// <summary>
        /// These lists are public fields, so callers can replace or null them; BaseClone checks
        /// each one for null before copying.
        /// </summary>
        public List<BimPlusGeometryPoint> point;
        public List<BimPlusGeometryEdge> edge;
        public List<BimPlusGeometryFace> face;

        public Guid ID;

        public CountArray Radius
        {
            get { return m_Radius; }
            set { m_Radius = value; }
        }

        public CountArray Bendingrolle
        {
            get { return m_Bendingrolle; }
            set { m_Bendingrolle = value; }
        }

        #region ...ctor()...

        public BimPlusBytePolyeder()
        {
            point = new List<BimPlusGeometryPoint>();
            edge = new List<BimPlusGeometryEdge>();
            face = new List<BimPlusGeometryFace>();

            m_Radius = null;
            m_Bendingrolle = null;

            ID = Guid.Empty;
        }

        #endregion ...ctor()...

        /// <summary>
        /// Joins the three element counts with semicolons; for example, 8 points, 12 edges and 6
        /// faces give "8;12;6". Solids with the same counts share a key even when their coordinates
        /// differ.
        /// </summary>
        public string CompareKey
        {
            get
            {
                return point.Count.ToString() + ";" +
                       edge.Count.ToString() + ";" +
                       face.Count.ToString();
            }
        }

        /// <summary>
        /// Splits the colour into its four bytes, lowest first, under keys -1 to -4. For example,
        /// 0x11223344 stores 68 at -1, 51 at -2, 34 at -3 and 17 at -4. Radius is created on first
        /// use. A negative key that already exists has its value replaced rather than added again,
        /// so calling this twice keeps only the last colour.
        /// </summary>
        public void SetSpecialColor(uint color)
        {
            if (Radius == null) Radius = new CountArray();
            Radius.AddCountObject(-1, color & 0xff);
            Radius.AddCountObject(-2, (color >> 8) & 0xff);
            Radius.AddCountObject(-3, (color >> 16) & 0xff);
            Radius.AddCountObject(-4, (color >> 24) & 0xff);
        }

        #region ...GEOMETRY...

        #region ...clone...

        public object BaseClone()
        {
            var poly = new BimPlusBytePolyeder();
            if (point != null)
            {
                // Setting the capacity up front avoids regrowing the list while adding. A null
                // source list leaves the copy with the empty list from the constructor.
                poly.point.Capacity = point.Count;
                for (var i = 0; i < point.Count; i++)
                {
                    poly.point.Add((BimPlusGeometryPoint)point[i].Clone());
                }
            }
            if (edge != null)
            {

                poly.edge.Capacity = edge.Count;
                for (var i = 0; i < edge.Count; i++)
                {
                    poly.edge.Add((BimPlusGeometryEdge)edge[i].Clone());
                }
            }
            if (face != null)
            {
                poly.face.Capacity = face.Count;
                for (var i = 0; i < face.Count; i++)
                {
                    poly.face.Add((BimPlusGeometryFace)face[i].Clone());
                }
            }
            poly.ID = ID;
            // Radius is copied through CountArray.Clone when present, so the copy does not share
            // its counter and value lists with the source.
            if (m_Radius != null) poly.m_Radius = (CountArray)m_Radius.Clone();

            return poly;

        }

        /// <summary>
        /// The new object reuses the same list and Radius instances, so adding a point to or
        /// transforming one object also changes the other.
        /// </summary>
        public object ShallowClone()
        {
            return new BimPlusBytePolyeder()
            {
                point = point,
                edge = edge,
                face = face,
                ID = ID,
                m_Radius = m_Radius
            };
        }

        #endregion ...clone...

        #region ...clone...

        public object Clone()
        {
            return BaseClone();
        }

        #endregion ...clone...

        /// <summary>
        /// Transforms all the points of the polyeder with the given matrix.
        /// </summary>
        /// <param name="values">The first twelve values of the transformation matrix, row by row.</param>
        public void MultiplyWithMatrix(double[] values)
        {
            // A null matrix leaves the points unchanged. A non-null array needs at least twelve
            // entries, or the indexing below throws IndexOutOfRangeException.
            if (values != null)
            {
                double m11 = values[0];
                double m12 = values[1];
                double m13 = values[2];
                double m14 = values[3];
                double m21 = values[4];
                double m22 = values[5];
                double m23 = values[6];
                double m24 = values[7];
                double m31 = values[8];
                double m32 = values[9];
                double m33 = values[10];
                double m34 = values[11];

                for (var i = 0; i < point.Count; i++)
                {
                    BimPlusGeometryPoint p = this.point[i];
                    // The old coordinates are copied first so that each new coordinate uses the
                    // original X, Y and Z. For example, the identity rotation with m14 = 5 turns
                    // (1,2,3) into (6,2,3).
                    double X = p.X;
                    double Y = p.Y;
                    double Z = p.Z;

                    p.X = m11 * X + m12 * Y + m13 * Z + m14;
                    p.Y = m21 * X + m22 * Y + m23 * Z + m24;
                    p.Z = m31 * X + m32 * Y + m33 * Z + m34;
                }
            }
        }

        #endregion ...GEOMETRY...     
    }
}
