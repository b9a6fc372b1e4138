/*
 * Decodes a mesh blob's Base64 Picture into a BimPlusBytePolyeder, using the decompression service
 * that the injected factory returns for the blob's Compress code. Exceptions from the decompressor
 * become null, which the callers treat as a geometry to skip.
 */
using System;
using GarveNor.CodeContracts;
using GarveNor.IOC.Patterns;
using ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry;
using ModelExchanger.BimPlus.Client.Models;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport.MeshBlob
{
    public sealed class PolyederExtraction : IPolyederExtraction
    {
        private readonly IFactoryEnum<BinaryCompress, IDecompressionService> decompressionFactory;

        public PolyederExtraction(IFactoryEnum<BinaryCompress, IDecompressionService> decompressionFactory)
        {
            this.decompressionFactory = Guard.IsNotNull(decompressionFactory, nameof(decompressionFactory));
        }

        public BimPlusBytePolyeder Extract(IMeshBlobTemplate geometryInput)
        {
            Guard.IsNotNull(geometryInput, nameof(geometryInput));

            // Base64 decoding sits outside the try, so a malformed or null Picture throws to the
            // caller instead of returning null.
            var picture = Convert.FromBase64String(geometryInput.Picture);
            // A missing Compress code defaults to 1 before the cast.
            var compress = (BinaryCompress) (geometryInput.Compress ?? 1);

            var decompressor = decompressionFactory.GetService(compress);

            try
            {
                return decompressor.Decompress<BimPlusBytePolyeder>(picture);
            }
            catch
            {
                return null;
            }
        }
    }
}
