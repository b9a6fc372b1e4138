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
  ///   This class encapsulates the logic for uploading BIM+ objects using a PUT Sub topology per sub
  ///   topology type on parallel.
  /// </summary>
  public sealed partial class BimPlusWriterPutSubtopologyParallel : BaseBimPlusWriterPut, IBimPlusWriter<WriterStyle>
  {
    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="BimPlusWriterPutSubtopologyParallel"/> class.
    /// </summary>
    /// <param name="client">The object that is used to manage the communication with BIM+.</param>
    /// <param name="objectConverter">The object that is used for the conversion of <see cref="IBimPlusObject"/> to <see cref="BimPlusApiObject"/>.</param>
    /// <param name="eventService">The event service</param>
    /// <param name="identificationService">The object that is used for the identification management in BIM+.</param>
    /// <param name="objectConfigurator">The object configurator.</param>
    public BimPlusWriterPutSubtopologyParallel(IBimPlusClient client,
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
    public override WriterStyle Supports => WriterStyle.PutSubTopologyParallel;

    #endregion

    #region Methods Impl - Public

    /// <inheritdoc />
    public async override Task WriteAsync(IReadOnlyList<IBimPlusObject> list,
      BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
      CancellationToken cancellationToken)
    {
      Guard.IsNotNull(list, nameof(list));
      Guard.IsNotNull(bimPlusApiConnectionInfo, nameof(bimPlusApiConnectionInfo));

      // Do nothing if no objects to upload.
      if (!list.Any()) return;

      var (metaData, transactionId) = await StartUploadAsync(list, bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);

      // Only added or changed objects pick sub-topologies; deleted objects are handled by the
      // delete step below.
      var objectsToUpload = list
        .Where(x => x.State != BimPlusObjectState.Unchanged && !x.State.HasFlag(BimPlusObjectState.Deleted))
        .ToArray();

      await PrepareSubTopologiesAsync(
        metaData,
        objectsToUpload.Select(x => x.GetType()).Distinct().ToArray(),
        bimPlusApiConnectionInfo.RevisionNumber,
        cancellationToken,
        true,
        false)
        .ConfigureAwait(false);

      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 15D));

      // A chunk as large as the whole upload gives one PUT per sub-topology with all its objects.
      var putTasks = PreparePutRequests(objectsToUpload, Math.Max(objectsToUpload.Length, 1), metaData, bimPlusApiConnectionInfo.Offset);

      EventService.Publish(LogEvent.Info("Sending data to BIM+"));
      // The sub-topologies are sent in dependency order, the given number of them at a time.
      await ProcessTasksAsync(putTasks, bimPlusApiConnectionInfo.ParallelProcessingCountForPUT, transactionId, 15D, 50D, cancellationToken).ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 65D));
      EventService.Publish(LogEvent.Info("Data sent to BIM+"));

      await FinishUploadAsync(list, bimPlusApiConnectionInfo, metaData, transactionId, cancellationToken).ConfigureAwait(false);
    }

    #endregion
  }
}
