/*
 * Prepares, uploads and finalizes objects in a BIM+ model for the put-style writers that derive
 * from this class. StartUploadAsync validates the connection, authenticates, loads the project and
 * division, ensures a root topology and assigns known BIM+ ids, all before any sub-topology or
 * object request. PrepareSubTopologiesAsync fills metaData.SubTopologies, which PreparePutRequests
 * reads to group objects by exact runtime type into chunked update tasks. Delete and put tasks are
 * deferred delegates that run only in ProcessTasksAsync, either one by one or in concurrent
 * batches. One transaction id ties together all progress events, from Start through fixed steps at
 * 5, 10 and 90 to Stop.
 */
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
using Newtonsoft.Json;


namespace ModelExchanger.BimPlus.DataAccess.Implementation.Writers
{
	public abstract class BaseBimPlusWriterPut : IBimPlusWriter<WriterStyle>
	{
		/// <summary>
		/// Shared with derived writers; each is assigned once in the constructor from the value
		/// Guard.IsNotNull returns.
		/// </summary>
		protected readonly IBimPlusClient BimPlusClient;
		protected readonly IBimPlusObjectConverter BimPlusObjectConverter;
		protected readonly IBimPlusIdentificationService BimPlusIdentificationService;
		protected readonly IEventService EventService;
		protected readonly IBimPlusObjectConfigurator BimPlusObjectConfigurator;

		public BaseBimPlusWriterPut(IBimPlusClient client, IBimPlusObjectConverter objectConverter, IEventService eventService, IBimPlusIdentificationService identificationService,
			IBimPlusObjectConfigurator objectConfigurator)
		{
			BimPlusClient = Guard.IsNotNull(client, nameof(client));
			BimPlusObjectConverter = Guard.IsNotNull(objectConverter, nameof(objectConverter));
			EventService = Guard.IsNotNull(eventService, nameof(eventService));
			BimPlusIdentificationService = Guard.IsNotNull(identificationService, nameof(identificationService));
			BimPlusObjectConfigurator = Guard.IsNotNull(objectConfigurator, nameof(objectConfigurator));
		}

		/// <summary>
		/// The upload style each writer stands for.
		/// </summary>
		public abstract WriterStyle Supports { get; }

		/// <summary>
		/// Uploads the given objects to the division named in the connection info.
		/// </summary>
		public abstract Task WriteAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken);

		/// <summary>
		/// The start the put writers share: announces the upload, prepares the root topology and gives the
		/// objects the ids they already have in BIM+ (progress 5 % and 10 %).
		/// </summary>
		protected async Task<(BimPlusUploadMetaData MetaData, Guid TransactionId)> StartUploadAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
		{
			EventService.Publish(LogEvent.Info($"Starting upload to BIM+ using strategy '{Supports}'"));

			// A fresh id per upload, so every ProgressEvent of this run can be correlated by
			// listeners.
			var transactionId = Guid.NewGuid();
			EventService.Publish(ProgressEvent.Start(transactionId));

			var metaData = await PrepareForUploadAsync(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
			// Cancellation is checked after each awaited step, so a cancelled upload stops before
			// the next progress event or request.
			cancellationToken.ThrowIfCancellationRequested();
			EventService.Publish(ProgressEvent.Progress(transactionId, 5D));

			// Needs the root topology id that PrepareForUploadAsync has just ensured, so these two
			// steps cannot be swapped.
			await BimPlusIdentificationService
				.UpdateObjectsWithIdsFromBimPlusAsync(metaData.RootTopology.Id.Value, list, cancellationToken)
				.ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();
			EventService.Publish(ProgressEvent.Progress(transactionId, 10D));

			return (metaData, transactionId);
		}

		/// <summary>
		/// The end the put writers share: deletes the objects marked deleted (progress 65 % to 90 %), then has
		/// the project's geometry converted once, after the deletes, so it sees the final object set.
		/// </summary>
		protected async Task FinishUploadAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, BimPlusUploadMetaData metaData, Guid transactionId, CancellationToken cancellationToken)
		{
			// HasFlag also selects objects whose state combines Deleted with other flags.
			var objectsToDelete = list.Where(x => x.State.HasFlag(BimPlusObjectState.Deleted)).ToArray();
			if (objectsToDelete.Length > 0)
			{
				EventService.Publish(LogEvent.Info($"Deleting {objectsToDelete.Length} objects from BIM+"));
				// The delete tasks report progress over 25 points starting at 65, so this phase
				// ends at 90 at most.
				await ProcessTasksAsync(PrepareDeleteRequests(objectsToDelete), bimPlusApiConnectionInfo.ParallelProcessCountForDELETE, transactionId, 65D, 25D, cancellationToken).ConfigureAwait(false);
				cancellationToken.ThrowIfCancellationRequested();
				EventService.Publish(LogEvent.Info("Objects deleted from BIM+"));
			}
			// Published even when nothing was deleted, so progress always reaches 90 before
			// geometry conversion.
			EventService.Publish(ProgressEvent.Progress(transactionId, 90D));

			if (!bimPlusApiConnectionInfo.SkipGeometry)
			{
				await BimPlusClient.ConvertGeometryAsync(metaData.Project.Id, cancellationToken).ConfigureAwait(false);
				cancellationToken.ThrowIfCancellationRequested();
			}

			EventService.Publish(ProgressEvent.Stop(transactionId));
		}

