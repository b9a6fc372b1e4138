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
  ///   This class encapsulates the logic for uploading BIM+ objects using the PUT Root methodology
  /// </summary>
  public sealed partial class BimPlusWriterPutRoot : BaseBimPlusWriterPut, IBimPlusWriter<WriterStyle>
  {
    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="BimPlusWriterPutRoot"/> class.
    /// </summary>
    /// <param name="client">The object that is used to manage the communication with BIM+.</param>
    /// <param name="objectConverter">The object that is used for the conversion of <see cref="IBimPlusObject"/> to <see cref="BimPlusApiObject"/>.</param>
    /// <param name="eventService">The event service</param>
    /// <param name="identificationService">The object that is used for the identification management in BIM+.</param>
    /// <param name="objectConfigurator">The object configurator.</param>
    public BimPlusWriterPutRoot(IBimPlusClient client,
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
    public override WriterStyle Supports => WriterStyle.PutRoot;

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

      // Only added or changed objects are sent, all of them directly below the root topology;
      // deleted objects are handled by the delete step below.
      var objectsToUpload = list
        .Where(x => x.State != BimPlusObjectState.Unchanged && !x.State.HasFlag(BimPlusObjectState.Deleted))
        .ToArray();

      EventService.Publish(LogEvent.Trace($"Converting {objectsToUpload.Length} IBimPlusObject's to BimPlusApiObject's"));
      metaData.RootTopology.Children = ConvertObjectsToApiObjects(metaData,
        objectsToUpload,
        metaData.RootTopology.Id.Value,
        bimPlusApiConnectionInfo.Offset)
        .ToArray();
      EventService.Publish(ProgressEvent.Progress(transactionId, 15D));

      EventService.Publish(LogEvent.Info("Sending data to BIM+"));
      // One request: the root topology with every object as its child.
      await BimPlusClient.UpdateObjectAsync(metaData.RootTopology, cancellationToken).ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 65D));
      EventService.Publish(LogEvent.Info("Data sent to BIM+"));

      await FinishUploadAsync(list, bimPlusApiConnectionInfo, metaData, transactionId, cancellationToken).ConfigureAwait(false);
    }

    #endregion
  }
}
