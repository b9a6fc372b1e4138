/*
 * Imports a list of child records by passing each one to the child importer. The resulting objects
 * keep the input order and count. ToList runs every import at once, so a failure on any record
 * surfaces from this call.
 */
#region Using Directives
using System.Collections.Generic;
using System.Linq;
using ModelExchanger.BimPlus.WebViewer.Contracts;
using ModelExchanger.BimPlus.DataAccess.Models;
using ModelExchanger.BimPlus.WebViewer.Models.Data;
using GarveNor.CodeContracts;
#endregion

namespace ModelExchanger.BimPlus.WebViewer.Implementation
{
    public sealed class ObjectDataImporter : IObjectDataImporter
    {
        private readonly IChildObjectDataImporter childReader = default;

        public ObjectDataImporter(IChildObjectDataImporter childReader)
        {
            this.childReader = Guard.IsNotNull(childReader, nameof(childReader));
        }

        public IReadOnlyList<IBimPlusObject> Import(IReadOnlyList<ChildObjectData> childObjects)
        {
            Guard.IsNotNull(childObjects, nameof(childObjects));
            return childObjects.Select(child => childReader.Import(child)).ToList();
        }
    }
}
