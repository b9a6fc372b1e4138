/*
 * Supplies solid geometries keyed by object Id for a topology and revision, asking the client only
 * when at least one given object has the solid element type; BimPlusReader then copies each
 * geometry onto the object with that Id.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using System.Threading;
    using System.Threading.Tasks;
    using ModelExchanger.BimPlus.Client.Contracts;
    using ModelExchanger.BimPlus.Client.Models;

    /// <summary>
    /// Handles reading solid geometries.
    /// </summary>
    public sealed class SolidGeometryAttributesReader : IBimPlusSolidAttributesReader
    {
        /// <summary>
        /// Compared against each object's ElementType and also passed to the client as the geometry
        /// filter.
        /// </summary>
        private static readonly Guid SolidElementType = new Guid("ee9497f6-c4c7-4d7c-9a2e-c9db15ef10b4");

        private readonly IBimPlusClient client;

        /// <summary>
        /// Initializes a new instance of the <see cref="SolidGeometryAttributesReader" /> class.
        /// </summary>
        /// <param name="client">The client.</param>
        public SolidGeometryAttributesReader(IBimPlusClient client)
        {
            this.client = client;
        }

        public async Task<IReadOnlyDictionary<Guid, BimPlusBytePolyeder>> ParseSolidsAsync(IReadOnlyCollection<BimPlusApiObject> allObjects, Guid topologyId, int? revisionNumber, CancellationToken cancellationToken)
        {
            IReadOnlyDictionary<Guid, BimPlusBytePolyeder> solidGeometries = new Dictionary<Guid, BimPlusBytePolyeder>();
            // When no object is a solid, the empty dictionary is returned without any request.
            var containsSolids = allObjects.Any(x => x.ElementType == SolidElementType);
            if (!containsSolids)
            {
                return solidGeometries;
            }

            var polyederDictionary = await this.client.GetObjectsGeometryDictionary(topologyId, SolidElementType, revisionNumber, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            // The client's dictionary is returned as is, keyed by its own result rather than
            // filtered against allObjects.
            return polyederDictionary.PolyederDictionary;
        }
    }
}
