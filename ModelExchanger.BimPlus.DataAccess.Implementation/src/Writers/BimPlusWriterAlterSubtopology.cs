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
  ///   The BIM+ writer that is to be used when writing individual objects with the changed status per
  ///   sub-topology.
  /// </summary>
  public sealed partial class BimPlusWriterAlterSubtopology : BaseBimPlusWriterPut, IBimPlusWriter<WriterStyle>
  {
    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="BimPlusWriterAlterSubtopology"/> class.
    /// </summary>
    /// <param name="client">The object that is used to manage the communication with BIM+.</param>
    /// <param name="objectConverter">The object that is used for the conversion of <see cref="IBimPlusObject"/> to <see cref="BimPlusApiObject"/>.</param>
    /// <param name="eventService">The event service</param>
    /// <param name="identificationService">The object that is used for the identification management in BIM+.</param>
    /// <param name="objectConfigurator">The object configurator.</param>
    public BimPlusWriterAlterSubtopology(IBimPlusClient client,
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
    public override WriterStyle Supports => WriterStyle.AlterSubTopology;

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

      // Like the single alter request, every object is sent; each type goes to its own
      // sub-topology, which must exist on the server because an alter request names it by ID.
      await PrepareSubTopologiesAsync(
        metaData,
        list.Select(x => x.GetType()).Distinct().ToArray(),
        bimPlusApiConnectionInfo.RevisionNumber,
        cancellationToken,
        true,
        false)
        .ConfigureAwait(false);

      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 15D));

      EventService.Publish(LogEvent.Info("Sending data to BIM+"));
      var processedCount = 0;
      // One alter request per sub-topology, in dependency order.
      foreach (var subTopology in metaData.SubTopologies)
      {
        var objectsForSubTopology = list.Where(x => x.GetType() == subTopology.ForBimPlusObjectType).ToArray();
        subTopology.Children = ConvertObjectsToApiObjects(metaData,
          objectsForSubTopology,
          subTopology.Id.Value,
          bimPlusApiConnectionInfo.Offset)
          .ToArray();

        EventService.Publish(LogEvent.Trace($"Altering {objectsForSubTopology.Length} object(s) in sub-topology '{subTopology.Name}' with ID '{subTopology.Id}'"));
        await BimPlusClient.AlterObjectAsync(subTopology, cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
        ReportProgress(transactionId, metaData.SubTopologies.Length, ++processedCount, 15D, 75D);
      }
      EventService.Publish(LogEvent.Info("Data sent to BIM+"));
      EventService.Publish(ProgressEvent.Progress(transactionId, 90D));

      // Geometry conversion on the project runs only after every alter request has finished.
      if (!bimPlusApiConnectionInfo.SkipGeometry)
      {
        await BimPlusClient.ConvertGeometryAsync(metaData.Project.Id, cancellationToken).ConfigureAwait(false);
        cancellationToken.ThrowIfCancellationRequested();
      }

      EventService.Publish(ProgressEvent.Stop(transactionId));
    }

    #endregion
  }
}
