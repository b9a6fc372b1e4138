/*
 * Uploads an analysis model to BIM+ and holds the UI state that shapes the upload: the target
 * project and division, the revision details and the transfer options. Export can first delete and
 * recreate the selected division. It then hands the model and ConnectionInfo to either the
 * revision-aware export service or the plain one, both resolved from Scope. While the upload runs,
 * progress events from the scoped event service are shown as busy messages. The transfer settings
 * have no fields here and are written straight to ConnectionInfo, so the export services see
 * whatever the UI last set.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GarveNor.Exceptions;
using GarveNor.Events;
using GarveNor.IOC;
using log4net;
using MvvmCross.Commands;
using MvvmCross.ViewModels;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.BimPlus.Client.Contracts;
using ModelExchanger.BimPlus.Client.Models;
using ModelExchanger.BimPlus.Conversion.Contracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.Base;
using IEventService = ModelExchanger.Tools.GUI.Services.Interfaces.IEventService;

// ReSharper disable PossibleNullReferenceException

namespace ModelExchanger.Tools.GUI.ViewModels.ExportViewModels
{
    public class BimPlusExportViewModel : BimPlusBaseViewModel, IExportViewModel
    {
        private string newProjectName;
        private string newDivisionName;
        private bool clearDivision;
        private bool createRevision;
        private string revisionName;
        private string revisionDescription;

        public BimPlusExportViewModel(IBootstrapperOrchestrator bootstrapperOrchestrator, IApplicationSettings settings, IEventService eventService, ILog logger)
            : base(bootstrapperOrchestrator, settings, eventService, logger)
        {
        }

        /// <summary>
        /// Returns true only when the chosen export service finishes. A ModelExchangerException or
        /// TaskCanceledException makes it return false instead of throwing, and the caller learns
        /// the details only from published messages and the log.
        /// </summary>
        public async Task<bool> Export(AnalysisModel model, CancellationToken token)
        {
            EventService.Publish(MessageEvent.BimPlus("Starting export..."));

            // Progress is subscribed on the scoped GarveNor event service, while user messages go
            // to the GUI event service. The using block disposes the subscription when Export
            // returns or throws, so progress from a finished upload no longer reaches the busy
            // indicator.
            var eventService = Scope.GetService<GarveNor.Events.IEventService>();
            using (eventService.Subscribe<ProgressEvent>(ReportProgress))
            {
                try
                {
                    if (ClearDivisionWhenUploading)
                    {
                        // Create a new division for the current model by recreating the current one.
                        IBimPlusClient client = Scope.GetService<IBimPlusClient>();
                        // The delete runs before the create, so the division is emptied by
                        // replacing it with a new one of the same name. This step needs
                        // ConnectionInfo.DivisionId to hold a value. These two calls take the
                        // token of the base class's cancellationTokenSource, while the export
                        // services below take the token passed to Export.
                        await client.DeleteDivisionAsync(ConnectionInfo.DivisionId.Value, cancellationTokenSource.Token).ConfigureAwait(false);
                        BimPlusApiDivision newDivision = await client.CreateDivisionAsync(SelectedProject, SelectedDivision.Name, cancellationTokenSource.Token).ConfigureAwait(false);
                        // The old division object is swapped for the new one in Divisions and in
                        // SelectedDivision, so later calls use the recreated division.
                        Divisions.Remove(SelectedDivision);
                        Divisions.Add(newDivision);
                        SelectedDivision = newDivision;
                    }
                    
                    // The revision path wraps RevisionName and RevisionDescription in a
                    // RevisionInfo, even when they are null. Otherwise the plain service uploads
                    // without revision data.
                    if (CreateRevisionWhenUploading)
                    {
                        IBimPlusExportWithRevisionService service = Scope.GetService<IBimPlusExportWithRevisionService>();
                        await service.ExportAsync(model, ConnectionInfo, new RevisionInfo(RevisionName, RevisionDescription), token).ConfigureAwait(false);
                    }
                    else
                    {
                        IBimPlusExportService service = Scope.GetService<IBimPlusExportService>();
                        await service.ExportAsync(model, ConnectionInfo, token).ConfigureAwait(false);
                    }
                    EventService.Publish(MessageEvent.BimPlus("Finished export."));
                    return true;
                }
                catch (ModelExchangerException mee)
                {
                    Exception innerException = mee.InnerException;

                    // A ValidationException wrapped in a ModelExchangerException shows only its
                    // own message, and any other cause shows GetMessages of the outer exception.
                    // "Finished export." is published in both cases, so the message log closes
                    // either way.
                    if (innerException is ValidationException ve)
                    {
                        EventService.Publish(MessageEvent.BimPlus(ve.Message));
                    }
                    else
                    {
                        EventService.Publish(MessageEvent.BimPlus(mee.GetMessages()));
                    }

                    EventService.Publish(MessageEvent.BimPlus("Finished export."));
                    Logger.Error(mee.Message, mee);
                    return false;
                }
                catch (TaskCanceledException tce)
                {
                    // Cancellation publishes no message; it is only logged, and Export returns
                    // false.
                    Logger.Error(tce.Message, tce);
                    return false;
                }
            }
        }

        /// <summary>
        /// Runs for each ProgressEvent during the upload. N2 formats the percentage with two
        /// decimals, so 42.5 becomes "Uploading to BIM+: 42.50%"; the decimal separator follows the
        /// current culture.
        /// </summary>
        private void ReportProgress(ProgressEvent e)
        {
            EventService.Publish(new IsBusyChangedEvent(true, $"Uploading to BIM+: {e.Percentage:N2}%"));
        }


        /// <summary>
        /// Export needs both a project and a division selected. No name or revision field is
        /// checked here.
        /// </summary>
        public bool CanExport()
        {
            return SelectedProject != null && SelectedDivision != null;
        }

        

        public string NewProjectName
        {
            get => newProjectName;
            set
            {
                newProjectName = value;
                RaisePropertyChanged(() => NewProjectName);
            }
        }

        public string NewDivisionName
        {
            get => newDivisionName;
            set
            {
                newDivisionName = value;
                RaisePropertyChanged(() => NewDivisionName);
            }
        }

        public bool ClearDivisionWhenUploading
        {
            get => clearDivision;
            set
            {
                clearDivision = value;
                RaisePropertyChanged(() => ClearDivisionWhenUploading);
            }
        }

        public bool CreateRevisionWhenUploading
        {
            get => createRevision;
            set
            {
                createRevision = value;
                RaisePropertyChanged(() => CreateRevisionWhenUploading);
            }
        }

        public string RevisionName
        {
            get => revisionName;
            set
            {
                revisionName = value;
                RaisePropertyChanged(() => RevisionName);
            }
        }

        public string RevisionDescription
        {
            get => revisionDescription;
            set
            {
                revisionDescription = value;
                RaisePropertyChanged(() => RevisionDescription);
            }
        }

        /// <summary>
        /// From here on, each getter and setter reads or writes the matching ConnectionInfo member.
        /// A change made directly on ConnectionInfo elsewhere shows up here, but without a change
        /// notification.
        /// </summary>
        public int ChunkSize
        {
            get => ConnectionInfo.ChunkSize;
            set
            {
                ConnectionInfo.ChunkSize = value;
                RaisePropertyChanged(() => ChunkSize);
            }
        }

        public int ParallelPutRequestCount
        {
            get => ConnectionInfo.ParallelProcessingCountForPUT;
            set
            {
                ConnectionInfo.ParallelProcessingCountForPUT = value;
                RaisePropertyChanged(() => ParallelPutRequestCount);
            }
        }

        public int ParallelDeleteRequestCount
        {
            get => ConnectionInfo.ParallelProcessCountForDELETE;
            set
            {
                ConnectionInfo.ParallelProcessCountForDELETE = value;
                RaisePropertyChanged(() => ParallelDeleteRequestCount);
            }
        }

        public bool SkipResults
        {
            get => ConnectionInfo.SkipResults;
            set
            {
                ConnectionInfo.SkipResults = value;
                RaisePropertyChanged(() => SkipResults);
            }
        }

        public bool UseAsyncFileUpload
        {
            get => ConnectionInfo.UseFileUpload;
            set
            {
                ConnectionInfo.UseFileUpload = value;
                RaisePropertyChanged(() => UseAsyncFileUpload);
            }
        }

        public bool CreateFilesDuringUpload
        {
            get => ConnectionInfo.CreateFilesOnDisk;
            set
            {
                ConnectionInfo.CreateFilesOnDisk = value;
                RaisePropertyChanged(() => CreateFilesDuringUpload);
            }
        }

        public bool UseProjectOffset
        {
            get => ConnectionInfo.UseProjectOffset;
            set
            {
                ConnectionInfo.UseProjectOffset = value;
                RaisePropertyChanged(() => UseProjectOffset);
            }
        }

        /// <summary>
        /// The getter builds a new MvxAsyncCommand on each read, so every binding that queries it
        /// receives a fresh instance.
        /// </summary>
        public ICommand CreateProjectCommand => new MvxAsyncCommand(CreateProjectCommand_Execute);

        /// <summary>
        /// A blank or whitespace name only publishes a hint. Otherwise the new project is added to
        /// Projects and selected, and NewProjectName is cleared through its setter, so the bound
        /// input raises a change and empties.
        /// </summary>
        private async Task CreateProjectCommand_Execute(CancellationToken arg)
        {
            if (string.IsNullOrWhiteSpace(NewProjectName))
            {
                EventService.Publish(MessageEvent.BimPlus("You must provide a project name!"));
                return;
            }

            EventService.Publish(MessageEvent.BimPlus("Creating project..."));
            BimPlusApiProject project = await BimPlusClient.CreateProject(newProjectName);
            Projects.Add(project);
            SelectedProject = project;
            NewProjectName = null;
            EventService.Publish(MessageEvent.BimPlus("Project created!"));
        }

        public ICommand CreateDivisionCommand => new MvxAsyncCommand(CreateDivisionCommand_Execute);

        /// <summary>
        /// Follows the same steps as creating a project. The division is created under the current
        /// SelectedProject, added to Divisions and selected, and NewDivisionName is then cleared.
        /// </summary>
        private async Task CreateDivisionCommand_Execute(CancellationToken arg)
        {
            if (string.IsNullOrWhiteSpace(NewDivisionName))
            {
                EventService.Publish(MessageEvent.BimPlus("You must provide a model name!"));
                return;
            }

            EventService.Publish(MessageEvent.BimPlus("Creating model..."));
            
            BimPlusApiDivision division = await BimPlusClient.CreateDivisionAsync(SelectedProject, newDivisionName, cancellationTokenSource.Token);
            Divisions.Add(division);
            SelectedDivision = division;
            NewDivisionName = null;
            EventService.Publish(MessageEvent.BimPlus("Model created!"));
        }
    }
}
