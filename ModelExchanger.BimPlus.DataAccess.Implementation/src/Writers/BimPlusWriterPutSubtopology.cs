using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GarveNor.CodeContracts;
using GarveNor.Events;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.DataAccess.Contracts;
using ModelExchanger.BimPlus.DataAccess.Implementation.Ids;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
  /// <inheritdoc cref="IBimPlusWriter{TSupportedStyle}" />
  /// <summary>
  ///   This class encapsulates the logic for uploading BIM+ objects using the PUT Sub topology methodology
  /// </summary>
  public sealed class BimPlusWriterPutSubTopology : BaseBimPlusWriterPut
  {
    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="BimPlusWriterPutSubTopology"/> class.
    /// </summary>
    /// <param name="client">The object that is used to manage the communication with BIM+.</param>
    /// <param name="objectConverter">The object that is used for the conversion of <see cref="IBimPlusObject"/> to <see cref="BimPlusApiObject"/>.</param>
    /// <param name="eventService">The event service</param>
    /// <param name="identificationService">The object that is used for the identification management in BIM+.</param>
    /// <param name="objectConfigurator">The object configurator.</param>
    public BimPlusWriterPutSubTopology(IBimPlusClient client,
      IBimPlusObjectConverter objectConverter,
      IEventService eventService,
      IBimPlusIdentificationService identificationService,
      IBimPlusObjectConfigurator objectConfigurator)
      : base(client, objectConverter, eventService, identificationService, objectConfigurator)
    {
    }

    #endregion


    #region Properties Impl - Public

    /// <inheritdoc />
    public override WriterStyle Supports => WriterStyle.PutSubTopology;

    #endregion

    #region Methods Impl - Public

    /// <inheritdoc />
    public async override Task WriteAsync(IReadOnlyList<IBimPlusObject> list,
      BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
      CancellationToken cancellationToken)
    {
      // An empty list returns early without calls to the service or progress events.
      Guard.IsNotNull(list, nameof(list));
      Guard.IsNotNull(bimPlusApiConnectionInfo, nameof(bimPlusApiConnectionInfo));

      // Do nothing if no objects to upload.
      if (!list.Any()) return;

      EventService.Publish(LogEvent.Info($"Starting upload to BIM+ using strategy '{Supports}'"));

      var transactionId = Guid.NewGuid();
      EventService.Publish(ProgressEvent.Start(transactionId));

      var metaData = await PrepareForUploadAsync(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 5D));

      await BimPlusIdentificationService
        .UpdateObjectsWithIdsFromBimPlusAsync(metaData.RootTopology.Id.Value, list, cancellationToken)
        .ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 10D));

      // Only added or changed objects pick sub-topologies; a type whose objects are all unchanged
      // or deleted gets none, and deleted objects are handled by a separate delete step.
      var objectTypesToUpload = list
        .Where(x => x.State != BimPlusObjectState.Unchanged && !x.State.HasFlag(BimPlusObjectState.Deleted))
        .Select(x => x.GetType())
        .Distinct()
        .ToArray();

      await PrepareSubTopologiesAsync(
        metaData,
        objectTypesToUpload,
        bimPlusApiConnectionInfo.RevisionNumber,
        cancellationToken,
        true,
        false)
        .ConfigureAwait(false);

      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 15D));

      // Fills each sub-topology's children and links them under the root in memory; the service is
      // not called until UpdateObjectAsync below.
      PrepareObjects(metaData, list, bimPlusApiConnectionInfo.Offset);

      EventService.Publish(LogEvent.Info("Sending data to BIM+"));
      // Send the identified, types for sub-topologies as root topology items of type 'Folder'.
      await BimPlusClient.UpdateObjectAsync(metaData.RootTopology, cancellationToken).ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 65D));
      EventService.Publish(LogEvent.Info("Data sent to BIM+"));

      EventService.Publish(LogEvent.Info("Deleting objects from BIM+"));
      // Now we can be sure all objects in BIM+ are updated with the correct information and object id's.
      // Let's delete all objects that need to be deleted.
      await DeleteObjectsAsync(
        list.Where(x => x.State.HasFlag(BimPlusObjectState.Deleted)).ToArray(),
        bimPlusApiConnectionInfo.ParallelProcessCountForDELETE,
        transactionId,
        cancellationToken).ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(LogEvent.Info("Objects deleted from BIM+"));
      EventService.Publish(ProgressEvent.Progress(transactionId, 90D));

      // Geometry conversion runs once per project after deletes, so it sees the final object set.
      if (!bimPlusApiConnectionInfo.SkipGeometry)
      {
        await BimPlusClient.ConvertGeometryAsync(metaData.Project.Id, cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
      }

      EventService.Publish(ProgressEvent.Stop(transactionId));
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Prepares the objects for upload to BIM+.
    /// </summary>
    /// <param name="metaData">The meta data.</param>
    /// <param name="list">The objects.</param>
    /// <param name="offSet">The project offset.</param>
    private void PrepareObjects(
      BimPlusUploadMetaData metaData,
      IReadOnlyList<IBimPlusObject> list,
      BimPlusApiProjectOffset offSet)
    {
      EventService.Publish(LogEvent.Trace($"Converting {list.Count} IBimPlusObject's to BimPlusApiObject's"));
      foreach (var subTopology in metaData.SubTopologies)
      {
        // Same filter as the type selection above, so every sub-topology built here has at least
        // one object to convert.
        var objectsForSubTopology = list
          .Where(x => x.GetType() == subTopology.ForBimPlusObjectType
            && x.State != BimPlusObjectState.Unchanged
            && !x.State.HasFlag(BimPlusObjectState.Deleted))
          .ToArray();

        EventService.Publish(LogEvent.Trace($"Converting {objectsForSubTopology.Length} objects for sub-topology '{subTopology.Id}' (= '{subTopology.Name}')"));
        // Assumes each sub-topology already has an ID after preparation; .Value throws if it is
        // still null.
        subTopology.Children = ConvertObjectsToApiObjects(metaData,
          objectsForSubTopology,
          subTopology.Id.Value,
          offSet)
          .ToArray();
      }

      // The root's children become exactly these sub-topologies, replacing any earlier children.
      metaData.RootTopology.Children = metaData.SubTopologies;
    }

    /// <summary>
    ///   Delete the objects that are mentioned in collection <paramref name="objectsToDelete"/>
    /// </summary>
    private Task DeleteObjectsAsync(
      IReadOnlyList<IBimPlusObject> objectsToDelete,
      int parallelCount,
      Guid transactionId,
      CancellationToken cancellationToken)
    {
      // With nothing to delete, progress stays at 65 until the step to 90 after this call.
      if (objectsToDelete.Count == 0)
      {
        return Task.CompletedTask;
      }

      // First convert them to TaskMetaData objects
      EventService.Publish(LogEvent.Info($"Deleting {objectsToDelete.Count} objects from BIM+"));
      var deleteTasks = PrepareDeleteRequests(objectsToDelete);

      // Now process the tasks in parallel
      return ProcessTasksAsync(deleteTasks, parallelCount, transactionId, 65D, 25D, cancellationToken);
    }

    #endregion
  }
}
