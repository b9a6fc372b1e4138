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
using ModelExchanger.BimPlus.DataAccess.Implementation.Tasks;
using ModelExchanger.BimPlus.DataAccess.Models;

namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
  /// <summary>
  ///   This class encapsulates the logic for creating a file that contains all changes done to BIM+ objects for a given
  ///   transaction, and sends it to BIM+ for asynchronous processing.
  /// </summary>
  /// <inheritdoc cref="IBimPlusWriter{TSupportedStyle}" />
  public sealed class BimPlusWriterAsyncFile : BaseBimPlusWriterPut
  {
    #region Constructors

    /// <summary>
    ///   Initializes a new instance of the <see cref="BimPlusWriterAsyncFile"/> class.
    /// </summary>
    /// <param name="client">The object that is used to manage the communication with BIM+.</param>
    /// <param name="objectConverter">The object that is used for the conversion of <see cref="IBimPlusObject"/> to <see cref="BimPlusApiObject"/>.</param>
    /// <param name="eventService">The event service</param>
    /// <param name="identificationService">The object that is used for the identification management in BIM+.</param>
    /// <param name="objectConfigurator">The object configurator.</param>
    public BimPlusWriterAsyncFile(IBimPlusClient client,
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
    public override WriterStyle Supports => WriterStyle.AsyncFile;

    #endregion

    #region Methods Impl - Public

    /// <inheritdoc />
    public async override Task WriteAsync(IReadOnlyList<IBimPlusObject> list,
      BimPlusApiConnectionInfo bimPlusApiConnectionInfo,
      CancellationToken cancellationToken)
    {
      // Both arguments must be non-null; an empty list returns before any event is published, so
      // no progress start is raised without a matching stop.
      Guard.IsNotNull(list, nameof(list));
      Guard.IsNotNull(bimPlusApiConnectionInfo, nameof(bimPlusApiConnectionInfo));

      // Do nothing if no objects to upload.
      if (!list.Any()) return;

      EventService.Publish(LogEvent.Info($"Starting upload to BIM+ using strategy '{Supports}'"));

      // A fresh ID per call ties every progress event of this upload together; progress runs 0-30
      // here and 30-60 during attachment processing.
      var transactionId = Guid.NewGuid();
      EventService.Publish(ProgressEvent.Start(transactionId));

      var metaData = await PrepareForUploadAsync(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 5D));

      // Objects are matched to existing IDs under the root topology before grouping, so the later
      // sub-topology checks see the IDs already stored in the service.
      await BimPlusIdentificationService
        .UpdateObjectsWithIdsFromBimPlusAsync(metaData.RootTopology.Id.Value, list, cancellationToken)
        .ConfigureAwait(false);
      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 10D));

      // Deleted objects are left out of the type list, so no sub-topology is prepared for them
      // alone; each remaining distinct runtime type gets one sub-topology.
      var objectTypesToUpload = list
        .Select(x => x.GetType())
        .Where(x => x != typeof(BimPlusDeletedObject))
        .Distinct()
        .ToArray();

      EventService.Publish(LogEvent.Trace($"Determined {objectTypesToUpload.Length} types that should be uploaded to BIM+"));

      await PrepareSubTopologiesAsync(
        metaData,
        objectTypesToUpload,
        bimPlusApiConnectionInfo.RevisionNumber,
        cancellationToken,
        false,
        true)
        .ConfigureAwait(false);

      cancellationToken.ThrowIfCancellationRequested();
      EventService.Publish(ProgressEvent.Progress(transactionId, 15D));

      EventService.Publish(LogEvent.Trace($"Creating job to process {metaData.SubTopologies.Length} sub-topologies"));
      // The job is sized by sub-topology count, one attachment per sub-topology; it is created
      // before any attachment so the attachments can be tied to it.
      var job = await BimPlusClient
        .CreateJobAsync(metaData.Project.Id, metaData.Model.Id, metaData.SubTopologies.Length, cancellationToken)
        .ConfigureAwait(false);
      EventService.Publish(ProgressEvent.Progress(transactionId, 20D));


      EventService.Publish(LogEvent.Trace("Performing Alter object call on root topology object"));
      // Send the identified, types for sub-topologies as root topology items of type 'Folder'.
      await BimPlusClient.AlterObjectAsync(metaData.RootTopology, cancellationToken).ConfigureAwait(false);
      EventService.Publish(ProgressEvent.Progress(transactionId, 25D));

      // Prepare the tasks that convert objects and upload the attachment
      var tasks = CreateTasksThatUploadAttachments(
        metaData,
        list,
        bimPlusApiConnectionInfo.CreateFilesOnDisk,
        bimPlusApiConnectionInfo.Offset);
      EventService.Publish(ProgressEvent.Progress(transactionId, 30D));

      EventService.Publish(LogEvent.Trace($"Creating attachments for job with ID '{job.Id}' (Create files on disk: {bimPlusApiConnectionInfo.CreateFilesOnDisk})"));
      var attachmentIds = await ProcessTasksAsync(
        tasks,
        bimPlusApiConnectionInfo.ParallelProcessingCountForPUT,
        transactionId,
        30D,
        60D,
        cancellationToken).ConfigureAwait(false);

      await UpdateJobAsync(job, attachmentIds, cancellationToken).ConfigureAwait(false);

      EventService.Publish(ProgressEvent.Stop(transactionId));
    }

    #endregion

    #region Methods

    /// <summary>
    ///   Creates the tasks that convert objects and upload the attachments.
    /// </summary>
    /// <param name="metaData">The upload metadata.</param>
    /// <param name="list">The list of objects to upload.</param>
    /// <param name="useFiles">Indicated whether to create files on disk or use file streams.</param>
    /// <param name="offSet">The project offset.</param>
    /// <returns>An array of tasks that upload the converted objects as an attachment and return the ID of the attachment.</returns>
    private List<TaskMetaData<Guid>> CreateTasksThatUploadAttachments(
      BimPlusUploadMetaData metaData,
      IReadOnlyList<IBimPlusObject> list,
      bool useFiles,
      BimPlusApiProjectOffset offSet)
    {
      EventService.Publish(LogEvent.Trace($"Defining tasks to convert {list.Count} IBimPlusObject's to BimPlusApiObject's per sub-topology and upload the data as an attachment."));
      List<TaskMetaData<Guid>> tasks = new List<TaskMetaData<Guid>>();
      foreach (var subTopology in metaData.SubTopologies)
      {
        // Matching uses the exact runtime type, so derived types land only in their own
        // sub-topology, never in a base type's one.
        var objectsForSubTopology = list
          .Where(x => x.GetType() == subTopology.ForBimPlusObjectType)
          .ToArray();

        // Prepare the file name
        string fileName = $"{subTopology.Name}_{DateTime.UtcNow.ToString("yyyyMMddHHmmss")}.json";

        tasks.Add(new TaskMetaData<Guid>(
          subTopology.ForBimPlusObjectType,
          objectsForSubTopology.Length,
          (token) =>
        {
          // An empty sub-topology ID marks one not yet stored in the service; its objects get a
          // temporary parent ID and have their parent IDs cleared below.
          bool sendDataToBimPlus = subTopology.Id == Guid.Empty;

          EventService.Publish(
            LogEvent.Trace($"Converting {objectsForSubTopology.Length} IBimPlusObject's to BimPlusApiObjects for sub-topology with ID '{subTopology.Id}' and name '{subTopology.Name}"));

          // A new Guid stands in as parent for a sub-topology without an ID, so conversion always
          // gets a non-empty parent.
          var convertedApiObjects = ConvertObjectsToApiObjects(metaData,
            objectsForSubTopology,
            sendDataToBimPlus ? Guid.NewGuid() : subTopology.Id.Value,
            offSet);

          // The clone keeps the shared metadata's sub-topology free of children, since several
          // tasks may run at once.
          var clonedSubTopology = CloneApiObject(subTopology);

          // Clear the parent ids so the file can be submitted
          if (sendDataToBimPlus)
          {
            foreach (var childObject in convertedApiObjects)
            {
              childObject.ParentId = null;
            }
          }

          // For a sub-topology with no matching objects this sets an empty array, and an
          // attachment is still created.
          clonedSubTopology.Children = convertedApiObjects.ToArray();

          // The task yields the attachment ID that ProcessTasksAsync collects for the job update.
          return BimPlusClient.CreateJobAttachmentAsync(
            metaData.RootTopology.Id.Value,
            clonedSubTopology,
            fileName,
            token,
            useFiles);
        }));
      }

      return tasks;
    }

    /// <summary>
    /// Sets the job to PENDING with the gathered attachment IDs and sends it; this runs only after
    /// every attachment task has finished.
    /// </summary>
    private async Task UpdateJobAsync(
      BimPlusApiJob job,
      Guid[] attachmentIds,
      CancellationToken cancellationToken)
    {
      EventService.Publish(LogEvent.Trace($"Updating job with ID '{job.Id}' - Changing status to PENDING and storing the following attachment IDs: {string.Join(";",attachmentIds.Select(x => x.ToString()))}"));

      // Update the job
      job.Status = @"PENDING";
      // A copy is stored, so later changes to the passed array do not reach the job.
      job.Attachments = attachmentIds.ToArray();

      await BimPlusClient.UpdateJobAsync(job, cancellationToken);
    }

    #endregion
  }
}
