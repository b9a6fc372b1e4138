/*
 * Contract for collecting the attribute ids that apply to a collection of objects.
 */
using System;
using System.Collections.Generic;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Attributes
{
    public interface IAttributeGuidService
    {
        IReadOnlyList<Guid> GetAttributeIds(IReadOnlyCollection<IBimPlusObject> objects);
    }
}
