/*
 * Lets the user tick configured Excel types, pick a target file and write a workbook that holds
 * one header-only sheet for each ticked type. Initialize fills AvailableTypes from the
 * configurator in a scope of the Excel data access bootstrapper. The select and deselect commands
 * flip each row's Include flag, and the file command stores the chosen FileInfo and refreshes
 * FileName. Generation first checks that a file and at least one ticked type exist, then writes in
 * two passes: a trial pass in memory that finds the sheets that can be written, and a real pass
 * into the file with only those. Each outcome is reported as a MessageEvent through the event
 * service, and exceptions are not rethrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using GarveNor.CodeContracts;
using GarveNor.IOC;
using ModelExchanger.AnalysisDataModel.Enums;
using ModelExchanger.Excel.DataAccess.Contracts;
using ModelExchanger.Excel.DataAccess.Implementation.Bootstrappers;
using ModelExchanger.Excel.DataAccess.Implementation.Writers;
using ModelExchanger.Excel.DataAccess.Models.Infrastructure;
using ModelExchanger.Excel.DataAccess.Models.Interfaces;
using ModelExchanger.Tools.Excel;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Extensions;
using ModelExchanger.Tools.GUI.Services.Implementation;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.Commands;
using MvvmCross.ViewModels;

namespace ModelExchanger.Tools.GUI.ViewModels
{
  public class ExcelGeneratorViewModel : MvxViewModel
  {
    private readonly IEventService eventService;
    private readonly ISelectFileService selectFileService;
    private readonly IBootstrapper bootstrapper;
    /// <summary>
    /// Stays null until a file is chosen, and GenerateExcelCommand refuses to run while it is null.
    /// </summary>
    private System.IO.FileInfo file;
    private ObservableCollection<ExcelItemType> availableTypes = new ObservableCollection<ExcelItemType>();
    /// <summary>
    /// Defaults to metric; it is read only when generating, where it picks the SystemOfUnits passed
    /// to every writer call.
    /// </summary>
    private bool useMetricUnits = true;

    public ExcelGeneratorViewModel(
      IBootstrapperOrchestrator orchestrator,
      ISelectFileService selectFileService,
      IEventService eventService)
    {
      Guard.IsNotNull(orchestrator, nameof (orchestrator));
      this.selectFileService = Guard.IsNotNull(selectFileService, nameof (selectFileService));
      this.eventService = Guard.IsNotNull(eventService, nameof (eventService));
      // Only the bootstrapper of the Excel data access is needed: its scope holds the sheet
      // configurations, the worksheet writers and the workbook wrapper, which the Excel module's
      // own scope reaches only inside its export. The orchestrator itself is not kept.
      this.bootstrapper =
        orchestrator.GetBootstrapper(typeof (SimpleInjectorBootstrapper).Assembly);
    }

    public override System.Threading.Tasks.Task Initialize()
    {
      // One row per configured Excel type, in the configurator's order, named after its sheet.
      using (IScopedServiceProvider scope = this.bootstrapper.CreateThreadedScope())
      {
        IExcelObjectConfigurator configurator = scope.GetService<IExcelObjectConfigurator>();
        // Each configured Type is mapped through GetConfiguration, so a row carries that
        // configuration's worksheet name, worksheet type and configured type. Include starts
        // false, so nothing is ticked at first. The assignment goes through the setter so that the
        // view rebinds to the new collection.
        this.AvailableTypes = new ObservableCollection<ExcelItemType>(configurator.GetConfiguredTypes().Select<Type, IExcelObjectConfiguration>(new Func<Type, IExcelObjectConfiguration>(configurator.GetConfiguration)).Select<IExcelObjectConfiguration, ExcelItemType>((Func<IExcelObjectConfiguration, ExcelItemType>) (x => new ExcelItemType()
        {
          Name = x.Worksheet,
          WorksheetType = x.WorksheetType,
          ExcelType = x.ConfiguredType
        })));
      }
      return base.Initialize();
    }

    public string FileName
    {
      get
      {
        System.IO.FileInfo fileInfo = this.file;
        // Shows "..." while no file has been chosen.
        return (fileInfo != null ? fileInfo.FullName : null) ?? "...";
      }
    }

    public ObservableCollection<ExcelItemType> AvailableTypes
    {
      get => this.availableTypes;
      set
      {
        this.availableTypes = value;
        this.RaisePropertyChanged(nameof (AvailableTypes));
      }
    }

    public ICommand SelectAllTypesCommand
    {
      // Each read of the property builds a new MvxCommand with no CanExecute, so the command is
      // always enabled.
      get => (ICommand) new MvxCommand(new Action(this.SelectAllTypesCommand_Execute));
    }

    private void SelectAllTypesCommand_Execute()
    {
      // Setting Include raises PropertyChanged on each row, so the check boxes update without the
      // collection being replaced.
      foreach (ExcelItemType availableType in (Collection<ExcelItemType>) this.availableTypes)
        availableType.Include = true;
    }

    public ICommand DeselectAllTypesCommand
    {
      get => (ICommand) new MvxCommand(new Action(this.DeselectAllTypesCommand_Execute));
    }

    private void DeselectAllTypesCommand_Execute()
    {
      foreach (ExcelItemType availableType in (Collection<ExcelItemType>) this.availableTypes)
        availableType.Include = false;
    }

    public ICommand SelectFileCommand
    {
      get => (ICommand) new MvxCommand(new Action(this.SelectFileCommand_Execute));
    }

    private void SelectFileCommand_Execute()
    {
      // Whatever the service returns replaces the previous file. FileName is computed from the
      // field, so its change has to be raised by hand.
      this.file = this.selectFileService.SaveFile(SelectFileServiceFileFilter.Excel);
      this.RaisePropertyChanged(nameof (FileName));
    }

    public ICommand GenerateExcelCommand
    {
      get => (ICommand) new MvxCommand(new Action(this.GenerateExcelCommand_Execute));
    }

    private void GenerateExcelCommand_Execute()
    {
      // The checks run in order, file first and then at least one ticked type; a failed check only
      // publishes a message.
      if (this.file == null)
      {
        this.eventService.Publish<MessageEvent>(new MessageEvent("Please choose a file to save the generated excel to first."));
      }
      else if (!((IEnumerable<ExcelItemType>) this.AvailableTypes).Any<ExcelItemType>((Func<ExcelItemType, bool>) (x => x.Include)))
      {
        this.eventService.Publish<MessageEvent>(new MessageEvent("Please select some types first."));
      }
      else
      {
        try
        {
          // Each ticked type gets its sheet with only its headers, for the newest supported file
          // version, written by the module's writer for its worksheet type with no objects. The
          // module's export cannot do this, as it skips types without objects.
          Version version = ExcelConstants.SupportedSafVersions.Last<Version>();
          SystemOfUnits units = this.UseMetricUnits ? SystemOfUnits.Metric : SystemOfUnits.Imperial;
          List<ExcelItemType> written = new List<ExcelItemType>();
          List<string> leftOut = new List<string>();
          using (IScopedServiceProvider scope = this.bootstrapper.CreateThreadedScope())
          {
            // FileInfo.Create creates the file or truncates an existing one. The stream stays open
            // through both passes until Save.
            using (FileStream stream = this.file.Create())
            {
              IExcelWrapper wrapper = scope.GetService<IExcelWrapper>();
              IExcelWorksheetWriterRepository writers = scope.GetService<IExcelWorksheetWriterRepository>();
              // Both passes use this same lambda. It creates the sheet under the row's Name, takes
              // the writer for the row's worksheet type from the repository, and has it write an
              // empty object list, passing the version as both version arguments.
              Action<ExcelItemType> write = (Action<ExcelItemType>) (x =>
              {
                wrapper.CreateWorksheet(x.Name);
                writers.Get(x.WorksheetType).Write(wrapper, x.ExcelType, (IEnumerable<IExcelModuleObject>) new IExcelModuleObject[0], units, version, version);
              });
              // The ticked sheets are first tried in a workbook in memory: a sheet that its writer
              // refuses without objects is left out of the file and named, with the module's
              // reason, in the message.
              wrapper.Open((Stream) new MemoryStream());
              // Ticked rows are visited in collection order, which is the configurator's order.
              foreach (ExcelItemType excelItemType in ((IEnumerable<ExcelItemType>) this.AvailableTypes).Where<ExcelItemType>((Func<ExcelItemType, bool>) (x => x.Include)))
              {
                try
                {
                  write(excelItemType);
                  written.Add(excelItemType);
                }
                catch (Exception ex)
                {
                  // Each entry is the row's name followed by the exception's messages in
                  // parentheses.
                  leftOut.Add(excelItemType.Name + " (" + ex.GetMessages() + ")");
                }
              }
              // Reopening the wrapper on the file stream starts the real pass. Only rows that
              // wrote in memory without an exception are written again, and an exception here is
              // not caught per row, so it falls to the outer catch.
              wrapper.Open((Stream) stream);
              written.ForEach(write);
              // Save runs before the using blocks dispose the file stream and the scope.
              wrapper.Save();
            }
          }
          // With no left-out entries, the message ends with the full path and a period. Otherwise
          // the entries follow it, joined with "; ".
          this.eventService.Publish<MessageEvent>(MessageEvent.Excel("Generated " + this.file.FullName + "." + (leftOut.Count == 0 ? "" : " Left out: " + string.Join("; ", (IEnumerable<string>) leftOut) + ".")));
        }
        catch (Exception ex)
        {
          // A failure in scope creation, file creation, the real pass or Save ends here, and its
          // messages are published.
          this.eventService.Publish<MessageEvent>(new MessageEvent(ex.GetMessages()));
        }
      }
    }

    public bool UseMetricUnits
    {
      get => this.useMetricUnits;
      set
      {
        this.useMetricUnits = value;
        this.RaisePropertyChanged(nameof (UseMetricUnits));
      }
    }
  }
}
