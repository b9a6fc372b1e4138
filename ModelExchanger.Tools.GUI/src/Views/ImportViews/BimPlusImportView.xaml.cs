/*
 * Copies the PasswordBox text into the BimPlusImportViewModel's connection info on each change.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;
using ModelExchanger.Tools.GUI.ViewModels.ImportViewModels;

namespace ModelExchanger.Tools.GUI.Views.ImportViews
{
	/// <summary>
	/// Interaction logic for BimPlusImportView.xaml
	/// </summary>
	public partial class BimPlusImportView : MvxWpfView
	{
		public BimPlusImportView()
		{
			this.InitializeComponent();
		}

		private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			if (DataContext != null)
			{
				// The cast throws if DataContext holds any other type.
				var viewModel = (BimPlusImportViewModel)DataContext;
				viewModel.ConnectionInfo.Password = ((System.Windows.Controls.PasswordBox)sender).Password;
			}
		}
	}
}