		protected async Task<BimPlusUploadMetaData> PrepareForUploadAsync(BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
		{
			// Validity is enforced before authentication, and the skip flags are copied into the
			// metadata so that later conversion reads them from there.
			bimPlusApiConnectionInfo.EnforceValidityForImportExport();
			var metaData = new BimPlusUploadMetaData()
			{
				SkipGeometryGeneration = bimPlusApiConnectionInfo.SkipGeometry,
				SkipRelationObjectCreation = bimPlusApiConnectionInfo.SkipRelations
			};
			await BimPlusClient.AuthenticateAsync(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();

			// Project, division and root topology are fetched in that order, each filling a
			// property of the same metaData object.
			return await DownloadProjectAsync(bimPlusApiConnectionInfo, metaData, cancellationToken).ConfigureAwait(false);
		}

		private async Task<BimPlusUploadMetaData> DownloadProjectAsync(BimPlusApiConnectionInfo bimPlusApiConnectionInfo, BimPlusUploadMetaData metaData,
			CancellationToken cancellationToken)
		{
			EventService.Publish(LogEvent.Trace($"Downloading project with ID '{bimPlusApiConnectionInfo.ProjectId.Value}'"));
			metaData.Project = await BimPlusClient.GetProjectAsync(bimPlusApiConnectionInfo.ProjectId.Value, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();
			return await DownloadModelAsync(bimPlusApiConnectionInfo, metaData, cancellationToken).ConfigureAwait(false);
		}

		private async Task<BimPlusUploadMetaData> DownloadModelAsync(BimPlusApiConnectionInfo bimPlusApiConnectionInfo, BimPlusUploadMetaData metaData,
			CancellationToken cancellationToken)
		{
			EventService.Publish(LogEvent.Trace($"Downloading model with ID '{bimPlusApiConnectionInfo.DivisionId.Value}'"));
			metaData.Model = await BimPlusClient.GetDivisionAsync(bimPlusApiConnectionInfo.DivisionId.Value, cancellationToken).ConfigureAwait(false);
			cancellationToken.ThrowIfCancellationRequested();
			return await PrepareRootTopologyAsync(metaData, cancellationToken).ConfigureAwait(false);
		}

		private async Task<BimPlusUploadMetaData> PrepareRootTopologyAsync(BimPlusUploadMetaData metaData, CancellationToken cancellationToken)
		{
			BimPlusApiObject topology;
			// An empty TopologyId means the division has no root topology yet; for a model named
			// "Wall" the new one is named "WallTopology".
			if (metaData.Model.TopologyId == Guid.Empty)
			{
				var topologyName = metaData.Model.Name + "Topology";
				EventService.Publish(LogEvent.Trace($"Model with ID '{metaData.Model.Id}' has no root topology. Creating new root topology with name '{topologyName}"));
				topology = await BimPlusClient.CreateTopologyAsync(metaData.Project.Id, metaData.Model.Id, topologyName, cancellationToken).ConfigureAwait(false);
			}
			else
			{
				EventService.Publish(LogEvent.Trace($"Downloading root topology with ID '{metaData.Model.TopologyId}'"));
				topology = await BimPlusClient.GetObjectAsync(metaData.Model.TopologyId, cancellationToken).ConfigureAwait(false);
			}
			// Writes the id back into the in-memory division so later reads of Model.TopologyId
			// match RootTopology in both branches.
			metaData.Model.TopologyId = topology.Id.Value;
			metaData.RootTopology = topology;
			return metaData;
		}

		
		protected async Task PrepareSubTopologiesAsync(BimPlusUploadMetaData metaData, Type[] typesToUpload, int? revisionNumber, CancellationToken cancellationToken,
			 bool createSubTopologiesOnServer = true, bool cleanupUnusedSubTopologies = false)
		{
			EventService.Publish(LogEvent.Trace($"Synchronizing sub-topologies for root topology '{metaData.RootTopology.Id}'"));
			// The dependency tree is a queue that the loop below consumes, and it decides the
			// order of the resulting sub-topologies.
			var types = BimPlusObjectConfigurator.GetTypeDependencyTree();
			// Existing sub-topologies are keyed by name; ToDictionary throws an ArgumentException
			// if two share a name.
			var existingSubTopologies = (await BimPlusClient.GetSubTopologiesAsync(metaData.RootTopology.Id.Value, metaData.Project.Id, metaData.Model.Id, revisionNumber,
				cancellationToken).ConfigureAwait(false)).ToDictionary(x => x.Name, x => x);

			EventService.Publish(LogEvent.Trace($"Found {existingSubTopologies.Count} existing sub-topologies: {string.Join("; ", existingSubTopologies.Keys.ToArray())}"));

			var sortedList = new List<BimPlusApiSubTopology>();
			while (types.Count > 0)
			{
				var typeToUpload = types.Dequeue();
				var typeConfig = BimPlusObjectConfigurator.GetConfiguration(typeToUpload);
				var subTopologyName = typeConfig.Topology();

				// Only types the caller is uploading get a sub-topology, existing or created, and
				// each is tagged with that type for PreparePutRequests.
				if (typesToUpload.Contains(typeToUpload))
				{
					if (existingSubTopologies.ContainsKey(subTopologyName))
					{
						var subTopology = existingSubTopologies[subTopologyName];
						subTopology.ForBimPlusObjectType = typeToUpload;
						sortedList.Add(subTopology);
					}
					else
					{
						EventService.Publish(LogEvent.Trace("Creating missing sub-topology with name '" + subTopologyName + "'"));
						var missingSubTopology = await BimPlusClient.CreateSubTopologyAsync(metaData.RootTopology.Id.Value, metaData.Project.Id, metaData.Model.Id, subTopologyName, createSubTopologiesOnServer,
								cancellationToken).ConfigureAwait(false);
						missingSubTopology.ForBimPlusObjectType = typeToUpload;
						sortedList.Add(missingSubTopology);
					}
				}
				else if (existingSubTopologies.ContainsKey(subTopologyName) & cleanupUnusedSubTopologies)
				{
					// Only reached when this type is not uploaded, a sub-topology with its name
					// exists and cleanup was requested; the delete is sent immediately.
					var subTopology = existingSubTopologies[subTopologyName];
					EventService.Publish(LogEvent.Trace($"Cleaning up unused sub-topologies is enabled: Deleting sub-topology with name '{subTopology.Name}' and ID '{subTopology.Id}'"));
					await BimPlusClient.DeleteObjectAsync(subTopology.Id.Value, cancellationToken).ConfigureAwait(false);
				}
			}

			// Order follows the dependency queue, so put tasks built from this array are created
			// in that order.
			metaData.SubTopologies = sortedList.ToArray();
		}



		protected IReadOnlyList<BimPlusApiObject> ConvertObjectsToApiObjects(BimPlusUploadMetaData metaData, IReadOnlyList<IBimPlusObject> objectsToConvert, Guid topologyId, BimPlusApiProjectOffset offSet)
		{
			var convertedBimPlusObjects = new List<BimPlusApiObject>();
			foreach (var obj in objectsToConvert)
			{
				// Each object is converted with the given topology id and the skip flags and
				// offset recorded for this upload.
				var converted = BimPlusObjectConverter.ConvertToBimPlusApiObject(metaData.Project.Id, metaData.Model.Id, topologyId, obj, metaData.SkipGeometryGeneration, metaData.SkipRelationObjectCreation, offSet);
				convertedBimPlusObjects.Add(converted);
			}

			return convertedBimPlusObjects;
		}

		protected List<TaskMetaData<bool>> PrepareDeleteRequests(IReadOnlyList<IBimPlusObject> objectsToDelete)
		{
			var taskList = new List<TaskMetaData<bool>>();
			if (objectsToDelete.Count == 0)
			{
				return taskList;
			}
			foreach (var obj in objectsToDelete)
			{
				// The delete runs only when ProcessTasksAsync invokes this delegate; each task
				// counts as one object and captures its own obj.
				taskList.Add(new TaskMetaData<bool>(obj.GetType(), 1, async(token) =>
				{
					EventService.Publish(LogEvent.Trace($"Deleting object with ID '{obj.BimPlusId}'"));
					await BimPlusClient.DeleteObjectAsync(obj.BimPlusId.Value, token).ConfigureAwait(false);
					return true;
				}));
			}

			return taskList;
		}

		protected List<TaskMetaData<bool>> PreparePutRequests(IReadOnlyList<IBimPlusObject> objectsToUpdate, int objectCountPerRequest, BimPlusUploadMetaData metaData,
			BimPlusApiProjectOffset offSet)
		{
			var taskList = new List<TaskMetaData<bool>>();
			if (objectsToUpdate.Count == 0)
			{
				return taskList;
			}

			foreach (var subTopology in metaData.SubTopologies)
			{
				// Matches the exact runtime type, so objects of a subclass or of a type with no
				// sub-topology produce no request here.
				var objectsOfType = objectsToUpdate.Where(x => x.GetType() == subTopology.ForBimPlusObjectType)
					.ToArray();
				// Ceiling division by integer steps: 250 objects at 100 per request gives 2, and
				// since 250 > 200 it becomes 3 chunks of 100, 100 and 50. A zero
				// objectCountPerRequest throws DivideByZeroException.
				var iterations = Math.Abs(objectsOfType.Length / objectCountPerRequest);
				if (objectsOfType.Length > iterations * objectCountPerRequest)
				{
					iterations++;
				}

				for (var i = 0; i < iterations; i++)
				{
					var chunk = objectsOfType.Skip(i * objectCountPerRequest).Take(objectCountPerRequest).ToArray();

					var taskMetaData = new TaskMetaData<bool>(subTopology.ForBimPlusObjectType, chunk.Length, async(token) =>
					{
						// Conversion is deferred into the task, so it runs only when the task is
						// processed.
						var bimPlusApiObjects = ConvertObjectsToApiObjects(metaData, chunk, subTopology.Id.Value, offSet);
						// Each task fills a separate copy, so parallel tasks never overwrite the
						// Children of the shared sub-topology.
						var cloned = CloneApiObject(subTopology);
						cloned.Children = bimPlusApiObjects.ToArray();

						EventService.Publish(
							LogEvent.Trace($"Uploading {chunk.Length} object(s) to sub-topology '{cloned.Name}' with ID '{cloned.Id}'"));
						await BimPlusClient.UpdateObjectAsync(cloned, token).ConfigureAwait(false);
						return true;
					});

					taskList.Add(taskMetaData);
				}
			}

			return taskList;
		}

		protected T CloneApiObject<T>(T source)
		{
			// A Json.NET round trip, so the copy holds only the members Json.NET serializes and
			// shares no references with the source.
			var serialized = JsonConvert.SerializeObject(source);
			var cloned = JsonConvert.DeserializeObject<T>(serialized);
			return cloned;
		}
		
		

		protected virtual async Task<TResult[]> ProcessTasksAsync<TResult>(List<TaskMetaData<TResult>> tasks, int parallelCount,
			Guid transactionId, double currentProgress, double progressAllocation, CancellationToken cancellationToken)
		{
			// The empty case returns early, which also keeps ReportProgress from dividing by a
			// zero task count.
			if (tasks.Count == 0)
			{
				return new TResult[0];
			}

			EventService.Publish(LogEvent.Trace($"Processing {tasks.Count} tasks, executing {parallelCount} tasks in parallel"));
			var results = new List<TResult>();
			// With one task in flight, tasks run strictly in list order and progress is reported
			// after each; the first exception stops the rest.
			if (parallelCount == 1)
			{
				var count = 0;
				foreach (var taskMeta in tasks)
				{
					var result = await taskMeta.Task.Invoke(cancellationToken).ConfigureAwait(false);
					ReportProgress(transactionId, tasks.Count, ++count, currentProgress, progressAllocation);
					results.Add(result);
				}
			}
			else
			{
				// Ceiling division into batches: 10 tasks with parallelCount 4 give 2, raised to 3
				// batches of 4, 4 and 2. A zero parallelCount throws DivideByZeroException.
				var iterations = Math.Abs(tasks.Count / parallelCount);
				if (parallelCount * iterations < tasks.Count)
				{
					iterations++;
				}

				for (var i = 0; i < iterations; i++)
				{
					var currentBatch = tasks.Skip(i * parallelCount).Take(parallelCount).ToList();
					// Each batch must finish before the next one starts, and results keep the
					// order of the task list.
					results.AddRange(await ExecuteTasksAsync(currentBatch, cancellationToken).ConfigureAwait(false));
					// Reports i * parallelCount processed tasks, the count before this batch: for
					// 10 tasks in batches of 4 that is 0, 4 and 8.
					ReportProgress(transactionId, tasks.Count, i * parallelCount, currentProgress, progressAllocation);
				}
			}

			return results.ToArray();
		}

		protected Task<TResult[]> ExecuteTasksAsync<TResult>(List<TaskMetaData<TResult>> tasks, CancellationToken cancellationToken)
		{
			// Invoking every delegate starts all of them at once; Task.WhenAll yields results in
			// input order and faults if any of them fails.
			var reqTasks = tasks.Select(x => x.Task.Invoke(cancellationToken)).ToArray();
			return Task.WhenAll(reqTasks);
		}

		protected void ReportProgress(Guid transactionId, double totalTasksCount, double processedTasksCount, double startPercentage = 0, double percentageAllocation = 100)
		{
			// Example: 4 of 10 tasks with start 65 and allocation 25 gives 40 %, so 65 + 0.4 × 25
			// = 75 is published.
			var currentBatchPercentage = processedTasksCount / totalTasksCount * 100;
			var totalPercentageOfAllTransactions =  startPercentage + currentBatchPercentage / 100 * percentageAllocation;
			EventService.Publish(ProgressEvent.Progress(transactionId, totalPercentageOfAllTransactions));
		}
	}
}
