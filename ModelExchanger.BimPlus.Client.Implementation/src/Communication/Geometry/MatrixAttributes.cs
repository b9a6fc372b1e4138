using System;

namespace ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry
{
    /// <summary>
    /// A placement matrix as it arrives: either as a compressed string or as its values (read by
    /// MatrixConverter, which sets one of the two).
    /// </summary>
    public sealed class MatrixAttributes
    {
        public string CompressedMatrix { get; set; }
        public UncompressedMatrix UncompressedMatrixValues { get; set; }

        /// <summary>
        /// The matrix values row by row. Only the uncompressed form can be read.
        /// </summary>
        public double[] Values
        {
            get
            {
                if (UncompressedMatrixValues == null)
                {
                    throw new NotSupportedException("The matrix arrived compressed; only uncompressed matrices can be read.");
                }

                return UncompressedMatrixValues.Values;
            }
        }
    }
}
