/*
 * Hosts one import side and one export side, each chosen by name, and runs an import followed by
 * an export. Choosing a key from AvailableImportViews or AvailableExportViews loads the matching
 * view through the view loader. Whenever a command runs, that view's DataContext is cast to
 * IImportViewModel or IExportViewModel. ExecuteCommand is enabled once both views exist, and
 * ValidateCommand once the import view model reports it can validate; a
 * CanImportBeValidatedChangedEvent makes the view re-query ValidateCommand. Busy state, timings
 * and errors are published as IsBusyChangedEvent and MessageEvent through the event service.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using GarveNor.CodeContracts;
using ModelExchanger.AnalysisDataModel;
using ModelExchanger.AnalysisDataModel.Models;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using ModelExchanger.Tools.GUI.ViewModels.ExportViewModels;
using ModelExchanger.Tools.GUI.ViewModels.ImportViewModels;
using MvvmCross.Commands;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;

namespace ModelExchanger.Tools.GUI.ViewModels
{
  public class ImportExportViewModel : MvxViewModel
  {
    private readonly IMvxWpfViewLoader viewLoader;
    private readonly IEventService eventService;
    private KeyValuePair<string, Type> selectedImportViewModel;
    private KeyValuePair<string, Type> selectedExportViewModel;
    private FrameworkElement currentImportView;
    private FrameworkElement currentExportView;

    /// <summary>
    /// A new dictionary is built on each read. The selected pair's Value is the view model type to
    /// load. Import offers four entries and export three; export has no "House" entry.
    /// </summary>
    public Dictionary<string, Type> AvailableImportViews
    {
      get
      {
        return new Dictionary<string, Type>()
        {
          {
            "SAF",
            typeof (ExcelImportViewModel)
          },
          {
            "JSON",
            typeof (JsonImportViewModel)
          },
          {
            "Bimplus",
            typeof (BimPlusImportViewModel)
          },
          {
            "House",
            typeof (HouseImportViewModel)
          }
        };
      }
    }

    public Dictionary<string, Type> AvailableExportViews
    {
      get
      {
        return new Dictionary<string, Type>()
        {
          {
            "SAF",
            typeof (ExcelExportViewModel)
          },
          {
            "JSON",
            typeof (JsonExportViewModel)
          },
          {
            "Bimplus",
            typeof (BimPlusExportViewModel)
          }
        };
      }
    }

    public ImportExportViewModel(IMvxWpfViewLoader viewLoader, IEventService eventService)
    {
      this.viewLoader = viewLoader;
      this.eventService = Guard.IsNotNull(eventService, nameof (eventService));
      // The false argument disallows concurrent execution, so a second run does not start while
      // one is running. The cancellation token passed to the execute method comes from the
      // command.
      this.ExecuteCommand = (ICommand) new MvxAsyncCommand(new Func<System.Threading.CancellationToken, System.Threading.Tasks.Task>(this.ExecuteCommand_Execute), new Func<bool>(this.ExecuteCommand_CanExecute), false);
      this.ValidateCommand = (ICommand) new MvxAsyncCommand(new Func<System.Threading.CancellationToken, System.Threading.Tasks.Task>(this.ValidateCommand_Execute), new Func<bool>(this.ValidateCommand_CanExecute), false);
      this.eventService.Subscribe<CanImportBeValidatedChangedEvent>(new Action<CanImportBeValidatedChangedEvent>(this.OnCanImportBeValidatedChanged));
    }

    /// <summary>
    /// Casts ValidateCommand back to its concrete command type to raise CanExecuteChanged, so the
    /// view re-reads ValidateCommand_CanExecute.
    /// </summary>
    private void OnCanImportBeValidatedChanged(CanImportBeValidatedChangedEvent e)
    {
      ((MvxCommandBase) (MvxAsyncCommand) this.ValidateCommand).RaiseCanExecuteChanged();
    }

    private bool ExecuteCommand_CanExecute()
    {
      return this.CurrentImportView != null && this.CurrentExportView != null;
    }

    private async System.Threading.Tasks.Task ExecuteCommand_Execute(
      System.Threading.CancellationToken arg)
    {
      // Both views are present because CanExecute requires them. The casts rely on each view's
      // DataContext implementing the side's interface.
      IImportViewModel currentImportViewModel = (IImportViewModel) this.CurrentImportView.DataContext;
      IExportViewModel currentExportViewModel = (IExportViewModel) this.CurrentExportView.DataContext;
      // The import side is checked through CanImport first; CanExport() is called only after that
      // check passes.
      if (!currentImportViewModel.CanImport)
      {
        this.eventService.Publish<MessageEvent>(new MessageEvent("Please complete all required tasks on the import side first."));
      }
      else
      {
        if (currentExportViewModel.CanExport())
        {
          // One stopwatch times both phases. The import duration is the elapsed time right after
          // the import, and the export duration is the total minus that: for example, a total of
          // 1200 ms after a 500 ms import gives 700 ms.
          Stopwatch sw = new Stopwatch();
          long importDuration = 0;
          long exportDuration = 0;
          try
          {
            this.eventService.Publish<IsBusyChangedEvent>(new IsBusyChangedEvent(true, "Importing..."));
            sw.Start();
            // Because of ConfigureAwait(false), the rest of the method may run off the UI thread.
            // From here on it only publishes events, which StartupViewModel moves to the main
            // thread.
            AnalysisModel result = await currentImportViewModel.Import(arg).ConfigureAwait(false);
            importDuration = sw.ElapsedMilliseconds;
            bool exported = false;
            // If the import returns a null model, the export is skipped and exported stays false,
            // so no statistics are shown and only the busy state is cleared.
            if (result != null)
            {
              this.eventService.Publish<IsBusyChangedEvent>(new IsBusyChangedEvent(true, "Exporting..."));
              exported = await currentExportViewModel.Export(result, arg).ConfigureAwait(false);
            }
            sw.Stop();
            exportDuration = sw.ElapsedMilliseconds - importDuration;
            if (exported)
              this.ShowStatistics(this.GetStatistics(result), importDuration, exportDuration);
          }
          catch (Exception ex)
          {
            this.eventService.Publish<MessageEvent>(new MessageEvent(ex.GetMessages()));
          }
          // The busy state is cleared after both success and a caught failure. The status is reset
          // to "Working...", the text StartupViewModel starts with.
          this.eventService.Publish<IsBusyChangedEvent>(new IsBusyChangedEvent(false, "Working..."));
          return;
        }
        // Reached when the export side's CanExport() returns false.
        this.eventService.Publish<MessageEvent>(new MessageEvent("Please complete all required tasks on the export side first."));
      }
    }

    public ICommand ExecuteCommand { get; }

    private bool ValidateCommand_CanExecute()
    {
      // This is false while no import view is loaded; otherwise it is the current import view
      // model's CanValidate.
      return this.CurrentImportView != null && (this.CurrentImportView.DataContext as IImportViewModel).CanValidate;
    }

    private async System.Threading.Tasks.Task ValidateCommand_Execute(
      System.Threading.CancellationToken arg)
    {
      IImportViewModel currentImportViewModel = (IImportViewModel) this.CurrentImportView.DataContext;
      this.eventService.Publish<IsBusyChangedEvent>(new IsBusyChangedEvent(true, "Validating..."));
      Stopwatch sw = new Stopwatch();
      try
      {
        sw.Start();
        // The result of validation is not inspected here. Only the duration is reported, for
        // example "Validation took 350 ms"; on failure, the exception's messages are published
        // instead.
        await currentImportViewModel.Validate(arg).ConfigureAwait(false);
        sw.Stop();
        this.eventService.Publish<MessageEvent>(new MessageEvent(string.Format("Validation took {0} ms", (object) sw.ElapsedMilliseconds)));
      }
      catch (Exception ex)
      {
        this.eventService.Publish<MessageEvent>(new MessageEvent(ex.GetMessages()));
      }
      this.eventService.Publish<IsBusyChangedEvent>(new IsBusyChangedEvent(false, "Working..."));
    }

    public ICommand ValidateCommand { get; }

    public KeyValuePair<string, Type> SelectedImportViewModel
    {
      get => this.selectedImportViewModel;
      set
      {
        this.selectedImportViewModel = value;
        this.RaisePropertyChanged(nameof (SelectedImportViewModel));
        // A new view is created for the pair's type and replaces the previous one. Both commands
        // depend on CurrentImportView, so both are re-queried.
        this.CurrentImportView = this.viewLoader.CreateView(new MvxViewModelRequest(value.Value));
        ((MvxCommandBase) (MvxAsyncCommand) this.ExecuteCommand).RaiseCanExecuteChanged();
        ((MvxCommandBase) (MvxAsyncCommand) this.ValidateCommand).RaiseCanExecuteChanged();
      }
    }

    public KeyValuePair<string, Type> SelectedExportViewModel
    {
      get => this.selectedExportViewModel;
      set
      {
        this.selectedExportViewModel = value;
        this.RaisePropertyChanged(nameof (SelectedExportViewModel));
        // Only ExecuteCommand is re-queried here, because ValidateCommand does not depend on the
        // export side.
        this.CurrentExportView = this.viewLoader.CreateView(new MvxViewModelRequest(value.Value));
        ((MvxCommandBase) (MvxAsyncCommand) this.ExecuteCommand).RaiseCanExecuteChanged();
      }
    }

    public FrameworkElement CurrentImportView
    {
      get => this.currentImportView;
      set
      {
        this.currentImportView = value;
        this.RaisePropertyChanged(nameof (CurrentImportView));
      }
    }

    public FrameworkElement CurrentExportView
    {
      get => this.currentExportView;
      set
      {
        this.currentExportView = value;
        this.RaisePropertyChanged(nameof (CurrentExportView));
      }
    }

    /// <summary>
    /// The message is "Finished!", then one line each for the import and export durations, then the
    /// counts block.
    /// </summary>
    private void ShowStatistics(string counts, long importDuration, long exportDuration)
    {
      StringBuilder stringBuilder = new StringBuilder();
      stringBuilder.AppendLine("Finished!");
      stringBuilder.AppendLine(string.Format("- Import took {0} milliseconds", (object) importDuration));
      stringBuilder.AppendLine(string.Format("- Export took {0} milliseconds", (object) exportDuration));
      stringBuilder.AppendLine(counts);
      this.eventService.Publish<MessageEvent>(new MessageEvent(stringBuilder.ToString()));
    }

    /// <summary>
    /// Objects are grouped by runtime type name without generic arity, with groups in order of
    /// first appearance. For example, a model with three objects of types A, A and B gives "-
    /// Objects exported: 3", "-- A: 2" and "-- B: 1".
    /// </summary>
    private string GetStatistics(AnalysisModel model)
    {
      if (model == null)
        return "- Objects exported: 0";
      return string.Format("- Objects exported: {0}{1}", (object) model.Count, (object) Environment.NewLine) + string.Join(Environment.NewLine, model.GroupBy<IAnalysisObject, string>((Func<IAnalysisObject, string>) (x => this.GetNameWithoutGenericArity(x.GetType()))).Select<IGrouping<string, IAnalysisObject>, string>((Func<IGrouping<string, IAnalysisObject>, string>) (x => string.Format("-- {0}: {1}", (object) x.Key, (object) x.Count()))).ToArray<string>());
    }

    private string GetNameWithoutGenericArity(Type t)
    {
      string name = t.Name;
      // Generic type names carry a backtick and an arity, so "List`1" becomes "List"; names
      // without a backtick are returned unchanged.
      int length = name.IndexOf('`');
      return length == -1 ? name : name.Substring(0, length);
    }
  }
}
