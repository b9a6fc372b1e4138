/*
 * Scrolls the messages area to the end whenever StartupViewModel raises Scroll. It subscribes when
 * the DataContext is first set and unsubscribes on dispose.
 */
using System;
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;
using ModelExchanger.Tools.GUI.ViewModels;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for MessagesView.xaml
	/// </summary>
	public partial class MessagesView : MvxWpfView
	{
		private StartupViewModel context;

		public MessagesView()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				context.Scroll -= OnMessageReceived;
			}
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// Only the first assignment from null subscribes; later DataContext changes are not
			// followed.
			if (e.Property.Name == "DataContext" && e.OldValue == null && e.NewValue != null)
			{
				context = ((StartupViewModel)e.NewValue);
				context.Scroll += OnMessageReceived;
			}
			base.OnPropertyChanged(e);
		}

		private void OnMessageReceived(object sender, EventArgs e)
		{
			// Invoke runs the scroll on the view's dispatcher thread and blocks the raising thread
			// until it finishes.
			this.Dispatcher.Invoke(MessagesScrollViewer.ScrollToEnd);
		}
	}
}
