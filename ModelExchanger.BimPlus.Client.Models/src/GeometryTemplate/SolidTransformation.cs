/*
 * One solid's Guid, type string and matrix values, kept as given. The number of matrix entries is
 * not checked here.
 */
using System;
using System.Collections.Generic;

namespace ModelExchanger.BimPlus.Client.Models.GeometryTemplate
{
    public sealed class SolidTransformation
    {
        public SolidTransformation(Guid id, string type, IReadOnlyList<double> matrix)
        {
            Id = id;
            Matrix = matrix;
            Type = type;
        }

        public string Type { get; }
        public Guid Id { get; }
        public IReadOnlyList<double> Matrix { get; }
    }
}
