/*
 * Loads a model from the BimPlus API and turns its raw API objects into IBimPlusObject instances.
 * ReadAsync authenticates the client, fetches the division and, unless skipped, the project. When
 * the division has a topology, it also fetches the objects of three configured element types under
 * that topology, plus solid geometries from IBimPlusSolidAttributesReader. ParseApiObjects
 * attaches each solid geometry to the object with the matching Id and passes every object to
 * IBimPlusObjectConverter. Authentication comes before every other request made here.
 */
namespace ModelExchanger.BimPlus.DataAccess.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GarveNor.CodeContracts;
    using GarveNor.Exceptions;

    using ModelExchanger.BimPlus.Client.Contracts;
    using ModelExchanger.BimPlus.Client.Models;
    using ModelExchanger.BimPlus.DataAccess.Contracts;
    using ModelExchanger.BimPlus.DataAccess.Models;

    /// <summary>
    /// Provides BimPlus reading capabilities.
    /// It just takes already built <see cref="BimPlusApiObject"/> and converts them into more usable <see cref="IBimPlusObject"/>.
    /// </summary>
    public sealed class BimPlusReader : IBimPlusReader
    {
        /// <summary>
        /// Type identifier passed to GetObjectsAsync with GetObjectsFilterType.OfType to select
        /// structural elements under a topology; the next two constants are used the same way for
        /// point loads and result groups.
        /// </summary>
        private const string StructuralElementsType = "F8A4B995-4C06-4B0E-B4D2-4E68F56A8496";

        private const string StructuralPointLoadType = "534AFC24-F392-4DA9-BA90-44C66A0F8C1E";

        private const string AnalysisResultGroupType = "67E1B7BC-C418-421A-8EB0-77438889E5BD";

        private readonly IBimPlusSolidAttributesReader solidGeometryAttributesReader;

        private readonly IBimPlusObjectConverter objectConverter;

        private readonly IBimPlusClient client;

        /// <summary>
        /// Initializes a new instance of the <see cref="BimPlusReader"/> class.
        /// </summary>
        /// <param name="client">A client to handle API requests.</param>
        /// <param name="converter">The object converter.</param>
        /// <param name="solidGeometryAttributesReader">Handles reading additional solids information.</param>
        public BimPlusReader(
            IBimPlusClient client,
            IBimPlusObjectConverter converter,
            IBimPlusSolidAttributesReader solidGeometryAttributesReader)
        {
            this.solidGeometryAttributesReader = solidGeometryAttributesReader.IsNotNull(nameof(solidGeometryAttributesReader));
            this.client = client.IsNotNull(nameof(client));
            this.objectConverter = converter.IsNotNull(nameof(converter));
        }

        /// <inheritdoc />
        public Task<IReadOnlyList<IBimPlusObject>> Read(BimPlusApiConnectionInfo bimPlusInfo)
        {
            // Returns the ReadAsync task with CancellationToken.None, so this call cannot be
            // cancelled.
            return this.ReadAsync(bimPlusInfo, CancellationToken.None);
        }

        /// <inheritdoc />
        public async Task<IReadOnlyList<IBimPlusObject>> ReadAsync(BimPlusApiConnectionInfo bimPlusInfo, CancellationToken cancellationToken)
        {
            // Both ids must be present and non-empty before any request is made, since their Value
            // properties are read below.
            bimPlusInfo.IsNotNull(nameof(bimPlusInfo));
            bimPlusInfo.DivisionId.IsNotNull(nameof(bimPlusInfo.DivisionId)).Value.IsNotEmpty(nameof(bimPlusInfo.DivisionId));
            bimPlusInfo.ProjectId.IsNotNull(nameof(bimPlusInfo.ProjectId)).Value.IsNotEmpty(nameof(bimPlusInfo.ProjectId));

            await this.client.AuthenticateAsync(bimPlusInfo, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            var division = await this.client.GetDivisionAsync(bimPlusInfo.DivisionId.Value, cancellationToken).ConfigureAwait(false);
            // A missing division ends the read with an exception rather than an empty result.
            if (division is null)
            {
                throw new ModelExchangerException("Model was not found.");
            }

            // Holds the project and division objects; they stay at the head of the returned list,
            // ahead of all topology objects.
            var relevantObjects = new List<BimPlusApiObject>();

            // project
            if (!bimPlusInfo.SkipProjectInformation)
            {
                var res2 = await this.client.GetObjectAsync(bimPlusInfo.ProjectId.Value, cancellationToken).ConfigureAwait(false);

                cancellationToken.ThrowIfCancellationRequested();

                relevantObjects.Add(res2);
            }

            var res = await this.client.GetObjectAsync(bimPlusInfo.DivisionId.Value, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            relevantObjects.Add(res);

            // Without a topology there is nothing more to fetch, so only the project (if read) and
            // division objects are converted and no solid geometry is looked up.
            if (division.TopologyId == Guid.Empty)
            {
                return relevantObjects.Select(x => this.objectConverter.ConvertFromBimPlusApiObject(x)).ToArray();
            }

            cancellationToken.ThrowIfCancellationRequested();
            var topologyRes = await this.client.GetObjectAsync(division.TopologyId, cancellationToken).ConfigureAwait(false);
            var topology = topologyRes;
            // Throws both when the topology object is null and when it has no Id; the topology
            // object itself is never added to the result, only its Id is used.
            if (topology?.Id == null)
            {
                throw new ModelExchangerException("Model does not have a topology");
            }

            cancellationToken.ThrowIfCancellationRequested();
            var allTopologyObjects = await this.GetAllObjectsOfModel(bimPlusInfo, topology.Id.Value, cancellationToken).ConfigureAwait(false);
            // Result order is project, division, then the objects from GetAllObjectsOfModel.
            allTopologyObjects = relevantObjects.Concat(allTopologyObjects).ToList();

            // solids
            var solidGeometries = await this.solidGeometryAttributesReader.ParseSolidsAsync(allTopologyObjects, topology.Id.Value, bimPlusInfo.RevisionNumber, cancellationToken).ConfigureAwait(false);
            return this.ParseApiObjects(allTopologyObjects, solidGeometries);
        }

        /// <summary>
        /// Fetches the topology's children for the given revision in up to three requests:
        /// structural elements, then point loads, then, unless SkipResults is set, analysis result
        /// groups, appended in that order.
        /// </summary>
        private async Task<IReadOnlyCollection<BimPlusApiObject>> GetAllObjectsOfModel(BimPlusApiConnectionInfo bimPlusInfo, Guid topologyId, CancellationToken cancellationToken)
        {
            var structuralElements = await this.client.GetObjectsAsync(topologyId, StructuralElementsType, GetObjectsFilterType.OfType, bimPlusInfo.RevisionNumber, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            var structuralPointLoads = await this.client.GetObjectsAsync(topologyId, StructuralPointLoadType, GetObjectsFilterType.OfType, bimPlusInfo.RevisionNumber, cancellationToken).ConfigureAwait(false);
            cancellationToken.ThrowIfCancellationRequested();

            var allObjects = structuralElements.Concat(structuralPointLoads).ToList();

            if (!bimPlusInfo.SkipResults)
            {
                var additionalElementAttributes = await this.client.GetObjectsAsync(topologyId, AnalysisResultGroupType, GetObjectsFilterType.OfType, bimPlusInfo.RevisionNumber, cancellationToken).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();

                allObjects.AddRange(additionalElementAttributes);
            }

            return allObjects;
        }

        /// <summary>
        /// Objects are changed in place: a matching entry in solidGeometries overwrites
        /// Attributes.Geometry.BytePolyeder on the caller's BimPlusApiObject. Objects without an
        /// Id, or with no entry, are converted unchanged.
        /// </summary>
        private IReadOnlyList<IBimPlusObject> ParseApiObjects(IReadOnlyCollection<BimPlusApiObject> allObjects, IReadOnlyDictionary<Guid, BimPlusBytePolyeder> solidGeometries)
        {
            var result = new List<IBimPlusObject>();
            foreach (var obj in allObjects)
            {
                if (obj.Id.HasValue)
                {
                    // solids
                    if (solidGeometries.ContainsKey(obj.Id.Value))
                    {
                        obj.Attributes.Geometry.BytePolyeder = solidGeometries[obj.Id.Value];
                    }
                }

                result.Add(this.objectConverter.ConvertFromBimPlusApiObject(obj));
            }

            return result;
        }
    }
}
