/*
 * Contract for converting a BimPlus object into ChildObjectData under a given parent id.
 */
using System;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;

namespace ModelExchanger.BimPlus.WebViewer.Implementation.Objects
{
    public interface IObjectConverter
    {
        ChildObjectData ToChildObject(IBimPlusObject bimPlusObject, Guid parentId);
    }
}
