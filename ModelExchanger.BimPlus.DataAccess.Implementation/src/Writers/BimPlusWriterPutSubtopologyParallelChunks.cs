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
    /// Uploads a list of changed objects to BIM+ in phases, publishing progress as it goes. New and
    /// updated objects are sent as PUT requests in batches that respect type dependencies. Deleted
    /// objects are then removed, and geometry conversion runs last.
    /// </summary>
    public sealed class BimPlusWriterPutSubtopologyParallelChunks : BaseBimPlusWriterPut, IBimPlusWriter<WriterStyle>
    {
        public BimPlusWriterPutSubtopologyParallelChunks(IBimPlusClient bimPlusClient, IBimPlusObjectConverter bimPlusObjectConverter, IEventService eventService, IBimPlusIdentificationService bimPlusIdentificationService,
            IBimPlusObjectConfigurator bimPlusObjectConfigurator) : base(bimPlusClient, bimPlusObjectConverter, eventService, bimPlusIdentificationService, bimPlusObjectConfigurator)
        {
        }

        public override WriterStyle Supports => WriterStyle.PutSubTopologyParallelChunks;


        /// <summary>
        /// An empty list returns at once, without any log or progress events. Otherwise progress
        /// moves 0, 5, 10, 15 through preparation, then 15 to 65 during PUT, then to 90 after
        /// deletes, then stops.
        /// </summary>
        public override async Task WriteAsync(IReadOnlyList<IBimPlusObject> list, BimPlusApiConnectionInfo bimPlusApiConnectionInfo, CancellationToken cancellationToken)
        {
            Guard.IsNotNull(list, nameof(list));
            Guard.IsNotNull(bimPlusApiConnectionInfo, nameof(bimPlusApiConnectionInfo));

            if (list.Any())
            {
                EventService.Publish(LogEvent.Info($"Starting upload to BIM+ using strategy '{Supports}'"));

                var transactionId = Guid.NewGuid();
                EventService.Publish(ProgressEvent.Start(transactionId));
                var writeMetaData = await PrepareForUploadAsync(bimPlusApiConnectionInfo, cancellationToken).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();
                EventService.Publish(ProgressEvent.Progress(transactionId, 5d));

                // Runs before the state filters below, because objects may get ids from BIM+ here,
                // matched under the root topology.
                await BimPlusIdentificationService.UpdateObjectsWithIdsFromBimPlusAsync(writeMetaData.RootTopology.Id.Value, list, cancellationToken).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();
                EventService.Publish(ProgressEvent.Progress(transactionId, 10d));

                // Only types that actually gain or change objects get sub-topologies prepared;
                // unchanged and deleted objects contribute no types.
                var typesThatHaveAdditionOrUpdate = list.Where(x => x.State != BimPlusObjectState.Unchanged && !x.State.HasFlag(BimPlusObjectState.Deleted)).Select(x => x.GetType()).Distinct().ToArray();

                await PrepareSubTopologiesAsync(writeMetaData, typesThatHaveAdditionOrUpdate, bimPlusApiConnectionInfo.RevisionNumber, cancellationToken, true, false).ConfigureAwait(false);
                cancellationToken.ThrowIfCancellationRequested();
                EventService.Publish(ProgressEvent.Progress(transactionId, 15d));

                // An object counts as a PUT if either its New or its Updated flag is set, so a
                // combined state is included once.
                var putTasks = PreparePutRequests(list.Where(x => x.State.HasFlag(BimPlusObjectState.New) || x.State.HasFlag(BimPlusObjectState.Updated)).ToArray(),
                    bimPlusApiConnectionInfo.ChunkSize, writeMetaData, bimPlusApiConnectionInfo.Offset);
                var deleteTasks = PrepareDeleteRequests(list.Where(x => x.State.HasFlag(BimPlusObjectState.Deleted)).ToArray());

                EventService.Publish(LogEvent.Info("Sending data to BIM+"));
                // This calls the override below, so PUT tasks are ordered by type dependencies.
                await ProcessTasksAsync(putTasks, bimPlusApiConnectionInfo.ParallelProcessingCountForPUT, transactionId, 15d, 50d, cancellationToken).ConfigureAwait(false);
                EventService.Publish(LogEvent.Info("Data sent to BIM+"));
                cancellationToken.ThrowIfCancellationRequested();

                EventService.Publish(LogEvent.Info("Deleting objects from BIM+"));
                // The explicit base call bypasses the dependency-aware override, so delete tasks
                // use the base scheduling.
                await base.ProcessTasksAsync(deleteTasks, bimPlusApiConnectionInfo.ParallelProcessCountForDELETE, transactionId, 65d, 20d, cancellationToken).ConfigureAwait(false);
                EventService.Publish(LogEvent.Info("Objects deleted from BIM+"));
                EventService.Publish(ProgressEvent.Progress(transactionId, 90d));

                cancellationToken.ThrowIfCancellationRequested();
                // Geometry conversion is project-wide and runs after both PUT and delete have
                // finished.
                if (!bimPlusApiConnectionInfo.SkipGeometry)
                {
                    await BimPlusClient.ConvertGeometryAsync(writeMetaData.Project.Id, cancellationToken).ConfigureAwait(false);
                }

                EventService.Publish(ProgressEvent.Stop(transactionId));
            }
        }

        /// <summary>
        /// Runs tasks in batches of up to parallelCount, with at most one task per type in a batch.
        /// A type is held back until every task of each type it depends on has executed. Tasks that
        /// cannot join the current batch are put back at the end of the queue. Results are appended
        /// in execution order, not input order.
        /// </summary>
        protected async override Task<TResult[]> ProcessTasksAsync<TResult>(List<TaskMetaData<TResult>> tasks, int parallelCount, Guid transactionId, double currentProgress, double progressAllocation, CancellationToken cancellationToken)
        {
            var results = new List<TResult>();
            if (tasks.Count == 0)
            {
                return results.ToArray(); //nothing to do
            }
            EventService.Publish(LogEvent.Trace($"Processing {tasks.Count} tasks, executing {parallelCount} tasks in parallel when possible."));
            // Counts the total tasks per type. Together with the processed counts, this decides
            // when a dependency is complete and drives progress.
            var tasksPerTypeOverview = tasks.GroupBy(x => x.TypeOfObjectBeingProcessed).ToDictionary(x => x.Key, y => y.Count());
            // Every type starts at zero processed. Counts rise only after a batch has executed, so
            // dependents wait for real completion.
            var tasksPerTypeProcessed = new Dictionary<Type, int>(tasksPerTypeOverview.ToDictionary(x => x.Key, y => 0));
            var workToDoThisRound = new List<TaskMetaData<TResult>>();
            var queue = new Queue<TaskMetaData<TResult>>(tasks);
            // A pass is one sweep over as many tasks as the queue held when the pass began.
            // Starting previous at -1 means the first pass can never look stalled.
            var currentIterationQueueCount = queue.Count;
            var previousIterationQueueCount = -1;
            var currentInterationProcessedCount = 0;
            var iterationCount = 0;

            while (queue.Count > 0)
            {
                var task = queue.Dequeue(); // get a task from the queue

                currentInterationProcessedCount++;

                if (CanProcess(task.TypeOfObjectBeingProcessed, tasksPerTypeOverview, tasksPerTypeProcessed))
                {
                    // A second task of a type already in the batch is requeued, so no two tasks of
                    // the same type share a batch.
                    if (workToDoThisRound.All(x => x.TypeOfObjectBeingProcessed != task.TypeOfObjectBeingProcessed))
                    {
                        workToDoThisRound.Add(task); //add to work to do.
                    }
                    else
                    {
                        queue.Enqueue(task); //go back in the queue 
                    }
                }
                else
                {
                    queue.Enqueue(task); //go back in the queue 
                }

                // The batch runs as soon as it is full. The partially built pass then continues
                // with the next queued task.
                if (parallelCount == workToDoThisRound.Count) // if all slots are full process 
                {
                    results.AddRange(await ExecuteTasksAndUpdateProcessedCountAsync(workToDoThisRound, tasksPerTypeProcessed, cancellationToken).ConfigureAwait(false));
                    workToDoThisRound = new List<TaskMetaData<TResult>>(parallelCount);
                    ReportPUTProgress(transactionId, tasksPerTypeOverview, tasksPerTypeProcessed);
                }

                // End of a pass, when the number dequeued equals the count taken at its start.
                if (currentIterationQueueCount == currentInterationProcessedCount)
                {
                    iterationCount++;
                    // Two passes in a row starting with the same queue length means nothing more
                    // can join the batch, so the partial batch is flushed. Example with
                    // parallelCount 3 and tasks A1, A2, B1, where B depends on A. Pass 1 takes A1
                    // and requeues A2 and B1 (lengths 3, then 2). Passes 2 and 3 start at 2 each,
                    // so A1 runs. Pass 4 adds A2, and it runs when that pass ends. Pass 5 adds B1,
                    // the queue empties, and the final flush runs it.
                    if (previousIterationQueueCount == currentIterationQueueCount && workToDoThisRound.Any())
                    {
                        results.AddRange(await
                            ExecuteTasksAndUpdateProcessedCountAsync(workToDoThisRound, tasksPerTypeProcessed, cancellationToken).ConfigureAwait(false));
                        workToDoThisRound = new List<TaskMetaData<TResult>>(parallelCount);
                        ReportPUTProgress(transactionId,
                            tasksPerTypeOverview, tasksPerTypeProcessed);
                    }
                    previousIterationQueueCount = currentIterationQueueCount;
                    // The next pass covers exactly the tasks now waiting in the queue.
                    currentIterationQueueCount = queue.Count;
                    currentInterationProcessedCount = 0;
                }
            }

            // Runs whatever batch remains when the queue empties, such as B1 in the example above.
            if (workToDoThisRound.Any())
            {
                results.AddRange(
                    await ExecuteTasksAndUpdateProcessedCountAsync(workToDoThisRound, tasksPerTypeProcessed, cancellationToken).ConfigureAwait(false));
            }

            ReportPUTProgress(transactionId, tasksPerTypeOverview, tasksPerTypeProcessed);

            return results.ToArray();
        }

        /// <summary>
        /// Returns true when the type has no dependencies, or when every dependency that has tasks
        /// in this run has all of them processed.
        /// </summary>
        private bool CanProcess(Type typeBeingProcessed, Dictionary<Type, int> tasksPerTypeOverview, Dictionary<Type, int> tasksPerTypeProcessed)
        {
            var typeConfig = BimPlusObjectConfigurator.GetConfiguration(typeBeingProcessed);
            var dependsOn = typeConfig.DependsOn();
            if ((dependsOn is null) || !dependsOn.Any())
            {
                return true;
            }

            // Dependencies on itself and on types without tasks are dropped, so they never block.
            // If nothing remains, All returns true.
            var dependsOnTypesExcludingSelf = dependsOn.Where(x => x != typeBeingProcessed && tasksPerTypeOverview.ContainsKey(x)).ToArray();
            return dependsOnTypesExcludingSelf.All(x => tasksPerTypeOverview[x] == tasksPerTypeProcessed[x]);
        }

        private async Task<TResult[]> ExecuteTasksAndUpdateProcessedCountAsync<TResult>(List<TaskMetaData<TResult>> workToDo, Dictionary<Type, int> tasksPerTypeProcessed, CancellationToken cancellationToken)
        {
            var workResults = await ExecuteTasksAsync(workToDo, cancellationToken).ConfigureAwait(false);
            // Processed counts rise only after the whole batch's execution completes.
            workToDo.ForEach(x => tasksPerTypeProcessed[x.TypeOfObjectBeingProcessed]++);
            return workResults;
        }


        /// <summary>
        /// Converts processed and total task counts into progress, using start 15 and allocation
        /// 50. These match the values WriteAsync passes for the PUT phase.
        /// </summary>
        private void ReportPUTProgress(Guid transactionId, Dictionary<Type, int> tasksPerTypeOverview, Dictionary<Type, int> tasksPerTypeProcessed)
        {
            var total = tasksPerTypeOverview.Sum(x => x.Value);
            var current = tasksPerTypeProcessed.Sum(x => x.Value);
            ReportProgress(transactionId, total, current, 15d, 50d);
        }
    }
}
