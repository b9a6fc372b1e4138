/*
 * Shell view model that holds the content area, the busy flag with its status text, and the shared
 * message log. Navigation commands replace CurrentContent with a newly created view for the chosen
 * view model. Initialize subscribes to busy, restart and message events, which other view models
 * may publish from background threads. Each handler queues its UI change on the main thread
 * through the dispatcher and returns without waiting. The constructor only builds commands, so
 * Initialize has to run before any of these events are handled here.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using GarveNor.CodeContracts;
using ModelExchanger.Tools.GUI.Events;
using ModelExchanger.Tools.GUI.Services.Interfaces;
using MvvmCross.Base;
using MvvmCross.Commands;
using MvvmCross.Platforms.Wpf.Views;
using MvvmCross.ViewModels;

namespace ModelExchanger.Tools.GUI.ViewModels
{
  public class StartupViewModel : MvxViewModel
  {
    private readonly IMvxWpfViewLoader viewLoader;
    private readonly IEventService eventService;
    private readonly IMvxMainThreadAsyncDispatcher dispatcher;
    private bool isBusy;
    private FrameworkElement currentContent;
    private string messages;
    /// <summary>
    /// This starting text matches the status that publishers send when they leave the busy state.
    /// </summary>
    private string statusText = "Working...";

    public StartupViewModel(
      IMvxWpfViewLoader viewLoader,
      IEventService eventService,
      IMvxMainThreadAsyncDispatcher dispatcher)
    {
      this.viewLoader = Guard.IsNotNull(viewLoader, nameof (viewLoader));
      this.eventService = Guard.IsNotNull(eventService, nameof (eventService));
      this.dispatcher = Guard.IsNotNull(dispatcher, nameof (dispatcher));
      this.QuitCommand = (ICommand) new MvxCommand(new Action(this.QuitCommand_Execute));
      this.UpdatesCommand = (ICommand) new MvxCommand(new Action(this.UpdatesCommand_Execute));
      this.ImportExportCommand = (ICommand) new MvxCommand(new Action(this.ImportExportCommand_Execute));
      this.ExcelGeneratorCommand = (ICommand) new MvxCommand(new Action(this.ExcelGeneratorCommand_Execute));
      this.ClearMessagesCommand = (ICommand) new MvxCommand(new Action(this.ClearMessagesCommand_Execute));
      this.CopyMessagesToClipboardCommand = (ICommand) new MvxCommand(new Action(this.CopyMessagesToClipboardCommand_Execute));
      this.AttributesSyncCommand = (ICommand) new MvxCommand(new Action(this.AttributesSyncCommand_Execute));
    }

    public override System.Threading.Tasks.Task Initialize()
    {
      this.eventService.Subscribe<IsBusyChangedEvent>(new Action<IsBusyChangedEvent>(this.IsBusyChanged));
      this.eventService.Subscribe<ApplicationRestartEvent>(new Action<ApplicationRestartEvent>(this.ApplicationRestart));
      this.eventService.Subscribe<MessageEvent>(new Action<MessageEvent>(this.OnMessageReceived));
      return base.Initialize();
    }

    public bool IsBusy
    {
      get => this.isBusy;
      set
      {
        this.isBusy = value;
        this.RaisePropertyChanged(nameof (IsBusy));
      }
    }

    public string StatusText
    {
      get => this.statusText;
      set
      {
        this.statusText = value;
        this.RaisePropertyChanged(nameof (StatusText));
      }
    }

    public FrameworkElement CurrentContent
    {
      get => this.currentContent;
      set
      {
        this.currentContent = value;
        this.RaisePropertyChanged(nameof (CurrentContent));
      }
    }

    private void IsBusyChanged(IsBusyChangedEvent e)
    {
      // IsBusy and StatusText are set together on the main thread. Task.Run keeps the publisher
      // from waiting for the dispatch.
      Task.Run((Func<Task>) (() => this.dispatcher.ExecuteOnMainThreadAsync((Action) (() =>
      {
        this.IsBusy = e.Value;
        this.StatusText = e.Status;
      }), true)));
    }

    private void ApplicationRestart(ApplicationRestartEvent e)
    {
      Task.Run((Func<Task>) (() => this.dispatcher.ExecuteOnMainThreadAsync((Action) (() =>
      {
        // Shuts the application down, then starts a new process from the executing assembly's
        // location.
        Application.Current.Shutdown();
        Process.Start(Assembly.GetExecutingAssembly().Location);
      }), true)));
    }

    public ICommand QuitCommand { get; }

    public void QuitCommand_Execute() => Application.Current.Shutdown();

    public ICommand UpdatesCommand { get; }

    private void UpdatesCommand_Execute()
    {
      // Each navigation creates a new view, so this class keeps nothing of the page that was shown
      // before.
      this.CurrentContent = this.viewLoader.CreateView((MvxViewModelRequest) new MvxViewModelRequest(typeof (UpdatesViewModel)));
    }

    public ICommand ImportExportCommand { get; }

    private void ImportExportCommand_Execute()
    {
      this.CurrentContent = this.viewLoader.CreateView((MvxViewModelRequest) new MvxViewModelRequest(typeof (ImportExportViewModel)));
    }

    public ICommand ExcelGeneratorCommand { get; }

    private void ExcelGeneratorCommand_Execute()
    {
      this.CurrentContent = this.viewLoader.CreateView((MvxViewModelRequest) new MvxViewModelRequest(typeof (ExcelGeneratorViewModel)));
    }

    public ICommand AttributesSyncCommand { get; }

    private void AttributesSyncCommand_Execute()
    {
      this.CurrentContent = this.viewLoader.CreateView((MvxViewModelRequest) new MvxViewModelRequest(typeof (AttributesSyncViewModel)));
    }

    public ICommand ClearMessagesCommand { get; }

    private void ClearMessagesCommand_Execute() => this.Messages = string.Empty;

    public ICommand CopyMessagesToClipboardCommand { get; }

    /// <summary>
    /// Before the first message Messages is null, so an empty string is copied instead.
    /// </summary>
    private void CopyMessagesToClipboardCommand_Execute() => Clipboard.SetText(this.messages ?? string.Empty);

    public string Messages
    {
      get => this.messages;
      set
      {
        this.messages = value;
        this.RaisePropertyChanged(nameof (Messages));
      }
    }

    private void OnMessageReceived(MessageEvent e)
    {
      Task.Run((Func<Task>) (() => this.dispatcher.ExecuteOnMainThreadAsync((Action) (() =>
      {
        // Each message is appended as one line, "[local time][SOURCE]<tab>message", followed by a
        // newline. The whole string is reassigned so the binding updates, and then Scroll lets the
        // view move to the end.
        this.Messages = this.Messages + string.Format("[{0}][{1}]\t{2}{3}", (object) e.Timestamp.ToLocalTime(), (object) this.FormatSource(e.Source), (object) e.Message, (object) Environment.NewLine);
        EventHandler scroll = this.Scroll;
        if (scroll == null)
          return;
        scroll((object) this, EventArgs.Empty);
      }), true)));
    }

    /// <summary>
    /// Maps each MessageSource to its log label. A value outside the listed cases throws
    /// ArgumentOutOfRangeException inside the dispatched action.
    /// </summary>
    private string FormatSource(MessageSource source)
    {
      MessageSource messageSource = source;
      switch (messageSource)
      {
        case MessageSource.Global:
          return "GLOBAL";
        case MessageSource.Excel:
          return "EXCEL";
        case MessageSource.Json:
          return "JSON";
        case MessageSource.BimPlus:
          return "BIM+";
        case MessageSource.House:
          return "HOUSE";
        case MessageSource.AdvanceDesign:
          return "ADVANCE DESIGN";
        default:
          throw new ArgumentOutOfRangeException(nameof (source), (object) source, (string) null);
      }
    }

    /// <summary>
    /// Raised with EventArgs.Empty after each appended message, and only when a handler is
    /// attached.
    /// </summary>
    public event EventHandler Scroll;
  }
}
