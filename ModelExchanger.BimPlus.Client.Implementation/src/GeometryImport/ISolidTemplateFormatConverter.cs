/*
 * Contract for turning geometry objects into solid data. Convert pairs the objects with template
 * responses to produce solid templates with their transformations, while ConvertToPolyeders
 * returns a dictionary of polyeders keyed by Guid.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.Client.Implementation.Communication.Geometry;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Client.Models.GeometryTemplate;

namespace ModelExchanger.BimPlus.Client.Implementation.GeometryImport
{
    public interface ISolidTemplateFormatConverter
    {
        IReadOnlyList<SolidTemplateAndTransformations> Convert(IReadOnlyList<GeometryObject> geometryObjects, IReadOnlyList<TemplateResponse> template);
        IReadOnlyDictionary<Guid, BimPlusBytePolyeder> ConvertToPolyeders(IReadOnlyList<GeometryObject> geometryObjects);
    }
}
