/*
 * Keeps the PasswordBox and AttributesSyncViewModel in step by hand. The model's OnPasswordSet
 * event writes text into the box, and the box's PasswordChanged writes into
 * ConnectionInfo.Password.
 */
using System.Windows;
using MvvmCross.Platforms.Wpf.Views;
using ModelExchanger.Tools.GUI.ViewModels;

namespace ModelExchanger.Tools.GUI.Views
{
	/// <summary>
	/// Interaction logic for AttributesSyncView.xaml
	/// </summary>
	public partial class AttributesSyncView : MvxWpfView
	{

		private AttributesSyncViewModel viewModel;

		public AttributesSyncView()
		{
			this.InitializeComponent();
		}

		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			// The cast throws unless the new DataContext is null or an AttributesSyncViewModel.
			if (e.Property.Name == "DataContext")
			{
				this.viewModel = (AttributesSyncViewModel)this.DataContext;
				if (this.viewModel == null)
				{
					base.OnPropertyChanged(e);
					return;
				}
				this.viewModel.OnPasswordSet += this.ViewModelOnOnPasswordSet;

				// The handler is detached while the box gets its initial value from
				// viewModel.Password, so loading it does not write back into ConnectionInfo.
				this.txtPassword.PasswordChanged -= this.PasswordBox_OnPasswordChanged;
				this.txtPassword.Password = this.viewModel.Password;
				this.txtPassword.PasswordChanged += this.PasswordBox_OnPasswordChanged;
			}

			base.OnPropertyChanged(e);
		}

		private void ViewModelOnOnPasswordSet(object sender, string e)
		{
			this.txtPassword.Password = e;
		}

		private void PasswordBox_OnPasswordChanged(object sender, RoutedEventArgs e)
		{
			// Before any view model is attached, edits in the box are not copied anywhere.
			if (viewModel != null)
				viewModel.ConnectionInfo.Password = ((System.Windows.Controls.PasswordBox)sender).Password;
		}
	}
}
