/*
 * Pairs a project offset with read-only polyeders keyed by Guid. The constructor keeps the given
 * dictionary reference, so changes made to it through another reference also show through
 * PolyederDictionary.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;

namespace ModelExchanger.BimPlus.Client.Models
{
    public sealed class BimPlusGeometryPolyederDictionary
    {
        public BimPlusGeometryPolyederDictionary(BimPlusProjectOffset projectOffSet, IReadOnlyDictionary<Guid, BimPlusBytePolyeder> polyederDictionary)
        {
            this.ProjectOffSet = projectOffSet;
            this.PolyederDictionary = polyederDictionary;
        }

        public BimPlusProjectOffset ProjectOffSet { get; }
        public IReadOnlyDictionary<Guid, BimPlusBytePolyeder> PolyederDictionary { get; }
    }
}
