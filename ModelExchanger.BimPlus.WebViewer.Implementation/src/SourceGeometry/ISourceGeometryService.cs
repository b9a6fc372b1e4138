/*
 * Contract for producing a Guid-to-Guid dictionary from BimPlus objects and an
 * analysis-to-structural Guid mapping.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.SourceGeometry
{
    public interface ISourceGeometryService
    {
        IReadOnlyDictionary<Guid, Guid> Create(IReadOnlyList<IBimPlusObject> objects, IReadOnlyDictionary<Guid, Guid> analysisToStructuralMapping);
    }
}
